/*
 * Extends editing tool data for rectangle drawing with a drawing mode, either Union or Cut.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.DrawRectangle {
	public interface IDrawRectangleTool : IEditionToolData {
		ToolDrawingMode ToolDrawingMode { get; set; }
	}
}
