/*
 * Forwards slab rendering, clearing and slab-material invalidation to the slab renderer of every
 * editor viewport held by the ViewportsManager. Each call reads the current EditorViewports list.
 */
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    internal sealed class ViewportsSlabsRenderer : ISlabsRenderer
    {
        private readonly ViewportsManager viewports;

        public ViewportsSlabsRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        public void ClearAll()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.SlabsRenderer.ClearAll();
        }

        public void Render()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.SlabsRenderer.Render();
        }

        /// <summary>
        /// Every editor viewport invalidates its own slab material separately.
        /// </summary>
        public void InvalidateSlabMaterial()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.SlabsRenderer.InvalidateSlabMaterial();
        }
    }
}
