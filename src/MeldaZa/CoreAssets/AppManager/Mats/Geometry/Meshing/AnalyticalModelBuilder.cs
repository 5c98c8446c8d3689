/*
 * Turns a rectangular line grid and a list of shapes into an AnalyticalModel. Build runs fixed
 * steps: it creates one element per grid cell and assigns each cell to the first shape that covers
 * enough of its area. It then numbers the assigned cells, places joints at their corners and
 * collects size and aspect statistics, computes outlines, optionally unions each shape's cells
 * into one geometry, and finally indexes the elements by id. The element array is shared by all
 * steps and handed to the model, so each step sees earlier mutations. Cancellation is polled
 * through the options' token throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Implementation;
using NetTopologySuite.Operation.Union;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.Geometry;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using Microsoft.SqlServer.Types;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing
{
    using Geometry = NetTopologySuite.Geometries.Geometry;
    using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

    internal sealed class AnalyticalModelBuilder
    {
        private readonly MeshUtilities.LineGrid _lines;
        private readonly MeshElement[] _elements;
        /// <summary>
        /// Factory with the mesh coordinate precision model, used for every NTS cell polygon so
        /// they all share one precision.
        /// </summary>
        private readonly GeometryFactory _geometryFactory = MatsGeometryHelper.CreateGeometryFactory(MeshUtilities.CoordinateRounding.PrecisionModel);

        public AnalyticalModelBuilder(MeshUtilities.LineGrid lines)
        {
            if (lines == null)
            {
                throw new ArgumentNullException(nameof(lines));
            }

            _lines = lines;

            // The cell count can be too large to allocate, or the int product can wrap negative.
            // Either failure is rewrapped as an AnalyticalModelException that asks for a larger
            // maximum mesh size.
            try
            {
                _elements = new MeshElement[_lines.LinesX.Count * _lines.LinesY.Count];
            }
            catch (Exception e)
            {
                throw new AnalyticalModelException($"{Strings.StringTheGeneratedMeshExceedsTheCapacityOfTheProgram.Dot()}{Environment.NewLine}{Strings.StringChooseLargerValueForMaxAllowedMeshSize.Dot()}", e);
            }
        }

        /// <summary>
        /// The order of these steps matters. Assignment needs the cells and their bounding boxes,
        /// and AnalyzeMesh needs ShapeGeometry already set. The analytical union needs the
        /// ElementGeometry created during assignment, and the id index must come after AnalyzeMesh
        /// renumbers the ids.
        /// </summary>
        public AnalyticalModel Build(MeshUtilities.MeshOptions parameters)
        {
            InitializeElements(parameters);
            InitializeElementAssignment(parameters);

            var model = new AnalyticalModel(_elements, _lines);
            AnalyzeMesh(model, parameters);
            CalculateOutline(model, parameters.Shapes, parameters);

            if (parameters.CreateAnalyticalGeometry)
            {
                CalculateAnalyticalGeometry();
            }

            model.RebuildElementIndex();

            return model;
        }

        /// <summary>
        /// Fills each cell between consecutive grid lines at index row * CountX + column, leaving
        /// column CountX - 1 and row CountY - 1 as null slots. Example: LinesX 0, 2, 5 and LinesY
        /// 0, 1 give cells at indices 0 and 1. The second is 3 wide and 1 high, so its area of 3 is
        /// above the default threshold of 1.0 and it is not small.
        /// </summary>
        public static void InitializeElements(MeshElement[] elements, MeshUtilities.LineGrid lines, double smallElementAreaThreshold, ICancellationToken cancellationToken)
        {
            int linesYCount = lines.CountY;
            int linesXCount = lines.CountX;

            for (int row = 0; row < linesYCount - 1; row++)
            {
                double y = lines.LinesY[row];
                double nextY = lines.LinesY[row + 1];

                // Cancellation is checked once per row, not once per cell.
                cancellationToken.ThrowIfCancellationRequested();

                for (int column = 0; column < linesXCount - 1; column++)
                {
                    double x = lines.LinesX[column];
                    double nextX = lines.LinesX[column + 1];
                    var element = new MeshElement();
                    elements[row * linesXCount + column] = element;
                    element.BoundingBox = new BoundingBoxDataLight(x, nextX, y, nextY);
                    element.Width = element.BoundingBox.MaxX - element.BoundingBox.MinX;
                    element.Height = element.BoundingBox.MaxY - element.BoundingBox.MinY;
                    element.Area = element.Width * element.Height;
                    element.IsSmallElement = element.Area <= smallElementAreaThreshold;

                    Point element2DCenter = element.BoundingBox.CalculateCenter();
                    // Rounded to ten decimals, the same rounding InitializeElementAssignment
                    // applies to shape bounds.
                    element.Center = new Point3D(MeshUtilities.CoordinateRounding.RoundToTenDecimals(element2DCenter.X), MeshUtilities.CoordinateRounding.RoundToTenDecimals(element2DCenter.Y));
                }
            }
        }

        /// <summary>
        /// Writes the coordinates as a single figure. The last coordinate is never visited, so a
        /// closed ring's repeated end point is skipped, and for a polygon the first coordinate is
        /// added again to close the figure. Example: the five-point ring from InitializeGeometry
        /// yields a start point, three lines and a closing line back to the start. For a polygon,
        /// pointList must hold at least one coordinate.
        /// </summary>
        private static void MyAddGeometry(SqlGeometryBuilder sqlGeometryBuilder, IList<Coordinate> pointList, bool isPolygon)
        {
            if (sqlGeometryBuilder == null)
            {
                throw new ArgumentNullException(nameof(sqlGeometryBuilder));
            }
            if (pointList == null)
            {
                throw new ArgumentNullException(nameof(pointList));
            }

            OpenGisGeometryType type = isPolygon ? OpenGisGeometryType.Polygon : OpenGisGeometryType.LineString;
            sqlGeometryBuilder.BeginGeometry(type);

            for (int index = 0; index < pointList.Count - 1; index++)
            {
                Coordinate point = pointList[index];
                if (index == 0)
                {
                    sqlGeometryBuilder.BeginFigure(point.X, point.Y);
                }
                else
                {
                    sqlGeometryBuilder.AddLine(point.X, point.Y);
                }
            }

            if (type == OpenGisGeometryType.Polygon)
            {
                Coordinate first = pointList[0];
                sqlGeometryBuilder.AddLine(first.X, first.Y);
            }

            sqlGeometryBuilder.EndFigure();
            sqlGeometryBuilder.EndGeometry();
        }

        /// <summary>
        /// SqlGeometryBuilder requires SetSrid before BeginGeometry, so every builder used here is
        /// created through this method.
        /// </summary>
        private static SqlGeometryBuilder CreateSqlGeometryBuilder()
        {
            var sqlGeometryBuilder = new SqlGeometryBuilder();
            sqlGeometryBuilder.SetSrid(0);

            return sqlGeometryBuilder;
        }

        /// <summary>
        /// Groups the assigned elements by the ShapeGeometry they belong to and stores the union of
        /// their rectangular NTS polygons as that shape's AnalyticalGeometry. Each such element
        /// already has an ElementGeometry, because assignment only happens after
        /// InitializeGeometry.
        /// </summary>
        private void CalculateAnalyticalGeometry()
        {
            IEnumerable<IGrouping<ShapeGeometry, MeshElement>> elementsByShape = _elements.Where(e => e?.ShapeGeometry != null).GroupBy(e => e.ShapeGeometry);

            foreach (var elements in elementsByShape.ToList())
            {
                var cascadedPolygonUnion = new CascadedPolygonUnion(elements.Select(e => e.ElementGeometry).ToList());

                elements.Key.AnalyticalGeometry = cascadedPolygonUnion.Union();
            }
        }

        /// <summary>
        /// Uses the same row-major lookup as AnalyticalModel.GetElementAt, returning null for
        /// out-of-range indices. At column 0, column - 1 lands on the previous row's last slot,
        /// which InitializeElements never fills, so the left neighbour of the first column is null
        /// instead of a wrapped element.
        /// </summary>
        private MeshElement GetElement(int column, int row)
        {
            return _elements.ElementAtOrDefault(row * _lines.CountX + column);
        }

        private void CalculateOutline(AnalyticalModel model, IList<ShapeGeometry> shapes, MeshUtilities.MeshOptions parameters)
        {
            var outlineHelper = new ModelOutlineHelper(parameters.CancellationToken);
            outlineHelper.Calculate(model, shapes);
        }

        /// <summary>
        /// The most recently added joint sits at the lower-left corner of cell (column, row). It
        /// becomes the bottom-left of that cell, the bottom-right of its left neighbour, the
        /// top-left of the cell below and the top-right of the cell below and to the left. Null
        /// neighbours are skipped, but non-null cells without a shape still receive the joint.
        /// </summary>
        private void AddJointToElementsAligned(AnalyticalModel model, int row, int column)
        {
            MeshElement element1 = GetElement(column, row);
            MeshElement element2 = GetElement(column - 1, row);
            MeshElement element3 = GetElement(column, row - 1);
            MeshElement element4 = GetElement(column - 1, row - 1);
            element1?.SetBottomLeftJoint(model.Joints.Last());
            element2?.SetBottomRightJoint(model.Joints.Last());
            element4?.SetTopRightJoint(model.Joints.Last());
            element3?.SetTopLeftJoint(model.Joints.Last());
        }

        /// <summary>
        /// Walks the grid corners row by row, left to right, adding a joint numbered from 1 at the
        /// lower-left corner of cell (column, row) when any of the four cells sharing that corner
        /// is assigned. Assigned cells are renumbered 1, 2, ... in the same visiting order,
        /// replacing the ids from InitializeElementAssignment. The method also derives the
        /// aspect-ratio and line-spacing statistics for the model.
        /// </summary>
        private void AnalyzeMesh(AnalyticalModel model, MeshUtilities.MeshOptions parameters)
        {
            int elementCounter = 1;
            int jointCounter = 1;
            double maxRatio = double.MinValue;
            double maxAspectRatio = double.MinValue;

            // The loop reaches row CountY - 1, whose slots are never filled, so corners on the top
            // grid line get joints only through the branches that look at the row below.
            for (int row = 0; row <= _lines.CountY; row++)
            {
                // Non-null only while the cell directly to the left is assigned, because any
                // unassigned cell resets it.
                MeshElement previousElement = null;

                for (int column = 0; column < _lines.CountX; column++)
                {
                    MeshElement element = GetElement(column, row);
                    MeshElement previousColumnElement = GetElement(column - 1, row - 1);
                    MeshElement previousRowElement = GetElement(column, row - 1);

                    // For an unassigned cell, the corner still needs a joint if the left, below or
                    // below-left neighbour is assigned. The checks run in that order and only the
                    // first match adds a joint.
                    if (element == null || element.ShapeGeometry == null)
                    {
                        if (previousElement != null)
                        {
                            // means we reached the end of the row;
                            var newJoint = new Point(previousElement.BoundingBox.MaxX, previousElement.BoundingBox.MinY); // previous element is the last element of the row;

                            model.Joints.Add(new MeshJoint(newJoint, jointCounter++));
                            AddJointToElementsAligned(model, row, column);
                            previousElement = null;
                        }
                        else if (row > 0)
                        {
                            if (previousRowElement?.ShapeGeometry != null)
                            {
                                // The top-left corner of the cell below is the lower-left corner
                                // of this cell.
                                var newJoint = new Point(previousRowElement.BoundingBox.MinX, previousRowElement.BoundingBox.MaxY);

                                model.Joints.Add(new MeshJoint(newJoint, jointCounter++));
                                AddJointToElementsAligned(model, row, column);
                            }
                            else if (previousColumnElement?.ShapeGeometry != null)
                            {
                                // The top-right corner of the below-left cell is the same corner.
                                var newJoint = new Point(previousColumnElement.BoundingBox.MaxX, previousColumnElement.BoundingBox.MaxY);

                                model.Joints.Add(new MeshJoint(newJoint, jointCounter++));
                                AddJointToElementsAligned(model, row, column);
                            }
                        }

                        continue;
                    }

                    parameters.CancellationToken.ThrowIfCancellationRequested();

                    element.Column = column;
                    element.Row = row;
                    // Numbering is row-major from 1, in the order cells are visited.
                    element.Id = elementCounter++;

                    if (element.Id > AnalyticalModel.MaxSupportedNumberOfElements)
                    {
                        throw new AnalyticalModelException($"{Strings.StringTheActualNumberOfMeshElementsExceededTheMaximumAllowedNumber0.FormatText(AnalyticalModel.MaxSupportedNumberOfElements).Dot()}");
                    }

                    // The aspect ratio is the larger of width/height and height/width, so it is at
                    // least 1. Example: a cell 2 wide and 0.5 high gives 4 and 0.25, so its ratio
                    // is 4. The two running maxima are combined after the loop, and the
                    // positive-size check keeps both divisions finite.
                    if (element.ShapeGeometry != null && element.Width > 0 && element.Height > 0)
                    {
                        double ratio = element.Width / element.Height;
                        double revRatio = element.Height / element.Width;
                        element.MaxAspectRatio = Math.Max(ratio, revRatio);
                        maxAspectRatio = Math.Max(ratio, maxAspectRatio);
                        maxRatio = Math.Max(revRatio, maxRatio);
                    }

                    var newJointFor = new Point(element.BoundingBox.MinX, element.BoundingBox.MinY);

                    model.Joints.Add(new MeshJoint(newJointFor, jointCounter++));
                    AddJointToElementsAligned(model, row, column);

                    previousElement = element;
                }

                if (previousElement != null)
                {
                    var newJoint = new Point(previousElement.BoundingBox.MaxX, previousElement.BoundingBox.MinY); // previous element is the last element of the row;
                    model.Joints.Add(new MeshJoint(newJoint, jointCounter++));
                }
            }

            model.NumberOfElements = elementCounter - 1;
            // double.MinValue remains only when no assigned cell had positive width and height,
            // and in that case the ratio is null.
            model.MaxAspectRatio = Math.Max(maxRatio, maxAspectRatio) <= double.MinValue ? null : Math.Max(maxRatio, maxAspectRatio);

            // These variables hold line spacings in both directions, not only heights, and they
            // cover the whole grid including unassigned cells. Example: LinesX 0, 2, 5 and LinesY
            // 0, 1 give spacings 2, 3 and 1, so the max is 3 and the min is 1.
            double maxElementHeight = double.MinValue;
            double minElementHeight = double.MaxValue;

            for (int i = 1; i < _lines.CountX; i++)
            {
                maxElementHeight = Math.Max(_lines.LinesX[i] - _lines.LinesX[i - 1], maxElementHeight);
                minElementHeight = Math.Min(_lines.LinesX[i] - _lines.LinesX[i - 1], minElementHeight);
            }
            for (int i = 1; i < _lines.CountY; i++)
            {
                maxElementHeight = Math.Max(_lines.LinesY[i] - _lines.LinesY[i - 1], maxElementHeight);
                minElementHeight = Math.Min(_lines.LinesY[i] - _lines.LinesY[i - 1], minElementHeight);
            }

            // With fewer than two lines in both directions the sentinels stay untouched and both
            // sizes are null.
            model.MaxElementSize = maxElementHeight <= double.MinValue ? null : maxElementHeight;
            model.MinElementSize = minElementHeight >= double.MaxValue ? null : minElementHeight;
        }

        /// <summary>
        /// Retries an NTS intersection that threw once, after MatsGeometryHelper.SnapGeometries has
        /// updated both inputs through ref. An exception on the retry propagates to the caller.
        /// </summary>
        private Geometry SafeIntersection(Geometry shapeGeometry, Geometry elementGeometry)
        {
            try
            {
                return shapeGeometry.Intersection(elementGeometry);
            }
            catch (Exception)
            {
                MatsGeometryHelper.SnapGeometries(ref shapeGeometry, ref elementGeometry);

                return shapeGeometry.Intersection(elementGeometry);
            }
        }

        /// <summary>
        /// Processes shapes in list order, visiting only cells in the index range derived from the
        /// bounding box of the shape's first outer boundary, and only those overlapping that box. A
        /// cell that already has a shape is not reconsidered, so the first shape to reach the
        /// required area ratio keeps it. Geometry is built lazily, for candidate cells only.
        /// </summary>
        private void InitializeElementAssignment(MeshUtilities.MeshOptions parameters)
        {
            int id = 0;

            foreach (ShapeGeometry shape in parameters.Shapes)
            {
                BoundingBoxData shapeBoundingBox = shape.Shape.BuildingOuterBoundary[0].BoundingBoxData;

                // Shape bounds are rounded to ten decimals before they are located among the grid
                // lines.
                int columnStart = MeshUtilities.CoordinateRounding.FindCellIndex(_lines.LinesX, MeshUtilities.CoordinateRounding.RoundToTenDecimals(shapeBoundingBox.MinX));
                int columnEnd = MeshUtilities.CoordinateRounding.FindLineIndex(_lines.LinesX, MeshUtilities.CoordinateRounding.RoundToTenDecimals(shapeBoundingBox.MaxX));
                int rowStart = MeshUtilities.CoordinateRounding.FindCellIndex(_lines.LinesY, MeshUtilities.CoordinateRounding.RoundToTenDecimals(shapeBoundingBox.MinY));
                int rowEnd = MeshUtilities.CoordinateRounding.FindLineIndex(_lines.LinesY, MeshUtilities.CoordinateRounding.RoundToTenDecimals(shapeBoundingBox.MaxY));
                // Rows run to rowEnd inclusive, while columns stop before columnEnd.
                for (int i = rowStart; i <= rowEnd; i++)
                {
                    for (int j = columnStart; j < columnEnd; j++)
                    {
                        MeshElement element = GetElement(j, i);

                        if (element != null && element.BoundingBox.Overlaps(shapeBoundingBox))
                        {
                            InitializeGeometry(element);

                            parameters.CancellationToken.ThrowIfCancellationRequested();

                            if (element.ShapeGeometry == null)
                            {
                                AssignShapeToElement(shape, element, parameters);
                                parameters.CancellationToken.ThrowIfCancellationRequested();
                            }

                            // Ids here follow discovery order across shapes and let the element
                            // cap fail early. AnalyzeMesh later overwrites them with row-major
                            // ids.
                            if (element.ShapeGeometry != null && element.Id <= 0)
                            {
                                id++;
                                element.Id = id;

                                if (element.Id > AnalyticalModel.MaxSupportedNumberOfElements)
                                {
                                    throw new AnalyticalModelException($"{Strings.StringTheActualNumberOfMeshElementsExceededTheMaximumAllowedNumber0.FormatText(AnalyticalModel.MaxSupportedNumberOfElements).Dot()}");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assigns the shape when its overlap covers at least the required fraction of the cell
        /// area: SmallElementRequiredAreaRatio for small cells and RequiredElementAreaRatio
        /// otherwise. Example with the defaults: a 2 by 1 cell (area 2, not small) overlapped by
        /// 0.9 gives 0.45, below 0.5, so it stays unassigned. A 1 by 1 cell (small) with the same
        /// ratio of 0.45 meets its threshold and is assigned.
        /// </summary>
        private void AssignShapeToElement(ShapeGeometry shape, MeshElement element, MeshUtilities.MeshOptions parameters)
        {
            SqlGeometry intersection = shape.EffectiveSqlGeometry.STIntersection(element.SqlGeometry);
            double requiredAreaRatio = element.IsSmallElement ? parameters.SmallElementRequiredAreaRatio : parameters.RequiredElementAreaRatio;
            double areaRatio = 0;

            // The SQL Server intersection is tried first, and a null or empty result leaves
            // areaRatio at 0.
            if (intersection != null && !intersection.IsNull)
            {
                areaRatio = intersection.STArea().Value / element.Area;

                if (areaRatio >= requiredAreaRatio)
                {
                    element.ShapeGeometry = shape;
                    element.Shape = shape.Shape;
                    element.ModelShape = shape.AnalyticalShapeData.ShapeEntity;
                }
            }

            parameters.CancellationToken.ThrowIfCancellationRequested();

            // The NTS recomputation runs only when the SQL result showed some overlap below the
            // threshold, so a cell can still be assigned if NTS measures a larger area. No overlap
            // at all skips this step.
            if (element.ShapeGeometry == null && areaRatio > 0)
            {
                Geometry shapeGeometry = shape.EffectiveGeometry;
                Geometry elementGeometry = element.ElementGeometry;

                Geometry intersectionGeometry = SafeIntersection(shapeGeometry, elementGeometry);

                if (intersectionGeometry != null && !intersectionGeometry.IsEmpty)
                {
                    areaRatio = intersectionGeometry.Area / element.Area;

                    if (areaRatio >= requiredAreaRatio)
                    {
                        element.ShapeGeometry = shape;
                        element.Shape = shape.Shape;
                        element.ModelShape = shape.AnalyticalShapeData.ShapeEntity;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the SQL and NTS polygons for a cell only once. Both describe the same rectangle,
        /// traced from the top-right corner and closed by repeating it.
        /// </summary>
        private void InitializeGeometry(MeshElement element)
        {
            if (element.SqlGeometry == null)
            {
                BoundingBoxDataLight boundingBox = element.BoundingBox;
                var element0 = new Coordinate[]
                {
                    new Coordinate(boundingBox.MaxX, boundingBox.MaxY),
                    new Coordinate(boundingBox.MinX, boundingBox.MaxY),
                    new Coordinate(boundingBox.MinX, boundingBox.MinY),
                    new Coordinate(boundingBox.MaxX, boundingBox.MinY),
                    new Coordinate(boundingBox.MaxX, boundingBox.MaxY)
                };
                var linearRing = new LinearRing(new CoordinateArraySequence(element0), _geometryFactory);

                SqlGeometryBuilder sqlGeometryBuilder = CreateSqlGeometryBuilder();
                MyAddGeometry(sqlGeometryBuilder, element0, true);
                element.SqlGeometry = sqlGeometryBuilder.ConstructedGeometry;
                element.ElementGeometry = new Polygon(linearRing, _geometryFactory);
            }
        }

        /// <summary>
        /// Fills _elements using the options' small-element threshold and cancellation token.
        /// </summary>
        private void InitializeElements(MeshUtilities.MeshOptions parameters)
        {
            InitializeElements(_elements, _lines, parameters.SmallElementAreaThreshold, parameters.CancellationToken);
        }
    }
}
