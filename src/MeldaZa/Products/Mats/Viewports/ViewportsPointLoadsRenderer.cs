/*
 * Forwards point-load rendering and clearing to the point-load renderer of every editor viewport
 * held by the ViewportsManager. The viewport list is read anew on each call.
 */
using System;
using System.Collections.Generic;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    internal sealed class ViewportsPointLoadsRenderer : IPointLoadsRenderer, IDisposable
    {
        private readonly ViewportsManager viewports;

        public ViewportsPointLoadsRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        public void Render()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.PointLoadsRenderer.Render();
        }

        /// <summary>
        /// Selection is not fanned out: this always throws InvalidOperationException.
        /// </summary>
        public void Select(IEnumerable<NodeModel> nodes)
        {
            throw new InvalidOperationException("Trying to select nodes in multiple viewports at once.");
        }

        public void ClearAll()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.PointLoadsRenderer.ClearAll();
        }

        /// <summary>
        /// Holds nothing to release, so this does nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
