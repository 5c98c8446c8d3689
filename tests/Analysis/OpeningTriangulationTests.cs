/*
 * Triangulates a 10 x 10 square with a 2 x 2 square hole. It checks that no triangle's centroid
 * falls inside the hole and that the triangle areas add up to 100 - 4 = 96.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using Xunit;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace Analysis
{
    /// <summary>Runs through the analysis part's MatsGeometryHelper, so it builds once that folder is in.</summary>
    public class OpeningTriangulationTests
    {
        [Fact]
        public void PolygonWithOpeningIsTriangulatedAroundIt()
        {
            var reader = new NetTopologySuite.IO.WKTReader();
            var geometry = reader.Read("POLYGON ((0 0, 10 0, 10 10, 0 10, 0 0), (4 4, 6 4, 6 6, 4 6, 4 4))");
            Assert.True(MatsGeometryHelper.Triangulate(geometry, out var vertices, out var triangles));

            double total = 0;
            foreach (var t in triangles)
            {
                var a = vertices[t.V1];
                var b = vertices[t.V2];
                var c = vertices[t.V3];
                var centre = new Point((a.X + b.X + c.X) / 3, (a.Y + b.Y + c.Y) / 3);
                Assert.False(centre.X > 4 && centre.X < 6 && centre.Y > 4 && centre.Y < 6, "triangle inside the opening");
                // Half the absolute cross product of the edges a to b and a to c gives the
                // triangle's area, whatever its winding.
                total += System.Math.Abs((b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y)) / 2;
            }

            Assert.Equal(96, total, 6);
        }
    }
}
