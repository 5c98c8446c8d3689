/*
 * Extends editing tool data for polygon drawing with a drawing mode, either Union or Cut.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.DrawPolygon {
	public interface IDrawPolygonTool : IEditionToolData {
		ToolDrawingMode ToolDrawingMode { get; set; }
	}
}
