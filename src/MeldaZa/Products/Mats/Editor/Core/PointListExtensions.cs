using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// Comparison of the outlines the renderers keep for their blocks.
    /// </summary>
    internal static class PointListExtensions
    {
        /// <summary>
        /// Whether both outlines hold the same points in the same order; false when either is missing.
        /// </summary>
        public static bool AreEqual(this IList<Point3D> first, IList<Point3D> second) =>
            first != null && second != null && first.SequenceEqual(second);
    }
}
