using System;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;

namespace MeldaZa.Products.Mats.Viewports.API
{
	/// <summary>
	/// A contract that identifies a renderer for the model used throught the viewports.
	/// </summary>
	internal interface IViewportsRenderer : IDisposable, IModelRenderer
	{
		/// <summary>
		/// Gets the options.
		/// </summary>
		/// <value>
		/// The options.
		/// </value>
		MatsRenderOptions Options { get; }
		
		/// <summary>
		/// Invalidates the current renderer. 
		/// <remarks>
		/// It will cause to re-render the model on all viewports.
		/// </remarks>
		/// </summary>
		void InvalidateCurrent();
	}
}
