/*
 * Exercises polygon union and subtraction, splitting by a line, triangulation of a point set,
 * removal of degenerate polygons and ring cleanup on integer points. Areas come from each
 * polygon's SqlGeometry, with openings counted negative, so a shape's area is its outer polygons
 * less its holes.
 */
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using Xunit;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace GeometryTests
{
    public class ShapeOperationsTests
    {
        /// <summary>
        /// Corners run (x1,y1), (x2,y1), (x2,y2), (x1,y2), counter-clockwise when x1 &lt; x2 and y1
        /// &lt; y2.
        /// </summary>
        private static PolygonData Rectangle(double x1, double y1, double x2, double y2) =>
            GeometryHelper.CreatePolygon(new Point(x1, y1), new Point(x2, y1), new Point(x2, y2), new Point(x1, y2));

        /// <summary>
        /// Openings subtract: a 10×10 square with a 2×2 hole gives 100 − 4 = 96.
        /// </summary>
        private static double Area(ShapeData shape) =>
            shape.Polygons.Sum(p => (p.IsOpening ? -1 : 1) * p.SqlGeometry.STArea().Value);

        [Fact]
        public void OverlappingRectanglesUniteAndSubtract()
        {
            var united = new ShapeData(Rectangle(0, 0, 10, 10));
            Assert.True(BooleanOperationsHelper.Union(united, new ShapeData(Rectangle(5, 5, 15, 15))));
            Assert.Equal(1, united.PolygonsCount);
            // 100 + 100 − 25 of overlap = 175, merged into a single polygon.
            Assert.Equal(175, Area(united), 6);

            var cut = new ShapeData(Rectangle(0, 0, 10, 10));
            Assert.True(BooleanOperationsHelper.Subtract(cut, Rectangle(5, 5, 15, 15)));
            // 100 − 25 = 75; the point (7,7) lies in the removed corner, (2,2) in what remains.
            Assert.Equal(75, Area(cut), 6);
            Assert.False(GeometryHelper.HitTest(cut, new Point(7, 7)));
            Assert.True(GeometryHelper.HitTest(cut, new Point(2, 2)));
        }

        [Fact]
        public void SubtractingAnInnerRectangleLeavesAnOpening()
        {
            var shape = new ShapeData(Rectangle(0, 0, 10, 10));
            Assert.True(BooleanOperationsHelper.Subtract(shape, Rectangle(4, 4, 6, 6)));
            // A rectangle cut wholly inside leaves the outer polygon plus an opening whose
            // ParentPolygon is that outer polygon.
            Assert.Equal(2, shape.PolygonsCount);
            Assert.True(shape.Polygons[1].IsOpening);
            Assert.Same(shape.Polygons[0], shape.Polygons[1].ParentPolygon);
            Assert.Equal(96, Area(shape), 6);
            Assert.False(GeometryHelper.HitTest(shape, new Point(5, 5)));
        }

        [Fact]
        public void LineSplitsRectangleInTwo()
        {
            // The line at x = 3 extends past both edges and cuts the 10×4 rectangle into 3×4 = 12
            // and 7×4 = 28.
            var parts = Splitter.SplitPolygon(Rectangle(0, 0, 10, 4), new Point(3, -1), new Point(3, 5));
            Assert.NotNull(parts);
            Assert.Equal(new[] { 12.0, 28.0 }, parts.Select(p => System.Math.Round(p.SqlGeometry.STArea().Value, 6)).OrderBy(a => a));
        }

        [Fact]
        public void LineMissingThePolygonDoesNotSplitIt()
        {
            // A line outside the polygon gives null rather than an empty list.
            Assert.Null(Splitter.SplitPolygon(Rectangle(0, 0, 10, 4), new Point(20, -1), new Point(20, 5)));
        }

        [Fact]
        public void PointSetIsTriangulatedOverItsHull()
        {
            var points = new[] { new Point(0, 0), new Point(4, 0), new Point(4, 3), new Point(0, 3), new Point(1, 1) };
            var triangles = GridFillingEngine.TriangulateToPolygons(points);
            // Four hull corners plus one interior point give at least four triangles; their areas
            // must add up to the hull's 4 × 3 = 12.
            Assert.True(triangles.Count >= 4);
            Assert.All(triangles, t => Assert.True(t.SqlGeometry.STArea().Value <= 4 + 1e-9));
            Assert.Equal(12, triangles.Sum(t => t.SqlGeometry.STArea().Value), 6);
        }

        [Fact]
        public void ZeroAreaPolygonIsDegenerateAndDropped()
        {
            var flat = GeometryHelper.CreatePolygon(new Point(0, 0), new Point(1, 0), new Point(2, 0));
            // Three collinear points enclose zero area.
            Assert.True(BooleanOperationsHelper.IsDegenerate(flat));
            var polygons = new System.Collections.Generic.List<PolygonData> { Rectangle(0, 0, 1, 1), flat };
            // Returns true here, where the flat polygon was removed from the list.
            Assert.True(BooleanOperationsHelper.RemoveDegeneratePolygons(polygons));
            Assert.Single(polygons);
            // Points that enclose no area produce no triangles.
            Assert.Empty(GridFillingEngine.TriangulateToPolygons(new[] { new Point(0, 0), new Point(1, 1), new Point(1, 1) }));
        }

        [Fact]
        public void UnionKeepsTheCornerCoordinates()
        {
            var united = new ShapeData(Rectangle(0, 0, 0.57, 1.13));
            Assert.True(BooleanOperationsHelper.Union(united, new ShapeData(Rectangle(0.57, 0, 2.01, 1.13))));
            // The shared corner must survive the union exactly, not shifted by rounding; Contains
            // compares points by equality.
            Assert.Contains(new Point(2.01, 1.13), united.Polygons[0].Points2D);
        }

        [Fact]
        public void SpikeAtTheEndOfARingIsRemoved()
        {
            // A closed triangle followed by a return to the origin and a spike out to (-50,-50).
            var ring = new System.Collections.Generic.List<ClipperLib.IntPoint>
            {
                new ClipperLib.IntPoint(0L, 0L), new ClipperLib.IntPoint(100L, 0L), new ClipperLib.IntPoint(100L, 100L),
                new ClipperLib.IntPoint(0L, 0L), new ClipperLib.IntPoint(-50L, -50L)
            };
            BooleanOperationsHelper.Cleanup(ring);
            // Cleanup edits the list in place; the expected X values 100, 100, 0 mean three
            // vertices remain, the triangle without the spike.
            Assert.Equal(new[] { 100L, 100L, 0L }, ring.Select(p => p.X));
        }
    }
}
