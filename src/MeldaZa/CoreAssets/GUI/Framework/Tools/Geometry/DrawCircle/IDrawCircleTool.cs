/*
 * Extends editing tool data for circles with a side count, a Union or Cut drawing mode, and
 * attachment of its options view.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.DrawCircle {
	public interface IDrawCircleTool : IEditionToolData {
		int NumberOfSides { get; set; }

		ToolDrawingMode ToolDrawingMode { get; set; }

		void SetOptionsEditor(IDrawCircleOptionsView drawCircleOptionsView);
	}
}
