using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// A grid line of the model: its geometry and label.
    /// </summary>
    public class GridLineDefinitionModel : NotifyPropertyChangedObjectBase
    {
        private string label;

        public GridLineDefinitionModel(GridLineData gridLineData, string label = null)
        {
            GridLineData = gridLineData;
            this.label = label;
        }

        public GridLineData GridLineData { get; }

        public double Angle => GridLineData.Angle;

        /// <summary>
        /// Where the line crosses the X axis (for a vertical line, its X).
        /// </summary>
        public double LogicalX => GridLineData.Location.X;

        /// <summary>
        /// Where the line crosses the Y axis (for a horizontal line, its Y).
        /// </summary>
        public double LogicalY => GridLineData.Location.Y;

        public string Label
        {
            get => label;
            set => SetProperty(ref label, value);
        }

        /// <summary>
        /// True when both grid lines lie on the same segment, in either direction.
        /// </summary>
        public bool IsEqual(GridLineDefinitionModel other) =>
            other != null && SegmentMatcher.AreSegmentsEquivalent(GridLineData.LineSegment, other.GridLineData.LineSegment);
    }
}
