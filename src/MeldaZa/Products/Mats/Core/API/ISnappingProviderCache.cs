/*
 * Holds the points the editor snaps to, grouped by source. The sources are the structural grid,
 * nodes, shapes, columns, piles, centroids, midpoints, temporary points, and intersections among
 * shapes and the two grids. Most groups are Point3D lists.
 */
using System.Collections.Generic;
using devDept.Geometry;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// The points the editor snaps to, rebuilt from the model when it changes.
    /// </summary>
    internal interface ISnappingProviderCache
    {
        List<Point3D> StructuralGrid { get; }

        List<Point3D> Nodes { get; }

        List<Point3D> Shapes { get; }

        /// <summary>
        /// NodePoints holds NodePoint items rather than plain points, and it is the only list that
        /// can be reassigned.
        /// </summary>
        List<NodePoint> NodePoints { get; set; }

        List<Point3D> Centroids { get; }

        List<Point3D> Midpoints { get; }

        List<Point3D> Columns { get; }

        List<Point3D> Piles { get; }

        List<Point3D> TemporaryPoints { get; }

        List<Point3D> ShapeToShapeIntersections { get; }

        List<Point3D> ShapeToStructuralGridIntersections { get; }

        List<Point3D> ShapeToDrawingGridIntersections { get; }

        List<Point3D> StructuralGridToDrawingGridIntersections { get; }

        /// <summary>
        /// One overload takes the project context and the other takes a model directly, so the
        /// cache can also be rebuilt from a model that is not current.
        /// </summary>
        void UpdateSnappingCache(IProjectContext projectContext);

        void UpdateSnappingCache(MatsModel model);

        void InvalidateTemporaryPoints();
    }
}
