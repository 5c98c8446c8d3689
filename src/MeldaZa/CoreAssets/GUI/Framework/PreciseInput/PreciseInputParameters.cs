/*
 * Carries what IPreciseInputProvider.Show and Update hand to the precise input panel: the owner
 * control, the X and Y limits, the current and relative coordinates, the enabled coordinate
 * systems and switches, the move mode and the unit formatting. No member has an initializer, so
 * every bool starts false, MoveMode starts at FreeDefault and EnabledPreciseInputSwitches starts
 * at None.
 */
using System.Windows;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using MeldaZa.CoreAssets.Units.Formatters;

namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
    /// <summary>
    /// What the precise input shows: the workspace limits, the coordinate, the enabled systems and units.
    /// </summary>
    public sealed class PreciseInputParameters
    {
        public FrameworkElement OwnerControl { get; set; }

        /// <summary>
        /// Here the limits are four separate numbers, not the BoundingBoxData that the tool-side
        /// data carries.
        /// </summary>
        public double MinX { get; set; }

        public double MinY { get; set; }

        public double MaxX { get; set; }

        public double MaxY { get; set; }

        public ICoordinateValidator ValidationProvider { get; set; }

        /// <summary>
        /// Point is the Infrastructure.Data alias, not System.Windows.Point.
        /// </summary>
        public Point? Coordinate { get; set; }

        public Point? RelativeCoordinate { get; set; }

        public bool IsInitialCoordinate { get; set; }

        public bool EnableXCoordinate { get; set; }

        public bool EnableYCoordinate { get; set; }

        public bool ResetCurrentValues { get; set; }

        public string Message { get; set; }

        public bool IsGlobalEnabled { get; set; }

        public bool IsLocalEnabled { get; set; }

        public bool IsPolarEnabled { get; set; }

        public bool CloseAfterInsert { get; set; }

        public bool IsInsertButtonEnabled { get; set; }

        public double? ConstantAngle { get; set; }

        public MoveMode MoveMode { get; set; }

        public IUnitValueFormatter LengthUnitValueFormatter { get; set; }

        public string LengthUnitSymbol { get; set; }

        public string AngleUnitSymbol { get; set; }

        public EnabledPreciseInputSwitches EnabledPreciseInputSwitches { get; set; }
    }
}
