/*
 * Rebuilds the slab shapes of a storage model from a rectangular grid of elements. Grid cells are
 * flood-filled into connected regions, one kind of region for empty cells and one for mutually
 * similar non-empty cells, and each region's outline is traced into a polygon. Non-empty regions
 * become new numbered shapes that copy label and surface loads from the original shape of their
 * first cell. Empty regions become label-less shapes, cut around the new shapes that lie inside
 * them. Merge drives these stages in a fixed order over state shared in fields, reports progress
 * through MergeProgressUpdated and checks the cancellation token between stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Conversions;
using DefinitionMapping;
using Materials.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy.Model.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using GridLine = MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy.Model.Entities.GridLine;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy
{
    /// <summary>
    /// Merge keeps its working state in fields without synchronization, so calls on one instance
    /// must not overlap; Initialize clears the lists at the start of each call so an instance can
    /// be reused.
    /// </summary>
    internal sealed class SimilarSlabsMerger

    {
        #region Fields

        /// <summary>
        /// Checked only between stages, so a stage that has started runs to its end; cancellation
        /// surfaces as OperationCanceledException from ThrowIfCancellationRequested.
        /// </summary>
        private readonly CancellationToken cancellationToken;

        /// <summary>
        /// One fewer than the X grid lines: 5 lines give 4 columns. Set by FillCells and used as
        /// the bound in neighbor lookups.
        /// </summary>
        private int numberOfColumns;

        private int numberOfRows;

        /// <summary>
        /// Indexed [row, column], that is [Cell.Y, Cell.X]; row r spans YGridLines[r] to
        /// YGridLines[r + 1].
        /// </summary>
        private Cell[,] cells;

        /// <summary>
        /// Filled in row-major order by FillCells; GetRelatedShape depends on this order, reading a
        /// cell's 1-based position here as the SlabId of its original shape.
        /// </summary>
        private readonly List<Cell> nonEmptyCells = new List<Cell>();

        private readonly List<Cell> emptyCells = new List<Cell>();

        /// <summary>
        /// Connected regions of empty cells built by MergeEmptyCells.
        /// </summary>
        private readonly List<CellShape> emptyShapes = new List<CellShape>();

        /// <summary>
        /// Connected regions of similar non-empty cells built by MergeSimilarCells; each becomes
        /// one new slab in BuildMergedShapes.
        /// </summary>
        private readonly List<CellShape> newShapes = new List<CellShape>();

        #endregion

        public SimilarSlabsMerger(CancellationToken cancellationToken)

        {
            this.cancellationToken = cancellationToken;
        }

        #region Properties

        /// <summary>
        /// A side of one grid cell. CreateSegment takes West and East as the low-X and high-X
        /// edges, and South and North as the low-Y and high-Y edges.
        /// </summary>
        private enum SegmentSide

        {
            WestEdge,

            EastEdge,

            NorthEdge,

            SouthEdge
        }

        #endregion

        #region Public

        /// <summary>
        /// Raised synchronously on the thread running Merge, at the start of each stage and once
        /// with Completed at the end.
        /// </summary>
        public event EventHandler<MergeProgressEventArgs> MergeProgressUpdated;

        /// <summary>
        /// The stages depend on their order: Initialize builds the regions, BuildMergedShapes still
        /// looks up original shapes in the clone's Shapes list, and only at the end is that list
        /// replaced, first by the new slabs and then by the kept empty-region shapes. On
        /// cancellation an OperationCanceledException is thrown and the half-built clone is not
        /// returned.
        /// </summary>
        public MainStorageModel Merge(ProjectArchive model, MainStorageModel storageModel)

        {
            MainStorageModel updatedStorageModel = storageModel.Clone();

            Initialize(model, updatedStorageModel);

            OnMergeProgressUpdated(MergeProgressEventArgs.BuildingSimilarSlabs);

            cancellationToken.ThrowIfCancellationRequested();

            // newShapes is passed as the nonIntersectedShapes parameter; the result holds one new
            // Shape per similar region, with SlabIds 1, 2, 3 and so on in region order.
            List<Shape> nonIntersectedShapes = BuildMergedShapes(newShapes, updatedStorageModel);

            OnMergeProgressUpdated(MergeProgressEventArgs.MergingNonIntersectedSlabs);

            cancellationToken.ThrowIfCancellationRequested();

            // Empty regions become shapes here, before MergeShapes runs, but they take no part in
            // slab ordering.
            List<Shape> shapesToMerge = GetShapesToMerge(emptyShapes, nonIntersectedShapes);

            OnMergeProgressUpdated(MergeProgressEventArgs.MergingShapes);

            cancellationToken.ThrowIfCancellationRequested();

            // Rewrites SlabOrder on the new slab shapes only, overwriting the order copied from
            // the original shapes.
            MergeShapes(nonIntersectedShapes);

            OnMergeProgressUpdated(MergeProgressEventArgs.BuildingExcludedSlabs);

            cancellationToken.ThrowIfCancellationRequested();

            List<Shape> excludedShapes = GetExcludedShapes(shapesToMerge, nonIntersectedShapes);

            // Clearing has to wait until after BuildMergedShapes, whose lookups by SlabId read
            // this list.
            updatedStorageModel.Shapes.Clear();

            updatedStorageModel.Shapes.AddRange(nonIntersectedShapes);

            updatedStorageModel.Shapes.AddRange(excludedShapes);

            OnMergeProgressUpdated(MergeProgressEventArgs.Completed);

            return updatedStorageModel;
        }

        #endregion

        #region Private

        /// <summary>
        /// For each region, the label, order and surface loads come from the original shape of the
        /// region's first cell only. First pulls just one item from the lazy Select, so the other
        /// cells are never looked up. SlabIds restart at 1 on every call: two regions give SlabId 1
        /// and 2, whatever ids their source shapes had.
        /// </summary>
        private List<Shape> BuildMergedShapes(List<CellShape> nonIntersectedShapes, MainStorageModel storageModel)

        {
            List<Shape> resultedShapes = new List<Shape>();

            int newSlabId = 0;

            foreach (CellShape nonIntersectedShape in nonIntersectedShapes)

            {
                PolygonData mergedRegionPolygon = GetPolygon(nonIntersectedShape);

                IEnumerable<Shape> shapes =

                    nonIntersectedShape.Cells.Select(c => GetRelatedShape(c, storageModel));

                Shape shape = shapes.First();

                Shape resultShape = new Shape

                    {
                        SlabId = ++newSlabId,

                        SlabLabel = shape.SlabLabel,

                        SlabOrder = shape.SlabOrder
                    };

                resultShape.SurfaceLoads.AddRange(shape.SurfaceLoads);

                resultShape.Polygons.Add(
                    new PolygonGeometry(
                        mergedRegionPolygon.Points2D,
                        true));

                resultedShapes.Add(resultShape);
            }

            return resultedShapes;
        }

        /// <summary>
        /// Turns each empty region into plain shapes with no label, order or loads. Slab polygons
        /// for which IsPolygonInside(p, emptyPolygon) holds are treated as lying in the region.
        /// When there are any, SplitEmptyPolygonByAll cuts the region around them and each piece
        /// becomes its own shape; otherwise the whole outline becomes one shape.
        /// </summary>
        private List<Shape> GetShapesToMerge(List<CellShape> emptyCells, List<Shape> nonIntersectedShapes)

        {
            List<Shape> resultedShapes = new List<Shape>();

            foreach (CellShape emptyCell in emptyCells)

            {
                PolygonData emptyPolygon = GetPolygon(emptyCell);

                // A lazy query, run once by Any and again by ToList, so every slab polygon is
                // rebuilt and tested twice.
                IEnumerable<PolygonData> allNonIntersectedShapePolygons =

                    nonIntersectedShapes.Select(GetPolygon).Where(p => GeometryHelper.IsPolygonInside(p, emptyPolygon));

                bool hasAdjacentPolygons = allNonIntersectedShapePolygons.Any();

                if (hasAdjacentPolygons)

                {
                    IEnumerable<PolygonData> splitPolygons =

                        SplitEmptyPolygonByAll(emptyPolygon, allNonIntersectedShapePolygons.ToList());

                    foreach (PolygonData polygon in splitPolygons)

                    {
                        Shape resultShape = new Shape();

                        resultShape.Polygons.Add(
                            new PolygonGeometry(polygon.Points2D,
                                true));

                        resultedShapes.Add(resultShape);
                    }
                }

                else

                {
                    Shape resultShape = new Shape();

                    resultShape.Polygons.Add(
                        new PolygonGeometry(emptyPolygon.Points2D,
                            true));

                    resultedShapes.Add(resultShape);
                }
            }

            return resultedShapes;
        }

        /// <summary>
        /// Assigns SlabOrder 0, 1, 2 and so on to the shapes, sorted ascending by the count from
        /// GetNumberOfAdjacentPolygons. OrderBy is stable and GroupBy keeps the order of first
        /// appearance, so the nested loops simply walk the sorted sequence and ties keep list
        /// order. Example: counts [1, 0, 1] give orders [1, 0, 2].
        /// </summary>
        private void MergeShapes(List<Shape> mergingShapes)

        {
            List<OwnerOfShape> shapes = new List<OwnerOfShape>();

            foreach (Shape mergingShape in mergingShapes)

            {
                // Every shape other than the current one is tested, not only those that touch it.
                List<Shape> allAdjacentPolygons =

                    mergingShapes.Where(s => s != mergingShape).ToList();

                int numberOfAdjacentPolygons =

                    GetNumberOfAdjacentPolygons(mergingShape, allAdjacentPolygons);

                shapes.Add(new OwnerOfShape(mergingShape, numberOfAdjacentPolygons));
            }

            int slabOrder = 0;

            foreach (var shapeGroup in shapes.OrderBy(s => s.NumberOfOwners).GroupBy(s => s.NumberOfOwners))

            {
                foreach (OwnerOfShape mergingShape in shapeGroup)

                {
                    mergingShape.Shape.SlabOrder = slabOrder++;
                }
            }
        }

        /// <summary>
        /// Keeps the empty-region shapes for which GeometryHelper.IsPolygonInside returns true
        /// against the set of slab polygons, returning the same Shape objects; the others are
        /// dropped. Only the first polygon of each empty shape is tested, while each slab shape is
        /// flattened into one polygon from the points of all its polygons.
        /// </summary>
        private List<Shape> GetExcludedShapes(
            List<Shape> emptyCells,

            List<Shape> nonIntersectedShapes)

        {
            List<Shape> resultedShapes = new List<Shape>();

            foreach (Shape emptyCell in emptyCells)

            {
                PolygonData emptyPolygon = new PolygonData(
                    emptyCell.Polygons.First().Points.Select(p => new Point3D(p.X, p.Y)).ToList());

                IEnumerable<PolygonData> allNonIntersectedShapePolygons = nonIntersectedShapes.Select(
                    c => c.Polygons.SelectMany(pg => pg.Points).Select(p => new Point3D(p.X, p.Y)))
                    .Select(p => new PolygonData(p));

                bool isInside = GeometryHelper.IsPolygonInside(emptyPolygon, allNonIntersectedShapePolygons);

                if (isInside)

                {
                    resultedShapes.Add(emptyCell);
                }
            }

            return resultedShapes;
        }

        /// <summary>
        /// Counts pairs of (own polygon, other shape) for which IsPolygonInside(own, other) is
        /// true. Each other shape is flattened into one polygon from the points of all its
        /// polygons, with Z dropped through Point3D(X, Y). A shape whose single polygon passes the
        /// test against two others gives 2.
        /// </summary>
        private int GetNumberOfAdjacentPolygons(Shape shape, List<Shape> resultShapes)

        {
            // Lazy, so the conversion is redone for each polygon of the shape in the outer loop.
            IEnumerable<PolygonData> otherPolygons = resultShapes.Select(s => s.Polygons.SelectMany(pg => pg.Points))

                .Select(gp => gp.Select(pnts => new Point3D(pnts.X, pnts.Y)))

                .Select(p => new PolygonData(p));

            IEnumerable<PolygonData> polygons = shape.Polygons.Select(p => p.Points)

                .Select(p => p.Select(p1 => new Point3D(p1.X, p1.Y))).Select(p => new PolygonData(p));

            int result = 0;

            foreach (PolygonData polygonData in polygons)

            {
                foreach (PolygonData otherPolygon in otherPolygons)

                {
                    if (GeometryHelper.IsPolygonInside(polygonData, otherPolygon))

                    {
                        result++;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the per-run state that the rest of Merge reads: clear the lists, create cells,
        /// then group empty cells, then group non-empty cells. Both grouping passes set
        /// BelongsToShape, which the outline tracing later relies on.
        /// </summary>
        private void Initialize(ProjectArchive model, MainStorageModel mainStorageModel)

        {
            emptyCells.Clear();

            emptyShapes.Clear();

            nonEmptyCells.Clear();

            newShapes.Clear();

            OnMergeProgressUpdated(MergeProgressEventArgs.Start);

            cancellationToken.ThrowIfCancellationRequested();

            FillCells(model);

            OnMergeProgressUpdated(MergeProgressEventArgs.BuildingCells);

            cancellationToken.ThrowIfCancellationRequested();

            MergeEmptyCells(cells);

            OnMergeProgressUpdated(MergeProgressEventArgs.CalculatingBoundsForMergedSlabs);

            cancellationToken.ThrowIfCancellationRequested();

            MergeSimilarCells();
        }

        private void OnMergeProgressUpdated(MergeProgressEventArgs position)

        {
            MergeProgressUpdated?.Invoke(this, position);
        }

        /// <summary>
        /// Returns the cell edges that lie on its region's boundary. An edge is kept when there is
        /// no cell on that side (grid border) or the cell there belongs to another region or to
        /// none. Edges shared with a cell of the same region are skipped, so they vanish from the
        /// outline.
        /// </summary>
        private List<SegmentData> GetShapeLines(Cell cell, List<Cell> cells)

        {
            CellShape shape = cell.BelongsToShape;

            int x = cell.X;

            int y = cell.Y;

            Cell cellOfSlabOnTheLeft = x - 1 >= 0 ? this.cells[y, x - 1] : null;

            Cell cellOfSlabOnTheRight = x + 1 < numberOfColumns ? this.cells[y, x + 1] : null;

            Cell cellOfSlabInTop = y + 1 < numberOfRows ? this.cells[y + 1, x] : null;

            Cell cellOfSlabInBottom = y - 1 >= 0 ? this.cells[y - 1, x] : null;

            List<SegmentData> segments = new List<SegmentData>();

            if (cellOfSlabOnTheLeft == null || cellOfSlabOnTheLeft.BelongsToShape == null || cellOfSlabOnTheLeft.BelongsToShape != shape)

            {
                segments.Add(CreateSegment(cell, SegmentSide.WestEdge));
            }

            if (cellOfSlabOnTheRight == null || cellOfSlabOnTheRight.BelongsToShape == null || cellOfSlabOnTheRight.BelongsToShape != shape)

            {
                segments.Add(CreateSegment(cell, SegmentSide.EastEdge));
            }

            if (cellOfSlabInTop == null || cellOfSlabInTop.BelongsToShape == null || cellOfSlabInTop.BelongsToShape != shape)

            {
                segments.Add(CreateSegment(cell, SegmentSide.NorthEdge));
            }

            if (cellOfSlabInBottom == null || cellOfSlabInBottom.BelongsToShape == null ||
                cellOfSlabInBottom.BelongsToShape != shape)

            {
                segments.Add(CreateSegment(cell, SegmentSide.SouthEdge));
            }

            return segments;
        }

        /// <summary>
        /// An edge shared by two cells of the shape is emitted by neither, so the union is the
        /// outline, including any inner hole outlines. Two side-by-side cells give six edges, not
        /// eight.
        /// </summary>
        private List<SegmentData> GetShapeLines(CellShape shape)

        {
            return shape.Cells.SelectMany(c => GetShapeLines(c, shape.Cells)).ToList();
        }

        /// <summary>
        /// Picks corners by sorting the cell ring on Y, then X. For corners (0,0), (2,0), (2,3),
        /// (0,3) plus the repeated closing (0,0), Distinct leaves (0,0), (2,0), (0,3), (2,3), read
        /// as bottom-left, bottom-right, top-left and top-right. This needs an axis-aligned
        /// rectangle whose repeated closing point compares equal under Distinct.
        /// </summary>
        private SegmentData CreateSegment(Cell cell, SegmentSide direction)

        {
            List<Infrastructure.Data.Point> points = cell.PolygonPoints.OrderBy(p => p.Y).ThenBy(p => p.X).Distinct()
                .ToList();

            Infrastructure.Data.Point bottomLeftPoint = points[0];

            Infrastructure.Data.Point bottomRightPoint = points[1];

            Infrastructure.Data.Point topLeftPoint = points[2];

            Infrastructure.Data.Point topRightPoint = points[3];

            switch (direction)

            {
                case SegmentSide.WestEdge: return new SegmentData(bottomLeftPoint, topLeftPoint);

                case SegmentSide.EastEdge: return new SegmentData(bottomRightPoint, topRightPoint);

                case SegmentSide.NorthEdge:    return new SegmentData(topLeftPoint, topRightPoint);

                case SegmentSide.SouthEdge: return new SegmentData(bottomLeftPoint, bottomRightPoint);

                default:                       return null;
            }
        }

        /// <summary>
        /// Drops collinear in-between points from a traced ring so that only corners remain. From
        /// the last kept point, it takes the leading run of remaining points with near-equal Y,
        /// keeps the run's last point and removes the run; failing that, it does the same with
        /// near-equal X; if neither applies, it stops and discards the rest. Example:
        /// (0,0),(1,0),(2,0),(2,1),(1,1),(0,1),(0,0) becomes (0,0),(2,0),(2,1),(0,1),(0,0). This
        /// call empties the source list.
        /// </summary>
        private List<Infrastructure.Data.Point> OrderPointList(List<Infrastructure.Data.Point> source)
        {
            List<Infrastructure.Data.Point> result = new List<Infrastructure.Data.Point>();

            Infrastructure.Data.Point firstPoint = source.First();

            result.Add(firstPoint);

            source.Remove(firstPoint);

            while (source.Any())

            {
                Infrastructure.Data.Point pnt = result.Last();

                // TakeWhile looks only at the front of source, so the points must arrive in
                // walking order, as GetPolygon produces them.
                List<Infrastructure.Data.Point> pointList1 =

                    source.TakeWhile(p => PointsConverter.IsNear(p.Y, pnt.Y)).ToList();

                List<Infrastructure.Data.Point> pointList2 =

                    source.TakeWhile(p => PointsConverter.IsNear(p.X, pnt.X)).ToList();

                if (pointList1.Any())

                {
                    result.Add(pointList1.Last());

                    // Except compares with the point type's equality and also collapses duplicates
                    // among the points that remain.
                    List<Infrastructure.Data.Point> newSource = source.Except(pointList1).ToList();

                    source.Clear();

                    source.AddRange(newSource);
                }

                else if (pointList2.Any())
                {
                    result.Add(pointList2.Last());

                    List<Infrastructure.Data.Point> newSource = source.Except(pointList2).ToList();

                    source.Clear();

                    source.AddRange(newSource);
                }

                else
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Traces a region's outline into a closed ring. It starts at the lowest edge point
        /// (smallest Y, then smallest X), moves to the far end of an edge, removes that edge and
        /// picks the first remaining edge, in list order, that touches the new end. It stops when
        /// the edge found touches the start point. Only the loop through the lowest point is
        /// walked, so edges of inner holes stay unused. OrderPointList then reduces the ring to
        /// corners.
        /// </summary>
        private PolygonData GetPolygon(CellShape shape)

        {
            List<Infrastructure.Data.Point>

                points = new List<Infrastructure.Data.Point>();

            List<SegmentData> lines = GetShapeLines(shape);

            Infrastructure.Data.Point lowestPoint =

                lines.Select(l => l.StartPoint).Concat(lines.Select(l => l.EndPoint)).OrderBy(p => p.Y)
                    .ThenBy(p => p.X).First();

            // Whichever edge touching the lowest point comes first in the list decides the
            // direction of the walk.
            SegmentData firstSegment = lines.FirstOrDefault(l => l.HasEndpoint(lowestPoint));

            Infrastructure.Data.Point startPoint = lowestPoint;

            points.Add(lowestPoint);

            do

            {
                Infrastructure.Data.Point pointOfFirstSegment =

                    new[] { firstSegment.StartPoint, firstSegment.EndPoint }.FirstOrDefault(p => p != startPoint);

                points.Add(pointOfFirstSegment);

                lines.Remove(firstSegment);

                startPoint = pointOfFirstSegment;

                firstSegment = lines.FirstOrDefault(l => l.HasEndpoint(startPoint));
            }

            while (!firstSegment.HasEndpoint(lowestPoint));

            // The walk stops before taking the last edge, so the ring is closed by adding the
            // start point here.
            points.Add(lowestPoint);

            return new PolygonData(OrderPointList(points).Select(p => new Point3D(p)));
        }

        /// <summary>
        /// Uses only the first polygon of the shape; any others are ignored.
        /// </summary>
        private PolygonData GetPolygon(Shape polygon)

        {
            return new PolygonData(polygon.Polygons.First().Points.Select(p => new Point3D(p)));
        }

        /// <summary>
        /// Creates one cell per gap between consecutive grid lines and gives it a closed five-point
        /// ring, with the first corner repeated at the end. Elements are read row-major: with
        /// Elements.NumberOfColumns = 4, column 2 of row 1 uses index 6. Cells go into emptyCells
        /// or nonEmptyCells in that same row-major order.
        /// </summary>
        private void FillCells(ProjectArchive model)

        {
            numberOfColumns = model.Grid.XGridLines.Count - 1;

            numberOfRows = model.Grid.YGridLines.Count - 1;

            cells = new Cell[numberOfRows, numberOfColumns];

            for (int row = 0; row < numberOfRows; row++)

            {
                GridLine yGridLine = model.Grid.YGridLines[row];

                GridLine nextYGridLine = model.Grid.YGridLines[row + 1];

                for (int column = 0; column < numberOfColumns; column++)

                {
                    GridLine xGridLine = model.Grid.XGridLines[column];

                    GridLine nextXGridLine = model.Grid.XGridLines[column + 1];

                    int index = CalculateElementIndex(model.Grid, column, row);

                    GridElement element = model.Grid.Elements[index];

                    Cell cell = new Cell(column, row, element);

                    List<Infrastructure.Data.Point> points = new List<Infrastructure.Data.Point>

                        {
                            new Infrastructure.Data.Point(xGridLine.Coordinate, yGridLine.Coordinate),

                            new Infrastructure.Data.Point(nextXGridLine.Coordinate, yGridLine.Coordinate),

                            new Infrastructure.Data.Point(nextXGridLine.Coordinate, nextYGridLine.Coordinate),

                            new Infrastructure.Data.Point(xGridLine.Coordinate, nextYGridLine.Coordinate),

                            new Infrastructure.Data.Point(xGridLine.Coordinate, yGridLine.Coordinate)
                        };

                    cell.PolygonPoints.AddRange(points);

                    cells[row, column] = cell;

                    (cell.IsEmpty ? this.emptyCells : this.nonEmptyCells).Add(cell);
                }
            }
        }

        /// <summary>
        /// Splits empty cells into 4-connected regions. It takes the first unassigned empty cell,
        /// flood-fills through empty neighbors, records the region, sets BelongsToShape on its
        /// cells and removes them from the work list. The seed always belongs to its own region, so
        /// the list shrinks on every pass and the loop ends.
        /// </summary>
        private void MergeEmptyCells(Cell[,] cells)

        {
            List<Cell> cellsList = new List<Cell>(this.emptyCells);

            while (cellsList.Any())

            {
                Cell firstCell = cellsList.First();

                List<Cell> similarCellsOfFirstCell = GetSimilarCells(firstCell, cell => cell.IsEmpty);

                CellShape newCells = new CellShape(similarCellsOfFirstCell);

                emptyShapes.Add(newCells);

                foreach (Cell similarCell in similarCellsOfFirstCell)

                {
                    similarCell.BelongsToShape = newCells;
                }

                List<Cell> exceptList = cellsList.Except(similarCellsOfFirstCell).ToList();

                cellsList.Clear();

                cellsList.AddRange(exceptList);
            }
        }

        /// <summary>
        /// Works like MergeEmptyCells but over non-empty cells. A neighbor joins only if it is
        /// non-empty and IsSimilarTo the cell it was reached from, not the seed, so a region is a
        /// chain of pairwise-similar neighbors.
        /// </summary>
        private void MergeSimilarCells()

        {
            List<Cell> nonEmptyCellsCopy = new List<Cell>(nonEmptyCells);

            while (nonEmptyCellsCopy.Any())

            {
                Cell firstCell = nonEmptyCellsCopy.First();

                List<Cell> similarCellsOfFirstCell =
                    GetSimilarCells(firstCell, (cell1, cell2) => !cell1.IsEmpty && IsSimilarTo(cell1, cell2));

                CellShape newCells = new CellShape(similarCellsOfFirstCell);

                newShapes.Add(newCells);

                foreach (Cell similarCell in similarCellsOfFirstCell)

                {
                    similarCell.BelongsToShape = newCells;
                }

                List<Cell> exceptList = nonEmptyCellsCopy.Except(similarCellsOfFirstCell).ToList();

                nonEmptyCellsCopy.Clear();

                nonEmptyCellsCopy.AddRange(exceptList);
            }
        }

        /// <summary>
        /// Adapts a one-cell condition that is tested on the candidate neighbor only.
        /// </summary>
        private List<Cell> GetSimilarCells(Cell cell, System.Func<Cell, bool> condition)

        {
            return GetSimilarCells(cell, (cell1, cell2) => condition(cell1));
        }

        /// <summary>
        /// Breadth-first flood fill from cell over edge neighbors, with the list used as a FIFO
        /// queue. MarkedToVisit is set when a cell is queued so that it is queued once; Visited is
        /// set when it is taken. The start cell is included without testing condition. All grid
        /// flags are reset first, so each call also costs one pass over every cell.
        /// </summary>
        private List<Cell> GetSimilarCells(Cell cell, System.Func<Cell, Cell, bool> condition)

        {
            List<Cell> result = new List<Cell>();

            List<Cell> targetCells = new List<Cell>();

            FlushAllFlags();

            cell.MarkedToVisit = true;

            targetCells.Add(cell);

            while (targetCells.Any())

            {
                Cell targetCell = targetCells[0];

                targetCell.Visited = true;

                result.Add(targetCell);

                targetCells.Remove(targetCell);

                IEnumerable<Cell> neighborCells =
                    GetNeighborCells(targetCell).Where(c => !c.Visited && !c.MarkedToVisit && condition(c, targetCell));

                foreach (Cell neighborCell in neighborCells)

                {
                    targetCells.Add(neighborCell);

                    neighborCell.MarkedToVisit = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Every slot is read, so FillCells must have filled the whole array before this runs.
        /// </summary>
        private void FlushAllFlags()

        {
            Cell[,] array = cells;

            int upperBoundOfRows = array.GetUpperBound(0);

            int upperBoundOfColumns = array.GetUpperBound(1);

            for (int column = array.GetLowerBound(0); column <= upperBoundOfRows; column++)

            {
                for (int row = array.GetLowerBound(1); row <= upperBoundOfColumns; row++)

                {
                    Cell cell = array[column, row];

                    cell.Visited = false;

                    cell.MarkedToVisit = false;
                }
            }
        }

        /// <summary>
        /// Cells are similar when thickness differs by less than 1e-07, concrete, design parameter,
        /// steel and subgrade soil compare equal with ==, and each surface-load list contains every
        /// entry of the other. The load test ignores order and repeats: [A, A, B] matches [B, A].
        /// </summary>
        private bool IsSimilarTo(Cell this_, Cell other)

        {
            bool result =

                Math.Abs(this_.Element.Thickness - other.Element.Thickness) < 1e-07

                && this_.Element.Concrete == other.Element.Concrete
                && this_.Element.DesignParameter == other.Element.DesignParameter
                && this_.Element.Steel == other.Element.Steel
                && this_.Element.SubgradeSoil == other.Element.SubgradeSoil
                && this_.Element.SurfaceLoads.All(p => other.Element.SurfaceLoads.Contains(p))
                && other.Element.SurfaceLoads.All(p => this_.Element.SurfaceLoads.Contains(p));

            return result;
        }

        private int CalculateElementIndex(GridMaterial grid, int column, int row)

        {
            return column + grid.Elements.NumberOfColumns * row;
        }

        /// <summary>
        /// Returns up to four edge neighbors in the order left, right, row below, row above; a
        /// corner cell gets two and a 1x1 grid gets none. Diagonal cells are not neighbors, so
        /// regions touching only at a corner stay separate.
        /// </summary>
        private List<Cell> GetNeighborCells(Cell cell)

        {
            List<Cell> result = new List<Cell>();

            int indexOfColumn = cell.X;

            int indexOfRow = cell.Y;

            if (indexOfColumn > 0)

            {
                result.Add(this.cells[indexOfRow, indexOfColumn - 1]);
            }

            if (indexOfColumn < numberOfColumns - 1)

            {
                result.Add(this.cells[indexOfRow, indexOfColumn + 1]);
            }

            if (indexOfRow > 0)

            {
                result.Add(this.cells[indexOfRow - 1, indexOfColumn]);
            }

            if (indexOfRow < numberOfRows - 1)

            {
                result.Add(this.cells[indexOfRow + 1, indexOfColumn]);
            }

            return result;
        }

        /// <summary>
        /// Finds the original shape of a non-empty cell by reading its 1-based position in
        /// nonEmptyCells as a SlabId: the third non-empty cell in row-major order maps to SlabId 3.
        /// First throws InvalidOperationException when no shape has that id.
        /// </summary>
        private Shape GetRelatedShape(Cell cell, MainStorageModel model)

        {
            int slabId = nonEmptyCells.IndexOf(cell) + 1;

            return model.Shapes.First(s => s.SlabId == slabId);
        }

        /// <summary>
        /// Cuts the empty region into pieces around the slab polygons inside it. Each inner
        /// polygon's center Y gives a horizontal cut across every current piece, and then each
        /// center X gives a vertical cut. A cut runs from 1 unit beyond one side of the piece's
        /// bounding box to 1 unit beyond the other, so it crosses the whole piece. A piece is
        /// replaced by its parts when Splitter.SplitPolygon returns non-null and is kept whole on
        /// null.
        /// </summary>
        private List<PolygonData> SplitEmptyPolygonByAll(
            PolygonData emptyPolygon,

            List<PolygonData> allNonIntersectedShapePolygons)

        {
            List<PolygonData> empty = new List<PolygonData>();

            empty.Add(emptyPolygon);

            foreach (PolygonData polygon in allNonIntersectedShapePolygons)

            {
                // Iterates a copy because pieces are added to and removed from empty inside the
                // loop; new pieces are cut only by later lines.
                List<PolygonData> allPolygons = empty.ToList();

                Infrastructure.Data.Point center = polygon.BoundingBoxData.CalculateCenter();

                foreach (PolygonData currentPolygon in allPolygons)

                {
                    Infrastructure.Data.Point startPoint = new Infrastructure.Data.Point(
                        currentPolygon.BoundingBoxData.MinX - 1d,

                        center.Y);

                    Infrastructure.Data.Point endPoint = new Infrastructure.Data.Point(
                        currentPolygon.BoundingBoxData.MaxX + 1d,

                        center.Y);

                    IList<PolygonData> splittedPolygons =

                        Splitter.SplitPolygon(currentPolygon, startPoint, endPoint);

                    if (splittedPolygons != null)

                    {
                        empty.AddRange(splittedPolygons);

                        empty.Remove(currentPolygon);
                    }
                }
            }

            foreach (PolygonData polygon in allNonIntersectedShapePolygons)

            {
                List<PolygonData> allPolygons = empty.ToList();

                Infrastructure.Data.Point center = polygon.BoundingBoxData.CalculateCenter();

                foreach (PolygonData currentPolygon in allPolygons)

                {
                    Infrastructure.Data.Point startPoint = new Infrastructure.Data.Point(
                        center.X,

                        currentPolygon.BoundingBoxData.MinY - 1d);

                    Infrastructure.Data.Point endPoint = new Infrastructure.Data.Point(
                        center.X,

                        currentPolygon.BoundingBoxData.MaxY + 1d);

                    IList<PolygonData> splittedPolygons =

                        Splitter.SplitPolygon(currentPolygon, startPoint, endPoint);

                    if (splittedPolygons != null)

                    {
                        empty.AddRange(splittedPolygons);

                        empty.Remove(currentPolygon);
                    }
                }
            }

            // Every inner polygon is subtracted from each piece. When Subtract returns true, parts
            // still inside any inner polygon are discarded; a piece for which it returns false
            // adds nothing to the result.
            List<PolygonData> results = new List<PolygonData>();

            foreach (PolygonData item in empty)

            {
                ShapeData shapeData = ShapeData.Create(new[] { item });

                if (BooleanOperationsHelper.Subtract(shapeData, allNonIntersectedShapePolygons))

                {
                    IEnumerable<PolygonData> polygonDatas =

                        shapeData.Polygons.Where(p => !GeometryHelper.IsPolygonInside(p, allNonIntersectedShapePolygons));

                    results.AddRange(polygonDatas);
                }
            }

            return results;
        }

        #endregion
    }
}
