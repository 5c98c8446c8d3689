/*
 * Holds a snapping point, its origin kind and a comma-separated text of origin descriptions. The
 * constructors chain down to the two-argument one. AddOrigin appends each distinct non-blank
 * description once.
 */
using System.Collections.Generic;
using GeometryUtilities;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    public sealed class SnappingPointData
    {
        public Point Point { get; private set; }

        public SnapDataOrigin SnapDataOrigin { get; private set; }
        public string OriginInfo { get; private set; }

        /// <summary>
        /// This set tracks only descriptions added through AddOrigin. Text given to the constructor
        /// is not recorded here, so adding that same text later appends it again.
        /// </summary>
        private readonly HashSet<string> _originInfoData = new HashSet<string>();
        public void AddOrigin(string originInfo)
        {
            if (string.IsNullOrWhiteSpace(originInfo)) return;
            if (_originInfoData.Add(originInfo))
            {
                // The first description replaces a blank OriginInfo, and later ones are appended.
                // For example, "a" then "b" gives "a, b".
                if (string.IsNullOrWhiteSpace(OriginInfo))
                    OriginInfo = originInfo;
                else
                    OriginInfo = OriginInfo + ", " + originInfo;
            }
        }

        public SnappingPointData(Point point, SnapDataOrigin snapDataOrigin, string originInfo) : this(point, snapDataOrigin)
        {
            OriginInfo = originInfo;
        }

        public SnappingPointData(Point point, SnapDataOrigin snapDataOrigin)
        {
            Point = point;
            SnapDataOrigin = snapDataOrigin;
        }
        /// <summary>
        /// Without an origin the kind defaults to Undefined, and OriginInfo stays null.
        /// </summary>
        public SnappingPointData(Point point) : this(point, SnapDataOrigin.Undefined)
        {
        }

    }
}
