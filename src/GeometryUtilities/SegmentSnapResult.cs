/*
 * Carries the result of snapping onto a segment: the segment hit, the snapped point, how the snap
 * was made, and an optional text about that origin. All values come in through the constructors;
 * afterwards only SnapToEdgeOrigin can change, and only from code in the same assembly.
 */
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace GeometryUtilities
{
    public sealed class SegmentSnapResult
    {
        #region >>> Fields

        private SegmentData _Segment;
        private Point _Point;
        private SnapToEdgeOrigin _snapToEdgeOrigin;
        private string _snapToEdgeOriginInfo;

        #endregion << Fields >>

        #region >>> Constructors

        public SegmentSnapResult(SegmentData segment, Point point, SnapToEdgeOrigin snapToEdgeOrigin)
        {
            Segment = segment;
            Point = point;            
            SnapToEdgeOrigin = snapToEdgeOrigin;
        }

        /// <summary>
        /// Runs the three-argument constructor first and then stores the extra text; objects built
        /// with the shorter constructor keep SnapToEdgeOriginInfo as null.
        /// </summary>
        public SegmentSnapResult(SegmentData segment, Point point, SnapToEdgeOrigin snapToEdgeOrigin, string snapToEdgeOriginInfo) : this(segment, point, snapToEdgeOrigin)
        {
            SnapToEdgeOriginInfo = snapToEdgeOriginInfo;
        }

        #endregion << Constructors >>

        #region >>> Properties

        public SegmentData Segment {
            get { return _Segment; }
            private set { _Segment = value; }
        }

        public Point Point {
            get { return _Point; }
            private set { _Point = value; }
        }

        public SnapToEdgeOrigin SnapToEdgeOrigin {
            get { return _snapToEdgeOrigin; }
            internal set { _snapToEdgeOrigin = value; }
        }

        public string SnapToEdgeOriginInfo {
            get { return _snapToEdgeOriginInfo; }
            private set { _snapToEdgeOriginInfo = value; }
        }

        #endregion << Properties >>
    }
}
