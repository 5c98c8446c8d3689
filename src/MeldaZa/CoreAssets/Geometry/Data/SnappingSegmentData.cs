using GeometryUtilities;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.Geometry.Data
{
    /// <summary>
    /// A segment that can be snapped to, with where it comes from.
    /// </summary>
    public class SnappingSegmentData : SegmentData
    {
        public SnappingSegmentData(SegmentData segment, SnapDataOrigin snapDataOrigin, string snapOriginInfo = null)
            : base(segment)
        {
            SnapDataOrigin = snapDataOrigin;
            SnapOriginInfo = snapOriginInfo;
        }

        public SnappingSegmentData(Point startPoint, Point endPoint, SnapDataOrigin snapDataOrigin, string snapOriginInfo = null)
            : base(startPoint, endPoint)
        {
            SnapDataOrigin = snapDataOrigin;
            SnapOriginInfo = snapOriginInfo;
        }

        public SnapDataOrigin SnapDataOrigin { get; }

        /// <summary>
        /// Gets a label of the source (a grid line's label, for example).
        /// </summary>
        public string SnapOriginInfo { get; }

        public object SourceObject { get; set; }

        public ShapeData SourceShape { get; set; }

        public PolygonData SourcePolygon { get; set; }

        public SegmentData SourceSegment { get; set; }
    }
}
