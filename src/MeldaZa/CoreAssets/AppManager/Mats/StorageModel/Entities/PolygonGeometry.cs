using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    /// <summary>
    /// Stores polygon geometry.
    /// </summary>
    public sealed class PolygonGeometry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolygonGeometry"/> class.
        /// </summary>
        public PolygonGeometry()
        {
            // Points always starts as an empty list, so callers can add to it without a null
            // check; the getter-only property keeps the same list for the object's lifetime.
            this.Points = new List<Point>();
            this.IsOpening = false;
            this.PolygonType = PolygonType.Polygon;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PolygonGeometry"/> class.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="isOpening">
        /// <c>true</c> if this instance represents an opening in a slab; otherwise, <c>false</c> if this
        /// instance represents a slab.
        /// </param>
        public PolygonGeometry(IEnumerable<Point> points, bool isOpening)
            : this()
        {
            // AddRange throws on a null sequence, so this constructor rejects null points; an
            // empty sequence yields a polygon with no vertices.
            this.Points.AddRange(points);
            this.IsOpening = isOpening;
            // Repeats the polygon type already set by the parameterless constructor, so this
            // overload always produces a plain polygon.
            this.PolygonType = PolygonType.Polygon;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PolygonGeometry"/> class.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="isOpening">
        /// <c>true</c> if this instance represents an opening in a slab; otherwise, <c>false</c> if this
        /// instance represents a slab.
        /// </param>
        /// <param name="polygonType">The polygon type.</param>
        public PolygonGeometry(IEnumerable<Point> points, bool isOpening, PolygonType polygonType)
          : this()
        {
            this.Points.AddRange(points);
            this.IsOpening = isOpening;
            this.PolygonType = polygonType;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="PolygonGeometry"/> by using deep copy.
        /// </summary>
        /// <param name="other">The <see cref="PolygonGeometry"/> to copy</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="other"/></exception>
        public PolygonGeometry(PolygonGeometry other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // Copy the data
            this.Points = other.Points.ToList();
            this.IsOpening = other.IsOpening;
            this.PolygonType = other.PolygonType;
        }

        //
        // IPolygonGeometryDefinition implementation
        //
        /// <summary>
        /// Gets the points.
        /// </summary>
        /// <value>
        /// The points.
        /// </value>
        public List<Point> Points { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is representing an opening.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is opening; otherwise, <c>false</c>.
        /// </value>
        public bool IsOpening { get; internal set; }

        /// <summary>
        /// The setter is internal, so code outside this assembly can only choose the type through a
        /// constructor.
        /// </summary>
        public PolygonType PolygonType { get; internal set; }

        /// <summary>
        /// This is a separate overload, not an override of object.Equals, so collections and
        /// hashing still use reference equality.
        /// </summary>
        public bool Equals(PolygonGeometry other)
        {
            // An opening is never equal to anything, itself included, and point order matters: the
            // same vertices listed from a different start point compare unequal.
            if (other != null && other.Points.Count == this.Points.Count && !this.IsOpening && !other.IsOpening)
            {
                for (int i = 0; i < this.Points.Count; ++i)
                {
                    Point pointA = this.Points[i];
                    Point pointB = other.Points[i];
                    if (!pointA.Equals(pointB))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
