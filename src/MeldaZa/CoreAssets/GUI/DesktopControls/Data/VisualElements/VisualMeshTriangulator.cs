/*
 * Turns drawing polygons into a flat triangle list. OpeningCutter builds one Triangle.NET polygon
 * with openings as holes, GenericMesher triangulates it, and each mesh triangle becomes a
 * SystemTriangleData built from its three vertices and the offset.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data.VisualElements.OpeningCut;
using TriangleNet.Meshing;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Data.VisualElements
{
    /// <summary>
    /// Splits polygons, with their openings cut out, into triangles at a given height.
    /// </summary>
    public static class VisualMeshTriangulator
    {
        public static IReadOnlyList<SystemTriangleData> Triangulate(IReadOnlyList<PolygonDrawingData> polygonsDrawingData, double offset)
        {
            var polygon = OpeningCutter.CreatePolygon(polygonsDrawingData);
            // If every input polygon has fewer than three points, nothing was added. An empty list
            // is then returned without running the mesher.
            if (!polygon.Points.Any())
            {
                return new List<SystemTriangleData>();
            }

            var mesh = new GenericMesher().Triangulate(polygon, new ConstraintOptions());
            return mesh.Triangles
                .Select(triangle => new SystemTriangleData(triangle.GetVertex(0), triangle.GetVertex(1), triangle.GetVertex(2), offset))
                .ToList();
        }
    }
}
