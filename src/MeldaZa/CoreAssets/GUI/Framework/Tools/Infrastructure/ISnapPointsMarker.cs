using System.Windows.Media;
using GeometryUtilities;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure
{
    /// <summary>
    /// Shows the point the cursor snaps to.
    /// </summary>
    public interface ISnapPointsMarker
    {
        Color DefaultSnapPointsColor { get; set; }

        double DefaultSnapPointsSize { get; set; }

        Color KeyPointSnapPointColor { get; set; }

        double KeyPointSnapPointSize { get; set; }

        /// <summary>
        /// Marks the snapped point; null removes the mark.
        /// </summary>
        void Mark(SnapResult snapResult);
    }
}
