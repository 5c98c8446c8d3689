/*
 * Lets code that expects one renderer for each model part drive all open model editor viewports at
 * once. Each class here implements the part's renderer interface by looping over
 * ViewportsManager.EditorViewports and calling the same method on that viewport's own part
 * renderer, so commands such as Render or ClearAll reach every viewport. Reads that need a single
 * answer, such as grid boxes, grid segments and contour meshes, come from the active viewport
 * instead. With no editor viewport open, those reads return null and the loops do nothing.
 */
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// Draws the grid in every model editor viewport.
    /// </summary>
    internal sealed class ViewportsGridRenderer : IGridRenderer
    {
        /// <summary>
        /// Only the manager is kept, not a list of viewports, so each call sees the viewports open
        /// at that moment, including ones added after construction.
        /// </summary>
        private readonly ViewportsManager viewports;

        public ViewportsGridRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        // Every viewport draws the same grid, so its boxes and segments are read from the active one.
        private IGridRenderer Active => (this.viewports.ActiveViewport as IModelEditorViewport)?.Renderer.Grid
            ?? this.viewports.EditorViewports.FirstOrDefault()?.Renderer.Grid;

        /// <summary>
        /// Example: when the active viewport is not a model editor viewport and two editor
        /// viewports are open, the first one's grid box is returned; with no editor viewport open,
        /// the result is null.
        /// </summary>
        public BoundingBoxData GridBox => this.Active?.GridBox;

        public BoundingBoxData VirtualGridBox => this.Active?.VirtualGridBox;

        public BoundingBoxData SmartGridBox => this.Active?.SmartGridBox;

        public BoundingBoxData DimensionBoundingBox => this.Active?.DimensionBoundingBox;

        /// <summary>
        /// When Active is null, this returns null without calling any viewport.
        /// </summary>
        public GridLineSegment GetGridSegment(GridLineModel gridLine) => this.Active?.GetGridSegment(gridLine);

        public void Render()
        {
            // The foreach with an explicit IModelEditorViewport type casts each element of
            // EditorViewports as it goes.
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.Grid.Render();
        }

        public void ClearAll()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.Grid.ClearAll();
        }

        /// <summary>
        /// Each viewport computes its own boxes, but the getters above report only the active
        /// one's.
        /// </summary>
        public void CalculateBoundingBox()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.Grid.CalculateBoundingBox();
        }

        /// <summary>
        /// This runs on every viewport, not just the active one, so the selection drawn in inactive
        /// viewports is kept in step too.
        /// </summary>
        public void InvalidateSelection()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.Grid.InvalidateSelection();
        }
    }

    /// <summary>
    /// Draws the columns in every model editor viewport.
    /// </summary>
    internal sealed class ViewportsColumnsRenderer : IColumnsRenderer
    {
        /// <summary>
        /// Same forwarding scheme as the grid renderer but without any reads, so nothing here
        /// depends on which viewport is active.
        /// </summary>
        private readonly ViewportsManager viewports;

        public ViewportsColumnsRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        public void Render()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.ColumnsRenderer.Render();
        }

        public void ClearAll()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.ColumnsRenderer.ClearAll();
        }

        public void InvalidateSelection()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.ColumnsRenderer.InvalidateSelection();
        }
    }

    /// <summary>
    /// Draws the restraints in every model editor viewport.
    /// </summary>
    internal sealed class ViewportsRestraintsRenderer : IRestraintsRenderer
    {
        /// <summary>
        /// Forwards Render and ClearAll only, and nothing here depends on the active viewport.
        /// </summary>
        private readonly ViewportsManager viewports;

        public ViewportsRestraintsRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        public void Render()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.RestraintsRenderer.Render();
        }

        public void ClearAll()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.RestraintsRenderer.ClearAll();
        }

        // The viewports' own renderers are disposed with their viewports.
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Draws the extruded 3D model in every model editor viewport.
    /// </summary>
    internal sealed class ViewportsExtrudedModelRenderer : IExtrudedModelRenderer
    {
        private readonly ViewportsManager viewports;

        public ViewportsExtrudedModelRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        public void Render()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.ExtrudedModelRenderer.Render();
        }

        // The viewports' own renderers are disposed with their viewports.
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Draws the analytical model in every model editor viewport.
    /// </summary>
    internal sealed class ViewportsAnalyticalModelRenderer : IAnalyticalModelRenderer
    {
        private readonly ViewportsManager viewports;

        public ViewportsAnalyticalModelRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        public void Render()
        {
            // This interface forwards only Render; nothing here clears or disposes the viewports'
            // analytical renderers.
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.AnalyticalModelRenderer.Render();
        }
    }

    /// <summary>
    /// Refreshes the dynamic dimensions in every model editor viewport.
    /// </summary>
    internal sealed class ViewportsDynamicDimensionsRenderer : IDynamicDimensionsRenderer
    {
        private readonly ViewportsManager viewports;

        public ViewportsDynamicDimensionsRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        /// <summary>
        /// Invalidates the dynamic dimensions of each viewport, not only those of the active one.
        /// </summary>
        public void Invalidate()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.DynamicDimensionsRenderer.Invalidate();
        }
    }

    /// <summary>
    /// Draws the contours in every model editor viewport.
    /// </summary>
    internal sealed class ViewportsContoursRenderer : IContoursRenderer
    {
        private readonly ViewportsManager viewports;

        public ViewportsContoursRenderer(ViewportsManager viewports)
        {
            this.viewports = viewports;
        }

        // The meshes are those of the active viewport.
        private IContoursRenderer Active => (this.viewports.ActiveViewport as IModelEditorViewport)?.Renderer.ContoursRenderer;

        /// <summary>
        /// Unlike the grid, there is no fallback to the first editor viewport: when the active
        /// viewport is not a model editor viewport, both meshes are null even if other editor
        /// viewports are open.
        /// </summary>
        public CustomMeshEntity Mesh3D => this.Active?.Mesh3D;

        public CustomMeshEntity Mesh2D => this.Active?.Mesh2D;

        public void Render()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.ContoursRenderer.Render();
        }

        /// <summary>
        /// Clear, like Render, reaches every viewport, while the meshes above come from the active
        /// one only.
        /// </summary>
        public void Clear()
        {
            foreach (IModelEditorViewport viewport in this.viewports.EditorViewports)
                viewport.Renderer.ContoursRenderer.Clear();
        }

        // The viewports' own renderers are disposed with their viewports.
        public void Dispose()
        {
        }
    }
}
