using System;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    /// <summary>
    /// Each mode is one bit, so modes combine with |: SnapMode1 | SnapMode3 is 5. Zero has no name
    /// and means no mode.
    /// </summary>
    [Flags]
    public enum SnappingModes
    {
        SnapMode1 = 1,
        SnapMode2 = 2,
        SnapMode3 = 4,
        SnapMode4 = 8,
        SnapMode5 = 16,
        SnapMode6 = 32,
        SnapMode7 = 64,
        SnapMode8 = 128,
        SnapMode9 = 256,

        /// <summary>Snaps to the vertices of the shapes; the name the editing tools use.</summary>
        ShapeVertex = SnapMode1,

        /// <summary>Snaps a plan point onto the nearest wall segment; the name the node tools use.</summary>
        SnapPoint2DToWallSegment = SnapMode2
    }
}
