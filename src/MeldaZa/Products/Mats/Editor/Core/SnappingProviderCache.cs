/*
 * Builds and holds the sorted point lists that an editor snapping provider searches. These cover
 * structural grid crossings, node, pile and column positions, shape vertices, edge midpoints and
 * centroids, and the crossings between shapes, structural grid lines and the drawing grid.
 * UpdateSnappingCache refreshes the model bounding box and then rebuilds each group in turn. Each
 * rebuild clears its lists before refilling them, so they reflect only the last model passed in.
 * Rebuilt lists end sorted by EyeshotSnappingProviderBase.PointComparer, and most also have
 * repeated points removed. Node points are matched by NodeModel across rebuilds, so pile and
 * column geometry attached to them carries over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Tools;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.Settings;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// The lists are exposed as fixed references that are cleared and refilled in place, so a
    /// caller holding a list sees the new contents after each update; NodePoints alone can also be
    /// replaced through its setter.
    /// </summary>
    internal sealed class SnappingProviderCache : ISnappingProviderCache
    {
        private readonly ISettingsManager settingsManager;

        /// <summary>
        /// Maps each node to the NodePoint built for it in the previous UpdateNodesCache call, so
        /// the next call can copy that point's pile and column geometry onto the new NodePoint for
        /// the same node.
        /// </summary>
        private readonly Dictionary<NodeModel, NodePoint> nodeNodePointCache = new Dictionary<NodeModel, NodePoint>();

        public SnappingProviderCache(ISettingsManager settingsManager)
        {
            this.settingsManager = settingsManager ?? throw new ArgumentNullException(nameof(settingsManager));

            // Passes each of the four intersection lists to ListHelper.EnsureTotalCapacity with an
            // amount of 2500 before the first update fills them.
            ListHelper.EnsureTotalCapacity(ShapeToDrawingGridIntersections, amount: 2500);
            ListHelper.EnsureTotalCapacity(ShapeToShapeIntersections, amount: 2500);
            ListHelper.EnsureTotalCapacity(ShapeToStructuralGridIntersections, amount: 2500);
            ListHelper.EnsureTotalCapacity(StructuralGridToDrawingGridIntersections, amount: 2500);
        }

        public List<Point3D> StructuralGrid { get; } = new List<Point3D>();

        public List<Point3D> Nodes { get; } = new List<Point3D>();

        public List<Point3D> Shapes { get; } = new List<Point3D>();

        public List<NodePoint> NodePoints { get; set; } = new List<NodePoint>();

        public List<Point3D> Centroids { get; } = new List<Point3D>();

        public List<Point3D> Midpoints { get; } = new List<Point3D>();

        public List<Point3D> Columns { get; } = new List<Point3D>();

        public List<Point3D> Piles { get; } = new List<Point3D>();

        public List<Point3D> TemporaryPoints { get; } = new List<Point3D>();

        /// <summary>
        /// This 22 by 22 box at the origin with no rotation stays in use until UpdateGridCache
        /// finds more than one structural grid point; UpdateGridCache restores the same box
        /// whenever it finds fewer.
        /// </summary>
        public OrientedBoundingBox GridBox { get; private set; } =
            new OrientedBoundingBox(new Point3D(0, 0), width: 22, height: 22, angle: 0);

        public List<Point3D> ShapeToShapeIntersections { get; } = new List<Point3D>();

        public List<Point3D> ShapeToStructuralGridIntersections { get; } = new List<Point3D>();

        public List<Point3D> ShapeToDrawingGridIntersections { get; } = new List<Point3D>();

        public List<Point3D> StructuralGridToDrawingGridIntersections { get; } = new List<Point3D>();

        public void UpdateSnappingCache(IProjectContext projectContext)
        {
            UpdateSnappingCache(projectContext.Model);
        }

        public void UpdateSnappingCache(MatsModel model)
        {
            // The model bounding box is refreshed first because UpdateIntersectionsCache reads it
            // to size the structural grid line segments; the other steps read the model directly.
            model.ModelBoundingBox.UpdateBoundingBox();
            UpdateGridCache(model.GridLines);
            UpdateNodesCache(model.Nodes);
            UpdateShapesCache(model);
            UpdateIntersectionsCache(model);
        }

        public void InvalidateTemporaryPoints()
        {
            // This only sorts and neither clears nor removes duplicates, so callers that add
            // temporary points call it to restore the PointComparer order that the other lists
            // also keep.
            TemporaryPoints.Sort(EyeshotSnappingProviderBase.PointComparer);
        }

        public void UpdateGridCache(ICollection<GridLineModel> gridLines)
        {
            StructuralGrid.Clear();

            // Vertical lines supply X and horizontal lines supply Y, so every pair gives one
            // crossing: 3 vertical and 2 horizontal lines yield 6 points, and the capacity is set
            // to 7.
            var verticalGridLines = gridLines.Where(item => !item.IsHorizontal).ToList();
            var horizontalGridLines = gridLines.Where(item => item.IsHorizontal).ToList();

            StructuralGrid.Capacity = verticalGridLines.Count * horizontalGridLines.Count + 1;

            foreach (var verticalGridLine in verticalGridLines)
            {
                foreach (var horizontalGridLine in horizontalGridLines)
                {
                    StructuralGrid.Add(new Point3D(verticalGridLine.Location, horizontalGridLine.Location));
                }
            }

            StructuralGrid.Sort(EyeshotSnappingProviderBase.PointComparer);

            // One point or none gives no extent to bound, so the default box is restored; one
            // vertical plus one horizontal line, giving a single crossing, also takes the else
            // branch.
            if (StructuralGrid.Count > 1)
            {
                GridBox = new OrientedBoundingBox(StructuralGrid.ToArray());
            }
            else
            {
                GridBox = new OrientedBoundingBox(new Point3D(0, 0), width: 22, height: 22, angle: 0);
            }
        }

        public void UpdateNodesCache(ICollection<NodeModel> nodes)
        {
            Piles.Clear();
            Columns.Clear();

            Nodes.Clear();
            Nodes.EnsureCapacity(nodes.Count);
            NodePoints.Clear();
            NodePoints.EnsureCapacity(nodes.Count);

            // NodePoint instances go into the Point3D list Nodes, are sorted there, and are then
            // copied into NodePoints by type, so both lists hold the same objects in the same
            // order.
            Nodes.AddRange(nodes.Select(item => new NodePoint(item)));
            Nodes.Sort(EyeshotSnappingProviderBase.PointComparer);

            NodePoints.AddRange(Nodes.OfType<NodePoint>());

            foreach (var item in NodePoints)
            {
                // A node present in the previous update hands its PileGeometry and ColumnGeometry
                // to its new NodePoint; a node seen for the first time keeps what the NodePoint
                // constructor set.
                nodeNodePointCache.TryGetValue(item.Node, out var cachedItem);

                if (cachedItem != null)
                {
                    item.PileGeometry = cachedItem.PileGeometry;
                    item.ColumnGeometry = cachedItem.ColumnGeometry;
                }
            }

            // The map is rebuilt from the current NodePoints only, so removed nodes stop carrying
            // geometry forward; if two NodePoints share a node, the later one in sorted order
            // wins.
            nodeNodePointCache.Clear();
            NodePoints.ForEach(item => { nodeNodePointCache[item.Node] = item; });

            // Only nodes with a non-blank PileLabel become pile points, flattened to X and Y; Sort
            // then merges piles at the same location.
            Piles.AddRange(nodes
                .Where(item => !string.IsNullOrWhiteSpace(item.Assignments.PileLabel))
                .Select(item => new Point3D(item.Location.X, item.Location.Y)));
            Sort(Piles);

            Columns.AddRange(nodes.Where(item => !string.IsNullOrWhiteSpace(item.Assignments.ColumnLabel))
                .Select(item => new Point3D(item.Location.X, item.Location.Y)));
            Sort(Columns);
        }

        private void Sort(List<Point3D> points)
        {
            // Sorting first places equal points next to each other, so the adjacent-duplicate
            // pass, which compares neighbours with the Point3D == operator, can drop repeats.
            points.Sort(EyeshotSnappingProviderBase.PointComparer);
            points.RemoveAdjacentDuplicates((a, b) => a == b);
        }

        private void UpdateShapesCache(MatsModel model)
        {
            Midpoints.Clear();
            Centroids.Clear();
            Shapes.Clear();

            foreach (var shape in model.Shapes)
            {
                foreach (var polygon in shape.Polygons)
                {
                    // Every polygon of every shape contributes one midpoint per segment plus all
                    // of its vertices; shared vertices of touching shapes collapse in the final
                    // Sort.
                    foreach (var polygonSegment in polygon.Segments)
                    {
                        Midpoints.Add(MatsSlabsHelper.Convert(polygonSegment.CalculateCenter()));
                    }

                    Shapes.AddRange(polygon.Points2D
                        .Select(item => MatsSlabsHelper.Convert(item)));
                }

                var centroid = shape.CalculateCentroid();
                // A shape whose centroid calculation returns no value adds no centroid.
                if (centroid.HasValue)
                {
                    Centroids.Add(MatsSlabsHelper.Convert(centroid.Value));
                }
            }

            Sort(Shapes);
            Sort(Midpoints);
            Sort(Centroids);
        }

        private void UpdateIntersectionsCache(MatsModel model)
        {
            ShapeToDrawingGridIntersections.Clear();
            ShapeToShapeIntersections.Clear();
            ShapeToStructuralGridIntersections.Clear();
            StructuralGridToDrawingGridIntersections.Clear();

            // With no objects there is no box, so the grid segment list stays empty and no
            // shape-to-structural-grid crossings are found.
            var modelBoundingBox = model.HasAnyObjects() ? model.ModelBoundingBox.GetBoundingBox() : null;

            // The box is widened through Expand's four arguments, half its width and half its
            // height, so grid segments reach past the model; for a box 10 wide and 4 high, each
            // width argument is 5 and each height argument is 2.
            modelBoundingBox?.Expand(modelBoundingBox.Width * 0.5, modelBoundingBox.Width * 0.5,
                modelBoundingBox.Height * 0.5, modelBoundingBox.Height * 0.5);

            // Each structural grid line becomes a finite segment across the widened box:
            // horizontal lines run from MinX to MaxX at Y equal to Location, and vertical lines
            // run from MinY to MaxY at X equal to Location.
            var gridLinesSegments = modelBoundingBox != null
                ? model.GridLines.Select(gridLine =>
                {
                    var p1 = gridLine.IsHorizontal
                        ? new MeldaZa.CoreAssets.Infrastructure.Data.Point(modelBoundingBox.MinX, gridLine.Location)
                        : new MeldaZa.CoreAssets.Infrastructure.Data.Point(gridLine.Location, modelBoundingBox.MinY);
                    var p2 = gridLine.IsHorizontal
                        ? new MeldaZa.CoreAssets.Infrastructure.Data.Point(modelBoundingBox.MaxX, gridLine.Location)
                        : new MeldaZa.CoreAssets.Infrastructure.Data.Point(gridLine.Location, modelBoundingBox.MaxY);

                    return new MeldaZa.CoreAssets.Geometry.Data.SegmentData(p1, p2);
                }).ToList()
                : new List<MeldaZa.CoreAssets.Geometry.Data.SegmentData>();

            foreach (var shape in model.Shapes)
            {
                // Only shapes with exactly one polygon take part in the crossing search; shapes
                // with several polygons still supply vertices, midpoints and centroids above.
                if (shape.Polygons.Count == 1)
                {
                    var shapeSegments = shape.Polygons[0].Segments;
                    var shapeBoundingBox = shape.Polygons[0].BoundingBoxData;

                    foreach (var otherShape in model.Shapes)
                    {
                        // Both orders of each overlapping pair are visited, so a crossing between
                        // shapes A and B is added twice and later merged by Sort; the bounding box
                        // test skips pairs whose boxes do not meet.
                        if (!ReferenceEquals(otherShape, shape) && otherShape.Polygons.Count == 1 &&
                            shapeBoundingBox.HasIntersection(otherShape.Polygons[0].BoundingBoxData))
                        {
                            var otherShapeSegments = otherShape.Polygons[0].Segments;

                            shapeSegments.ForEach(segment =>
                            {
                                GetSegmentToSegmentsIntersections(ShapeToShapeIntersections, segment, otherShapeSegments);
                            });
                        }
                    }

                    foreach (var gridLineSegment in gridLinesSegments)
                    {
                        GetSegmentToSegmentsIntersections(ShapeToStructuralGridIntersections, gridLineSegment,
                            shapeSegments);
                    }

                    GetSlabToDrawingGridIntersections(ShapeToDrawingGridIntersections, shapeSegments,
                        shapeBoundingBox);
                }
            }

            // These points depend only on the grid lines and the drawing grid settings, not on
            // shapes, so they are gathered once outside the shape loop.
            StructuralGridToDrawingGridIntersections.AddRange(GetStructuralGridToDrawingGridIntersections(model));

            Sort(ShapeToDrawingGridIntersections);
            Sort(ShapeToShapeIntersections);
            Sort(ShapeToStructuralGridIntersections);
            Sort(StructuralGridToDrawingGridIntersections);
        }

        private void GetSlabToDrawingGridIntersections(List<Point3D> sink,
            List<MeldaZa.CoreAssets.Geometry.Data.SegmentData> shapeSegments,
            MeldaZa.CoreAssets.Geometry.Data.BoundingBoxData shapeBoundingBox)
        {
            // Top is MaxY and bottom is MinY, so Y grows upward in these coordinates.
            var left = shapeBoundingBox.MinX;
            var right = shapeBoundingBox.MaxX;
            var top = shapeBoundingBox.MaxY;
            var bottom = shapeBoundingBox.MinY;

            // load all vertical positions
            var xPositions = GetIntersectionPositions(left, right, settingsManager.DrawingGrid.SpacingX);
            var yPositions = GetIntersectionPositions(bottom, top, settingsManager.DrawingGrid.SpacingY);

            // Each drawing grid line is stretched one unit past the shape's box at both ends, so
            // lines on or near the box edge still reach the shape's boundary segments.
            var verticalSegments = xPositions.Select(xPos => new MeldaZa.CoreAssets.Geometry.Data.SegmentData(new MeldaZa.CoreAssets.Infrastructure.Data.Point(xPos, bottom - 1),
                new MeldaZa.CoreAssets.Infrastructure.Data.Point(xPos, top + 1)));
            var horizontalSegments = yPositions.Select(yPos => new MeldaZa.CoreAssets.Geometry.Data.SegmentData(new MeldaZa.CoreAssets.Infrastructure.Data.Point(left - 1, yPos),
                new MeldaZa.CoreAssets.Infrastructure.Data.Point(right + 1, yPos)));

            var gridLinesSegments = verticalSegments.Concat(horizontalSegments).ToList();

            gridLinesSegments.ForEachItem(segment =>
            {
                GetSegmentToSegmentsIntersections(sink, segment, shapeSegments);
            });
        }

        private IEnumerable<Point3D> GetStructuralGridToDrawingGridIntersections(MatsModel model)
        {
            var drawingGridPoints = new List<Point3D>();

            // Without drawing grid parameters there is no grid size to span, so no points are
            // returned.
            if (settingsManager.DrawingGridParams == null)
            {
                return drawingGridPoints;
            }

            foreach (var gridLine in model.GridLines)
            {
                // Positions run along the line: a horizontal line varies in X, so it uses
                // SpacingX, and a vertical line varies in Y, so it uses SpacingY.
                var spacing = gridLine.IsHorizontal
                    ? settingsManager.DrawingGrid.SpacingX
                    : settingsManager.DrawingGrid.SpacingY;
                // The drawing grid is treated as centred on the origin with total extent Size;
                // with Size 100 and spacing 10, positions run from -50 to 50 in steps of 10, so a
                // horizontal line at Y 3 gives (-50, 3) through (50, 3).
                var size = settingsManager.DrawingGridParams.Size / 2.0;
                var positions = GetIntersectionPositions(-size, size, spacing);
                var points = positions
                    .Select(p => gridLine.IsHorizontal ? new Point3D(p, gridLine.Location) : new Point3D(gridLine.Location, p));

                drawingGridPoints.AddRange(points);
            }

            return drawingGridPoints;
        }

        private IEnumerable<double> GetIntersectionPositions(double minPos, double maxPos, double spacing)
        {
            var sink = new List<double>();
            // Count is the number of spacing steps needed to cover the range; a zero-length range
            // gives zero steps and an empty result.
            var count = Math.Ceiling((maxPos - minPos) / spacing);

            if (count == 0)
            {
                return sink;
            }

            // The start is snapped down to a multiple of the spacing and the loop includes the
            // end: for min 3, max 17 and spacing 5, count is 3, start is 0 and end is 15, giving
            // 0, 5, 10 and 15.
            var startPos = Math.Floor(minPos / spacing) * spacing;
            var endPos = startPos + count * spacing;

            for (var pos = startPos; pos <= endPos; pos += spacing)
            {
                sink.Add(pos);
            }

            return sink;
        }

        private void GetSegmentToSegmentsIntersections(List<Point3D> sink,
            MeldaZa.CoreAssets.Geometry.Data.SegmentData segment,
            IEnumerable<MeldaZa.CoreAssets.Geometry.Data.SegmentData> otherSegments)
        {
            foreach (var otherShapeSegment in otherSegments)
            {
                // The cheaper bounding box overlap test runs before the exact intersection;
                // results are appended, so the sink collects points across calls and callers clear
                // it themselves.
                if (segment.OverlapsBoundingBox(otherShapeSegment))
                {
                    var intersection = SegmentGeometry.Intersection(segment, otherShapeSegment);
                    if (intersection.HasValue)
                    {
                        sink.Add(new Point3D(intersection.Value.X, intersection.Value.Y));
                    }
                }
            }
        }
    }
}
