/*
 * Acts as the model renderer for a set of viewports by forwarding every call to the matching
 * renderer of each editor viewport owned by a ViewportsManager. The constructor builds one fan-out
 * sub-renderer per model part, all sharing the same manager, and exposes them as properties. The
 * redraw, focus, zoom and selection methods loop over manager.Viewports and skip any viewport that
 * is not an IEditorViewportCore. InvalidateCurrent and InvalidateLight touch only the active
 * editor viewport. Dispose releases some of the sub-renderers.
 */
using System;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    internal sealed class ViewportsRenderer : IModelRenderer, IViewportsRenderer, IDisposable
    {
        /// <summary>
        /// Source of the viewport lists; each fan-out call reads them at call time, so the set of
        /// targets always follows the manager.
        /// </summary>
        private readonly ViewportsManager manager;
        /// <summary>
        /// Created once per instance; nothing in this class passes it to the per-viewport
        /// renderers.
        /// </summary>
        public MatsRenderOptions Options { get; } = new MatsRenderOptions();

        /// <summary>
        /// The manager is required, and all twelve sub-renderers are built here from it, so the
        /// get-only properties below are never null after construction.
        /// </summary>
        public ViewportsRenderer(ViewportsManager manager)
        {
            this.manager = manager ?? throw new ArgumentNullException(nameof(manager));
            Grid = new ViewportsGridRenderer(manager);
            ColumnsRenderer = new ViewportsColumnsRenderer(manager);
            NodesRenderer = new ViewportsNodesRenderer(manager);
            PointLoadsRenderer = new ViewportsPointLoadsRenderer(manager);
            AreaLoadsRenderer = new ViewportsAreaLoadsRenderer(manager);
            SlabsRenderer = new ViewportsSlabsRenderer(manager);
            PilesRenderer = new ViewportsPilesRenderer(manager);
            ExtrudedModelRenderer = new ViewportsExtrudedModelRenderer(manager);
            RestraintsRenderer = new ViewportsRestraintsRenderer(manager);
            AnalyticalModelRenderer = new ViewportsAnalyticalModelRenderer(manager);
            DynamicDimensionsRenderer = new ViewportsDynamicDimensionsRenderer(manager);
            ContoursRenderer = new ViewportsContoursRenderer(manager);
        }

        public IGridRenderer Grid { get; }

        public IColumnsRenderer ColumnsRenderer { get; }

        public INodesRenderer NodesRenderer { get; }

        public IPointLoadsRenderer PointLoadsRenderer { get; }

        public IAreaLoadsRenderer AreaLoadsRenderer { get; }

        public ISlabsRenderer SlabsRenderer { get; }

        public IPilesRenderer PilesRenderer { get; }

        public IExtrudedModelRenderer ExtrudedModelRenderer { get; }

        public IRestraintsRenderer RestraintsRenderer { get; }

        public IAnalyticalModelRenderer AnalyticalModelRenderer { get; }

        public IDynamicDimensionsRenderer DynamicDimensionsRenderer { get; }

        public IContoursRenderer ContoursRenderer { get;  }

        /// <summary>
        /// Redraws each editor viewport with the same two flags and passes over plain viewports in
        /// manager.Viewports; with no editor viewports this does nothing.
        /// </summary>
        public void RedrawAll(bool redrawSilently = false, bool keepSelection = false)
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.RedrawAll(redrawSilently, keepSelection);
        }

        public void RedrawGrid()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.RedrawGrid();
        }

        /// <summary>
        /// invalidateSelection is passed unchanged to each viewport's renderer.
        /// </summary>
        public void RedrawColumns(bool invalidateSelection)
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.RedrawColumns(invalidateSelection);
        }

        /// <summary>
        /// Same pattern as RedrawColumns, for piles.
        /// </summary>
        public void RedrawPiles(bool invalidateSelection)
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.RedrawPiles(invalidateSelection);
        }

        /// <summary>
        /// Invalidates every editor viewport, whereas InvalidateCurrent below reaches only the
        /// active one.
        /// </summary>
        public void Invalidate()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.Invalidate();
        }

        public void RedrawNodesAndAssignments()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.RedrawNodesAndAssignments();
        }

        public void RedrawSlabs()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.RedrawSlabs();
        }

        public void Focus()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.Focus();
        }

        public void ZoomFitExt()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.ZoomFitExt();
        }

        public void ClearSelection()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.ClearSelection();
        }

        public void RedrawExtruded()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.RedrawExtruded();
        }

        /// <summary>
        /// Each viewport's renderer decides which dependent parts to redraw; this method only
        /// forwards the call.
        /// </summary>
        public void RedrawSlabsAndDependencies()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.RedrawSlabsAndDependencies();
        }

        public void RedrawGridAndDependencies()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.RedrawGridAndDependencies();
        }

        /// <summary>
        /// Forwards FitModelIfNeeded to each editor viewport. This method makes no fit
        /// check of its own.
        /// </summary>
        public void FitModelIfNeeded()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.FitModelIfNeeded();
        }

        /// <summary>
        /// Each editor viewport clears its own label texture cache; no cache is held here.
        /// </summary>
        public void ClearLabelTextureCache()
        {
            foreach (IViewport viewport in manager.Viewports)
                if (viewport is IEditorViewportCore editorViewportCore)
                    editorViewportCore.Renderer.ClearLabelTextureCache();
        }

        /// <summary>
        /// Only the active editor viewport is invalidated; when none is active, the
        /// null-conditional turns this into a no-op.
        /// </summary>
        public void InvalidateCurrent()
        {
            manager.ActiveEditorViewport?.Renderer.Invalidate();
        }

        /// <summary>
        /// Follows the same active-viewport-only rule as InvalidateCurrent, for the lighting.
        /// </summary>
        public void InvalidateLight()
        {
            manager.ActiveEditorViewport?.Renderer.InvalidateLight();
        }

        /// <summary>
        /// Disposes five of the twelve sub-renderers: point loads, area loads, extruded model,
        /// restraints and contours. The rest are not disposed here.
        /// </summary>
        public void Dispose()
        {
            PointLoadsRenderer?.Dispose();
            AreaLoadsRenderer?.Dispose();
            ExtrudedModelRenderer?.Dispose();
            RestraintsRenderer?.Dispose();
            ContoursRenderer?.Dispose();
        }
    }
}
