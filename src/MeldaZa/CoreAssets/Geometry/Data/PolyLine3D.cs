using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.Geometry.Data
{
    /// <summary>
    /// Represents a sequence of 3D <see cref="Point3D"/> joined by line segments
    /// </summary>
    /// <example>
    /// A <see cref="PolyLine3D"/> with points (1, 2, 3), (4, 5, 6) and (10, 11, 12) would look like that:
    /// ___*          (10, 11, 12)
    ///    |
    ///    |
    ///    + (4, 5, 6)
    ///   /
    ///  /
    /// *(1, 2, 3)
    ///  
    /// </example>
    public sealed class PolyLine3D
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolyLine3D"/> class.
        /// </summary>
        /// <param name="points">The points.</param>
        public PolyLine3D(IEnumerable<Point3D> points)
        {
            // ToList copies the sequence once. Later changes to the source do not reach Points,
            // and a lazy query runs only here.
            Points = points.ToList();
        }

        #region Factory methods

        /// <summary>
        /// Initializes a new instance of the <see cref="PolyLine3D"/> class.
        /// </summary>
        /// <param name="points">The points.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public PolyLine3D(List<Point3D> points)
        {
            // The list is kept by reference, not copied, so the caller can still change Points
            // through it. A List argument binds to this overload rather than the IEnumerable one.
            Points = points;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the 3D points.
        /// </summary>
        /// <value>
        /// The the 3D points.
        /// </value>
        public IReadOnlyList<Point3D> Points { get; private set; }

        #endregion
    }
}
