/*
 * Represents a segment between two integer points, with the tests ClipperHelper needs: whether a
 * point or a whole segment lies on it, which endpoint two segments share, and the far end from a
 * given endpoint. Collinearity is decided by ClipperHelper.SignedArea2.
 */
using ClipperLib;
using System;
using System.Linq;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    internal struct ClipperLine
    {
        #region >>> Fields

        private IntPoint _pointA;
        private IntPoint _pointB;

        #endregion << Fields >>

        #region >>> Properties

        /// <summary>
        /// Gets or sets the <see cref="IntPoint"/> A
        /// </summary>
        /// <value>
        /// The <see cref="IntPoint"/> A
        /// </value>
        public IntPoint PointA {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _pointA; }
            set { _pointA = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="IntPoint"/> B
        /// </summary>
        /// <value>
        /// The <see cref="IntPoint"/> B
        /// </value>
        public IntPoint PointB {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _pointB; }
            set { _pointB = value; }
        }

        #endregion << Properties >>

        #region >>> Methods

        /// <summary>
        /// A segment is convex, so both endpoints of line lying on this one means all of line does;
        /// withoutRange is passed on, so with it set, an endpoint touching this segment's ends
        /// fails.
        /// </summary>
        public bool Contains(ClipperLine line, bool withoutRange = false)
        {
            return Contains(line.PointA, withoutRange) && Contains(line.PointB, withoutRange);
        }

        /// <summary>
        /// With withoutRange set, this segment's own endpoints count as outside.
        /// </summary>
        public bool Contains(IntPoint point, bool withoutRange = false)
        {
            if (withoutRange)
            {
                if (point == PointA || point == PointB) return false;
            }

            if (ClipperHelper.SignedArea2(PointA, PointB, point) != 0) return false;

            // Once the point is collinear, lying inside the endpoints' bounding box means lying on
            // the segment. Example: with A (0,0) and B (4,4), (2,2) gives true, while (6,6) is
            // collinear but outside the box and gives false.
            if (Math.Min(PointA.X, PointB.X) <= point.X && point.X <= Math.Max(PointA.X, PointB.X) &&
                Math.Min(PointA.Y, PointB.Y) <= point.Y && point.Y <= Math.Max(PointA.Y, PointB.Y))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks line's PointA before its PointB, so when the segments share both ends, the match
        /// with line.PointA is returned.
        /// </summary>
        public IntPoint? SharedEndpoint(ClipperLine line)
        {
            if (PointA == line.PointA) return PointA;
            if (PointB == line.PointA) return PointB;

            if (PointA == line.PointB) return PointA;
            if (PointB == line.PointB) return PointB;

            return null;
        }

        /// <summary>
        /// Returns null for a null argument or one that is not an endpoint; for a zero-length
        /// segment, where both ends equal point, PointB is returned.
        /// </summary>
        public IntPoint? OtherEndpoint(IntPoint? point)
        {
            if(!point.HasValue) return null;

            if (PointA == point.Value) return PointB;
            if (PointB == point.Value) return PointA;

            return null;
        }

        #endregion << Methods >>
    }
}
