using System.Collections.Generic;
using System.Linq;
using TriangleNet.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Data.VisualElements.OpeningCut
{
    /// <summary>
    /// Builds the triangulation input of polygons: outlines as rings, openings as holes. Polygons
    /// with fewer than three points are left out.
    /// </summary>
    public static class OpeningCutter
    {
        public static Polygon CreatePolygon(IEnumerable<PolygonDrawingData> polygonsDrawingData)
        {
            var polygon = new Polygon();
            foreach (var drawingData in polygonsDrawingData.Where(item => item.Points.Count >= 3))
            {
                polygon.Add(new Contour(drawingData.Points.Select(point => new Vertex(point.X, point.Y))), drawingData.IsOpening);
            }

            return polygon;
        }
    }
}
