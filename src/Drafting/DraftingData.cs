/*
 * Holds the drafting option groups (grid, dynamic input and status bar) as mutable property bags.
 * Each group has a copy constructor that copies every one of its properties. A copy can then be
 * edited without touching its source. Any property added later must also go into its copy
 * constructor, or copies will keep the default value.
 */
namespace Drafting
{
    /// <summary>
    /// Drawing grid options; the copy constructor copies every property.
    /// </summary>
    public sealed class DrawingGridData
    {
        public DrawingGridData()
        {
        }

        /// <summary>
        /// A null argument throws NullReferenceException, because the constructor reads the other
        /// object's properties.
        /// </summary>
        public DrawingGridData(DrawingGridData other)
        {
            SpacingX = other.SpacingX;
            SpacingY = other.SpacingY;
            EqualXAndYSpacing = other.EqualXAndYSpacing;
            GridEnabled = other.GridEnabled;
        }

        public double SpacingX { get; set; }

        public double SpacingY { get; set; }

        public bool EqualXAndYSpacing { get; set; }

        public bool GridEnabled { get; set; }
    }

    /// <summary>
    /// Dynamic input options.
    /// </summary>
    public sealed class DynamicInputData
    {
        public DynamicInputData()
        {
        }

        public DynamicInputData(DynamicInputData other)
        {
            Enabled = other.Enabled;
            ShowInputBoxes = other.ShowInputBoxes;
            ShowPrompt = other.ShowPrompt;
            Precision = other.Precision;
        }

        public bool Enabled { get; set; }

        public bool ShowInputBoxes { get; set; }

        public bool ShowPrompt { get; set; }

        public int Precision { get; set; }
    }

    /// <summary>
    /// Status bar coordinate display options.
    /// </summary>
    public sealed class StatusBarData
    {
        public StatusBarData()
        {
        }

        /// <summary>
        /// The precisions are copied as they are; no range is checked here.
        /// </summary>
        public StatusBarData(StatusBarData other)
        {
            ShowCoordinates = other.ShowCoordinates;
            FloatingPointPrecision = other.FloatingPointPrecision;
            FootInchPrecision = other.FootInchPrecision;
        }

        public bool ShowCoordinates { get; set; }

        public int FloatingPointPrecision { get; set; }

        public int FootInchPrecision { get; set; }
    }
}
