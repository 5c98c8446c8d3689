/*
 * Holds the coordinates and integer indices of a triangulation; both lists start empty.
 */
using System.Collections.Generic;
using NetTopologySuite.Geometries;

namespace MeldaZa.Products.Mats.Rendering
{
    public sealed class NetTopologyTriangulation
    {
        public List<Coordinate> Coordinates { get; } = new List<Coordinate>();

        public List<int> Indices { get; } = new List<int>();
    }
}
