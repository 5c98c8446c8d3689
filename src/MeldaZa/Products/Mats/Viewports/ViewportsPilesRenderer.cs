/*
 * Forwards pile rendering and clearing to the pile renderer of every editor viewport held by the
 * ViewportsManager, reading the current viewport list on each call.
 */
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    internal sealed class ViewportsPilesRenderer : IPilesRenderer
    {
        private readonly ViewportsManager viewports;

        public ViewportsPilesRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        public void ClearAll()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.PilesRenderer.ClearAll();
        }

        /// <summary>
        /// Does nothing; no per-viewport call is made.
        /// </summary>
        public void InvalidateSelection()
        {
        }

        public void Render()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.PilesRenderer.Render();
        }
    }
}
