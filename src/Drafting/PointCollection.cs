using System.Collections.Generic;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace Drafting
{
    /// <summary>
    /// Stores a collection of points.
    /// </summary>
    public sealed class PointCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointCollection"/> class.
        /// </summary>
        public PointCollection()
        {
            // Points is created up front and the property has no setter, so the list is never null
            // and never replaced.
            this.Points = new List<Point>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointCollection"/> class.
        /// </summary>
        /// <param name="points">The points.</param>
        public PointCollection(IEnumerable<Point> points)
          : this()
        {
            // AddRange throws on a null sequence; the points are stored in the order given.
            this.Points.AddRange(points);
        }
        
        /// <summary>
        /// Gets the points.
        /// </summary>
        /// <value>
        /// The points.
        /// </value>
        public List<Point> Points { get; }
    }
}
