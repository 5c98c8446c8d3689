/*
 * Forwards node rendering to the node renderer of every editor viewport in the ViewportsManager.
 * Render and ClearAll read EditorViewports on each call, so they always use the current viewport
 * set.
 */
using System;
using System.Collections.Generic;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    internal sealed class ViewportsNodesRenderer : INodesRenderer
    {
        private readonly ViewportsManager viewports;

        public ViewportsNodesRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        public void Render()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.NodesRenderer.Render();
        }

        public void ClearAll()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.NodesRenderer.ClearAll();
        }

        /// <summary>
        /// Always throws InvalidOperationException; node selection is not spread across viewports
        /// here.
        /// </summary>
        public void Select(IEnumerable<NodeModel> nodes)
        {
            throw new InvalidOperationException("Trying to select nodes in multiple viewports at once.");
        }
    }
}
