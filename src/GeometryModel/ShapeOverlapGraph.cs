/*
 * Records which shapes overlap as an undirected adjacency map. Each added pair is stored in both
 * directions, so a shape reports overlaps whether it was passed first or second. A shape that was
 * never added has no entry and reports none.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.Geometry.Data;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using NetTopologySuite.Geometries;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;

namespace GeometryModel
{
    internal sealed class ShapeOverlapGraph
    {
        #region Public methods

        public void Add(MeldaZa.CoreAssets.Geometry.Data.ShapeData first, MeldaZa.CoreAssets.Geometry.Data.ShapeData second)
        {
            // Storing both directions matters: without the second call, HasOverlaps would be true
            // only for the first shape of each pair.
            AddNeighbor(first, second);
            AddNeighbor(second, first);
        }

        /// <summary>
        /// A shape absent from the map yields false, and no entry is created for it.
        /// </summary>
        public bool HasOverlaps(MeldaZa.CoreAssets.Geometry.Data.ShapeData shape)
        {
            if (_overlaps.TryGetValue(shape, out var neighbors))
                return neighbors.Any();

            return false;
        }
        #endregion

        #region Private methods

        private void AddNeighbor(MeldaZa.CoreAssets.Geometry.Data.ShapeData shape, MeldaZa.CoreAssets.Geometry.Data.ShapeData neighbor)
        {
            // The neighbour set is created on a shape's first pairing. The HashSet ignores a pair
            // added twice, and pairing a shape with itself records it as its own neighbour.
            if (!_overlaps.TryGetValue(shape, out var neighbors))
            {
                neighbors = new System.Collections.Generic.HashSet<MeldaZa.CoreAssets.Geometry.Data.ShapeData>();
                _overlaps[shape] = neighbors;
            }
            neighbors.Add(neighbor);
        }
        #endregion

        #region Data members

        /// <summary>
        /// Both the dictionary keys and the sets use ShapeData's own equality and hash code, so
        /// shapes that compare equal share one entry.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<MeldaZa.CoreAssets.Geometry.Data.ShapeData, System.Collections.Generic.HashSet<MeldaZa.CoreAssets.Geometry.Data.ShapeData>> _overlaps = new System.Collections.Generic.Dictionary<MeldaZa.CoreAssets.Geometry.Data.ShapeData, System.Collections.Generic.HashSet<MeldaZa.CoreAssets.Geometry.Data.ShapeData>>();
        #endregion
    }
}
