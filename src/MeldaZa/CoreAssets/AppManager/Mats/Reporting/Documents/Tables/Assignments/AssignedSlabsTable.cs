/*
 * Lists every input shape with its slab id, slab label, shape kind, a reference point and its
 * height and width, all lengths in the geometry dimension unit. WriteData walks Model.Input.Shapes
 * in stored order and derives each cell through a helper. GetReferencePoint picks a circle's
 * centre, a rectangle's bounding-box top-left corner or a polygon centroid. GetHeight and GetWidth
 * use a stored dimension or the bounding box of all polygon points. Empty labels, unknown shape
 * kinds and zero widths show Strings.StringHyphen. Unlike the element tables, nothing checks for
 * an analytical model.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Assignments
{
    using MeldaZa.CoreAssets;
    using Aspose.Words;
    using System.Linq;
    using Infrastructure.Data;
    using Localizer;
    using StorageModel.Entities;

    internal sealed class AssignedSlabsTable : MatsTableBase
    {
        public AssignedSlabsTable(Model.MatsReportingModel model) : base(model)
        {
        }

        public override void Write(Reports.TableWriting.ITableWriterFactory writer)
        {
            // Seven equal ratios, one per column.
            var columnRatios = new ReportFormatting.ColumnWidths(1, 1, 1, 1, 1, 1, 1);
            using var table = writer.Create(2, columnRatios.Normalize());
            WriteHeaders(table);
            WriteData(table);
        }

        private void WriteHeaders(Reports.TableWriting.ITableWriter table)
        {
            var unit = GetUnitSymbol(Units.GeometryDimension);
            table.AlignColumns(ParagraphAlignment.Right);
            table.WriteCells(Strings.StringId, Strings.StringLabel, Strings.StringShape, Strings.StringTopLeftCenterX, Strings.StringTopLeftCenterY, Strings.StringHeightHDiaD, Strings.StringWidthB_Parenthesis);
            // The four coordinate and size columns share the geometry dimension symbol; the id,
            // label and shape columns have none.
            table.WriteCells(string.Empty, string.Empty, string.Empty, unit, unit, unit, unit);
        }

        private void WriteData(Reports.TableWriting.ITableWriter table)
        {
            var geometryDimensionFormatter = Model.Units.GeometryDimension.DefaultUnit.UnitValueFormatter;

            foreach (var shape in Model.Input.Shapes)
            {
                // For example, slab id 12 is shown as "S12".
                var slabId = FormatSlabId(shape.SlabId);
                var label = GetSlabLabel(shape);
                var shapeName = GetShapeName(shape.PolygonType);
                var point = GetReferencePoint(shape);
                var x = geometryDimensionFormatter.CreateDisplayValue(point.X);
                var y = geometryDimensionFormatter.CreateDisplayValue(point.Y);
                // Height is formatted directly, so a zero height prints as a formatted zero. Width
                // goes through FormatOptional, so a zero width prints a hyphen, which is always
                // the case for circles.
                var height = GetHeight(shape);
                var width = FormatOptional(geometryDimensionFormatter, GetWidth(shape));
                table.WriteCells(slabId, label, shapeName, x, y, geometryDimensionFormatter.CreateDisplayValue(height), width);
            }
        }

        private string FormatSlabId(int id)
        {
            return string.Format("S{0}", id);
        }

        private string GetSlabLabel(Shape shape)
        {
            if (string.IsNullOrEmpty(shape.SlabLabel))
            {
                return Strings.StringHyphen;
            }

            return shape.SlabLabel;
        }

        /// <summary>
        /// Any polygon type other than the three listed falls to default and shows a hyphen.
        /// </summary>
        private string GetShapeName(PolygonType polygonType)
        {
            switch (polygonType)
            {
                default:
                    return Strings.StringHyphen;
                case PolygonType.Polygon:
                    return Strings.StringPolygonal;
                case PolygonType.Circle:
                    return Strings.StringCircular;
                case PolygonType.Rectangle:
                    return Strings.StringRectangular;
            }
        }

        private Point GetReferencePoint(Shape shape)
        {
            // A circle without a stored centre is not special-cased further and falls through to
            // the polygon handling below.
            if (shape.PolygonType == PolygonType.Circle)
            {
                if (shape.CircleCenter.HasValue)
                {
                    return shape.CircleCenter.Value;
                }
            }

            // A shape with no polygons gets a default-constructed Point.
            if (!shape.Polygons.Any())
            {
                return new Point();
            }

            // Only the first polygon is used for the reference point, while GetHeight and GetWidth
            // use the points of all polygons.
            var polygon = shape.Polygons.ElementAt(0);
            if (shape.PolygonType == PolygonType.Rectangle)
            {
                // RectStartPoint is only tested for presence; the point returned is the top-left
                // of the first polygon's bounding box, not RectStartPoint itself.
                if (shape.RectStartPoint.HasValue)
                {
                    var boundingBox = new MeldaZa.CoreAssets.Geometry.Data.BoundingBoxData(polygon.Points);
                    return boundingBox.TopLeft;
                }
            }

            // Fallback for polygons and for rectangles without RectStartPoint: NetTopologySuite
            // builds a ring from the first polygon's X/Y points and returns its area centroid.
            var centroid = new NetTopologySuite.Geometries.Polygon(new NetTopologySuite.Geometries.LinearRing(polygon
                .Points
                .Select(point => new NetTopologySuite.Geometries.Coordinate(point.X, point.Y))
                .ToArray())).Centroid;
            return new Point(centroid.X, centroid.Y);
        }

        private double GetHeight(Shape shape)
        {
            // A circle's height is its diameter, for example radius 0.5 gives 1.0. A circle
            // without a radius falls through to 0.0.
            if (shape.PolygonType == PolygonType.Circle)
            {
                if (shape.CircleRadius.HasValue)
                {
                    return shape.CircleRadius.Value * 2.0;
                }
            }

            if (shape.PolygonType == PolygonType.Rectangle)
            {
                // A rectangle without RectHeight is not measured from its points and ends at 0.0.
                if (shape.RectHeight.HasValue)
                {
                    return shape.RectHeight.Value;
                }
            }

            if (shape.PolygonType == PolygonType.Polygon)
            {
                var boundingBox = new MeldaZa.CoreAssets.Geometry.Data.BoundingBoxData(shape.Polygons.SelectMany(polygon => polygon.Points).ToList());
                return boundingBox.Height;
            }

            return 0.0;
        }

        private double GetWidth(Shape shape)
        {
            // Circles always report width 0.0, so their width cell is a hyphen and only the
            // diameter appears, under height.
            if (shape.PolygonType == PolygonType.Circle)
            {
                return 0.0;
            }

            if (shape.PolygonType == PolygonType.Rectangle)
            {
                if (shape.RectWidth.HasValue)
                {
                    return shape.RectWidth.Value;
                }
            }

            if (shape.PolygonType == PolygonType.Polygon)
            {
                var boundingBox = new MeldaZa.CoreAssets.Geometry.Data.BoundingBoxData(shape.Polygons.SelectMany(polygon => polygon.Points).ToList());
                return boundingBox.Width;
            }

            return 0.0;
        }

        private string FormatOptional(MeldaZa.CoreAssets.Units.Formatters.IUnitValueFormatter formatter, double value)
        {
            // The comparison is exact, so only a width of exactly 0.0 becomes a hyphen; any
            // non-zero width, however small, is formatted.
            if (value.Equals(0.0))
            {
                return Strings.StringHyphen;
            }

            return formatter.CreateDisplayValue(value);
        }
    }
}
