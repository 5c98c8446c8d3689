using MeldaZa.CoreAssets.Infrastructure.Data;

namespace GeometryUtilities
{
    /// <summary>
    /// A point found by snapping, with what it was snapped to.
    /// </summary>
    public sealed class SnapResult
    {
        public SnapResult(SnapPointOrigin snapToPointOrigin, Point3D point, string snapPointOriginInfo = null, bool snappingPerformed = true)
        {
            SnapToPointOrigin = snapToPointOrigin;
            Point = point;
            SnapPointOriginInfo = snapPointOriginInfo;
            SnappingPerformed = snappingPerformed;
        }

        public Point3D Point { get; }

        public SnapPointOrigin SnapToPointOrigin { get; }

        public string SnapPointOriginInfo { get; }

        /// <summary>
        /// Gets a value indicating whether the point was moved onto a snap target.
        /// </summary>
        public bool SnappingPerformed { get; }
    }
}
