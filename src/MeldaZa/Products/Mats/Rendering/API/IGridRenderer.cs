/*
 * Draws the grid and exposes four bounding boxes: grid, virtual, smart and dimension.
 * CalculateBoundingBox is a separate call from Render, and GetGridSegment maps a grid line to its
 * segment.
 */
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Rendering.API
{
    interface IGridRenderer
    {        
        BoundingBoxData GridBox { get; }
        BoundingBoxData VirtualGridBox { get; }
        BoundingBoxData SmartGridBox { get; }
        BoundingBoxData DimensionBoundingBox { get; }

        void Render();
        void ClearAll();
        GridLineSegment GetGridSegment(GridLineModel gridLine);
        void CalculateBoundingBox();
        void InvalidateSelection();
    }
}
