using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;

namespace MeldaZa.Products.Mats.Viewports.API
{
	/// <summary>
	/// Interface for the viewport that displays the model in "editor" mode.
	/// </summary>
	internal interface IModelEditorViewport : IViewport, IEditorViewportCore
	{
		/// <summary>
		/// Gets the drawing helper.
		/// </summary>
		/// <value>
		/// The drawing helper.
		/// </value>
		DrawingHelper DrawingHelper { get; }
	}
}
