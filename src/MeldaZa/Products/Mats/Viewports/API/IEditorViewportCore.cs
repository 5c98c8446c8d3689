using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Rendering.API;

namespace MeldaZa.Products.Mats.Viewports.API
{
	/// <summary>
	/// Interface for the editor type viewport.
	/// </summary>
	internal interface IEditorViewportCore : IViewport
	{
		/// <summary>
		/// Gets the editor.
		/// </summary>
		/// <value>
		/// The editor.
		/// </value>
		MatsEditor Editor { get; }

		/// <summary>
		/// Gets the visual editor context.<br/>
		/// Can be either <see cref="IModelEditorContext"/> or <see cref="ITemplateEditorContext"/>
		/// </summary>
		/// <value>
		/// The editor context.
		/// </value>
		IEditorContext EditorContext { get; }

		/// <summary>
		/// Gets the renderer.
		/// </summary>
		/// <value>
		/// The renderer.
		/// </value>
		IModelRenderer Renderer { get; }

		/// <summary>
		/// Updates the title of the viewport.
		/// <remarks>It is invoked by the renderer whenever there is a undo/redo operation</remarks>
		/// </summary>
		void UpdateTitle();		
	}
}
