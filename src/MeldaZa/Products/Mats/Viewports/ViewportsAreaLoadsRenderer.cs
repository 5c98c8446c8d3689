/*
 * Fans area-load rendering calls out to the area-load renderer of every editor viewport held by
 * the ViewportsManager, so the whole set acts as one renderer. Render, ClearAll and
 * InvalidateMaterials each read viewports.EditorViewports at call time, so they always cover the
 * current viewport set.
 */
using System;
using System.Collections.Generic;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    internal sealed class ViewportsAreaLoadsRenderer : IAreaLoadsRenderer, IDisposable
    {
        private readonly ViewportsManager viewports;

        public ViewportsAreaLoadsRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        public void Render()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.AreaLoadsRenderer.Render();
        }

        public void Select(IEnumerable<ShapeModel> slabs)
        {
            // Selection is not fanned out: this always throws InvalidOperationException.
            throw new InvalidOperationException("Trying to select nodes in multiple viewports at once.");
        }

        public void ClearAll()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.AreaLoadsRenderer.ClearAll();
        }

        public void InvalidateMaterials()
        {
            foreach (IModelEditorViewport modelEditorViewport in viewports.EditorViewports)
                modelEditorViewport.Renderer.AreaLoadsRenderer.InvalidateMaterials();
        }

        /// <summary>
        /// Holds nothing to release, so this does nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
