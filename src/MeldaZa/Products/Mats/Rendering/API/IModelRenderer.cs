/*
 * Top-level renderer: it exposes twelve sub-renderers and offers coarse redraw, invalidation,
 * focus, zoom and selection calls across them, and it must be disposed.
 */
using System;

namespace MeldaZa.Products.Mats.Rendering.API
{
    interface IModelRenderer : IDisposable
    {                
        IGridRenderer Grid { get; }
        IColumnsRenderer ColumnsRenderer { get; }
        INodesRenderer NodesRenderer { get; }
        IPointLoadsRenderer PointLoadsRenderer { get; }
        IAreaLoadsRenderer AreaLoadsRenderer { get; }
        ISlabsRenderer SlabsRenderer { get; }
        IPilesRenderer PilesRenderer { get; }
        IExtrudedModelRenderer ExtrudedModelRenderer { get; }
        IRestraintsRenderer RestraintsRenderer { get; }
        IAnalyticalModelRenderer AnalyticalModelRenderer { get; }
        IDynamicDimensionsRenderer DynamicDimensionsRenderer { get; }
        IContoursRenderer ContoursRenderer { get; }
        /// <summary>
        /// Both flags default to false. Defaults are compiled into each caller and are taken from
        /// this interface when a call goes through it, even if a class declares other defaults.
        /// </summary>
        void RedrawAll(bool redrawSilently = false, bool keepSelection = false);        
        void RedrawGrid();
        /// <summary>
        /// Defaults to true, with the same compile-time default rule as RedrawAll.
        /// </summary>
        void RedrawColumns(bool invalidateSelection = true);
        void RedrawPiles(bool invalidateSelection = true);
        void Invalidate();
        void InvalidateLight();
        void RedrawNodesAndAssignments();
        void RedrawSlabs();        
        void Focus();
        void ZoomFitExt();
        void ClearSelection();        
        void RedrawExtruded();
        void RedrawSlabsAndDependencies();
        void RedrawGridAndDependencies();
        void FitModelIfNeeded();
        void ClearLabelTextureCache();
    }
}
