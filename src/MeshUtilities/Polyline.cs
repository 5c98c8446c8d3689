/*
 * An ordered list of Point3D that can be built empty or from an existing sequence. A null sequence
 * throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace MeshUtilities
{
    /// <summary>
    /// Defines the <see cref="Polyline" />
    /// </summary>
    public sealed class Polyline
    {
        private readonly List<Point3D> _points = new List<Point3D>();

        public Polyline(IEnumerable<Point3D> points)
        {
            if (points == null)
            {
                throw new ArgumentNullException(nameof(points));
            }

            Points.AddRange(points);
        }

        public Polyline()
        {
        }

        /// <summary>
        /// Returns the live list itself, not a copy, so callers append to it directly through
        /// Points.AddRange.
        /// </summary>
        public List<Point3D> Points => _points;
    }
}
