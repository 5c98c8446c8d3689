using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Rendering.API;

namespace MeldaZa.Products.Mats.Viewports.API
{
	/// <summary>
	/// Interface for the viewport that displays the model in "editor" mode.
	/// </summary>
	internal interface ITemplateEditorViewport : IViewport, IEditorViewportCore
	{
		/// <summary>
		/// Gets the rendering context.
		/// </summary>
		/// <value>
		/// The rendering context.
		/// </value>
		IModelRenderingContext RenderingContext { get; }

		/// <summary>
		/// Gets the project.
		/// </summary>
		/// <value>
		/// The project.
		/// </value>
		IProjectContext Project { get; }

		/// <summary>
		/// Gets the undo manager.
		/// </summary>
		/// <value>
		/// The undo manager.
		/// </value>
		IUndoManager UndoManager { get; }
		
		/// <summary>
		/// Gets the snapping cache.
		/// </summary>
		/// <value>
		/// The snapping cache.
		/// </value>
		ISnappingProviderCache SnappingCache { get; }

		/// <summary>
		/// Gets the drawing helper.
		/// </summary>
		/// <value>
		/// The drawing helper.
		/// </value>
		DrawingHelper DrawingHelper { get; }

		/// <summary>
		/// Gets or sets the template engine.
		/// </summary>
		/// <value>
		/// The engine.
		/// </value>
		TemplateEngine Engine { get; set; }

		/// <summary>
		/// Refreshes the renderer and ui.
		/// </summary>
		void RefreshAfterTemplateParameterChange();
	}
}
