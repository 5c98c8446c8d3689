/*
 * Extends editing tool data for node modification with a drawing mode, either Union or Cut.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode {
	public interface IModifyNodeTool : IEditionToolData {
		ToolDrawingMode ToolDrawingMode { get; set; }
	}
}
