/*
 * Holds the editor context, grid renderer and analytical model calculator that a core renderer is
 * given through its three setters, and exposes shortcuts into the context's options, model context
 * and project. Most shortcuts read EditorContext without a null check, so SetContext must be
 * called before rendering. CalculateSymbolSize also needs a grid renderer with a SmartGridBox.
 * Subclasses draw by overriding RenderForeground, which does nothing here.
 */
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Rendering.API;

namespace MeldaZa.Products.Mats.Rendering
{
	/// <summary>
	/// Core renderer.
	/// </summary>
	internal class BaseCoreRenderer
	{
		protected IEditorContext EditorContext { get; private set; }
		protected Editor.Core.MatsEditor Editor { get; private set; }
		/// <summary>
		/// Null while no editor is set, because of the null-conditional access.
		/// </summary>
		protected devDept.Graphics.RenderContextBase Context => Editor?.renderContext;
		protected ViewportOptions ViewportOptions => EditorContext.ViewportOptions;
		protected MatsRenderOptions RenderOptions => EditorContext.RenderOptions;
		protected IModelRenderingContext ModelContext => EditorContext.ModelContext;
		protected IGridRenderer GridRenderer { get; private set; }
		protected IProjectContext Project => EditorContext.ProjectContext;
		protected IAnalyticalModelCalculator AnalyticalModelCalculator { get; private set; }
		protected bool IsExtrudeOrMeshOrContours => RenderOptions.Extrude || RenderOptions.ShowMesh || RenderOptions.ShowContours;
		protected bool IsDeformedContourShown => RenderOptions.ShowContours && RenderOptions.ContoursShowDeformed;

		/// <summary>
		/// True only when the same grid box that CalculateSymbolSize reads is available, so callers
		/// can test it first.
		/// </summary>
		public bool CanCalculateDimensions => GridRenderer?.SmartGridBox != null;

		/// <summary>
		/// Sets the context for this renderer.
		/// </summary>
		/// <param name="context">The editor context.</param>
		public void SetContext(IEditorContext context)
		{
			this.EditorContext = context;
			// A null context leaves Editor null; an editor of another type makes the cast throw
			// InvalidCastException.
			this.Editor = (Editor.Core.MatsEditor)EditorContext?.Editor;
		}

		public void SetGridRenderer(IGridRenderer gridRenderer)
		{
			this.GridRenderer = gridRenderer;
		}

		public void SetAnalyticalModel(IAnalyticalModelCalculator analyticalModelCalculator)
		{
			this.AnalyticalModelCalculator = analyticalModelCalculator;
		}

		public virtual void RenderForeground()
		{

		}

		protected double CalculateSymbolSize(double multiplier = 0.045)
		{
			// Uses the same sizing as the static BaseRenderer method, then scales it by the batch
			// processing coefficient, so text-sized symbols can be enlarged or shrunk for batch
			// output.
			var base1 = BaseRenderer.CalculateSymbolSize(EditorContext.ProjectContext, GridRenderer.SmartGridBox, multiplier);
			var result = base1 * RenderOptions.BatchProcessingTextCoefficient;
			return result;
		}
	}
}
