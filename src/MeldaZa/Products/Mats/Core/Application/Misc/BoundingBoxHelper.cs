/*
 * Computes flat X/Y bounding boxes for model objects. Nodes, piles and columns each contribute
 * their location, and slabs contribute their vertices, all gathered into one point list before the
 * box is built. BoundingBoxUnion merges two existing boxes by taking the extreme value on each
 * axis.
 */
namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System.Collections.Generic;
    using System.Linq;

    using MeldaZa.CoreAssets.Geometry.Data;
    using MeldaZa.Products.Mats.Model.Entities.Others;

    using MeldaZa.CoreAssets.Infrastructure.Data;

    internal static class BoundingBoxHelper
    {
        /// <summary>
        /// For example, if A spans X 0..5 and B spans X 3..8, the union spans X 0..8, and Y works
        /// the same way. The constructor takes its arguments in the order minX, maxX, minY, maxY.
        /// </summary>
        public static BoundingBoxData BoundingBoxUnion(BoundingBoxData bbA, BoundingBoxData bbB)
        {
            var minX = bbA.MinX < bbB.MinX ? bbA.MinX : bbB.MinX;
            var maxX = bbA.MaxX > bbB.MaxX ? bbA.MaxX : bbB.MaxX;
            var maxY = bbA.MaxY > bbB.MaxY ? bbA.MaxY : bbB.MaxY;
            var minY = bbA.MinY < bbB.MinY ? bbA.MinY : bbB.MinY;

            return new BoundingBoxData(minX, maxX, minY, maxY);
        }

        public static BoundingBoxData CalculateBoundingBoxForObjects(IEnumerable<NodeModel> nodes, IEnumerable<NodeModel> piles, IEnumerable<NodeModel> columns, IEnumerable<ShapeModel> slabs)
        {
            var verticesList = GetObjectsVertices(nodes, piles, columns, slabs);
            // With no objects at all, a default box is returned instead of building one from an
            // empty point list.
            if (verticesList.Count <= 0)
            {
                return new BoundingBoxData();
            }

            return new BoundingBoxData(verticesList);
        }

        private static List<Point> GetObjectsVertices(IEnumerable<NodeModel> nodes, IEnumerable<NodeModel> piles, IEnumerable<NodeModel> columns, IEnumerable<ShapeModel> slabs)
        {
            var nVertices = ConvertNodesToVertices(nodes);
            var pVertices = ConvertNodesToVertices(piles);
            var cVertices = ConvertNodesToVertices(columns);
            var sVertices = slabs.SelectMany(slab => slab.GetVertices());

            // ToList runs the lazy Select and SelectMany chains once, so Count and the box
            // constructor read the same materialised points. Location Z is dropped.
            var totalVertices = nVertices.Concat(pVertices).Concat(cVertices).Concat(sVertices).ToList();

            return totalVertices;
        }

        private static IEnumerable<Point> ConvertNodesToVertices(IEnumerable<NodeModel> nodes)
        {
            return nodes.Select(node => new Point(node.Location.X, node.Location.Y));
        }
    }

}
