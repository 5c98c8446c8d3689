/*
 * Carries what a tool supplies when it sets up the precise input: the project context, the
 * workspace box, the validator and the current coordinate. Unlike PreciseInputParameters it starts
 * out permissive: both axes, all three coordinate systems, the insert button and every switch are
 * enabled, so a tool sets only what it restricts.
 */
using System.Windows;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Infrastructure.Data;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
    /// <summary>
    /// What a tool tells the precise input when it opens it.
    /// </summary>
    public sealed class PrepareInitializeInputParametersData
    {
        public FrameworkElement OwnerControl { get; set; }

        public IProjectContext ProjectContext { get; set; }

        public BoundingBoxData WorkspaceSize { get; set; }

        public ICoordinateValidator CoordinateValidator { get; set; }

        /// <summary>
        /// This is a 3D point, while the panel's Coordinate is a 2D Point.
        /// </summary>
        public Point3D? VisualCoordinate { get; set; }

        public Point? RelativeCoordinate { get; set; }

        public bool IsInitialCoordinate { get; set; }

        public bool EnableXCoordinate { get; set; } = true;

        public bool EnableYCoordinate { get; set; } = true;

        public bool ResetCurrentValues { get; set; }

        public string Message { get; set; }

        public bool IsGlobalSystemEnabled { get; set; } = true;

        public bool IsLocalSystemEnabled { get; set; } = true;

        public bool IsPolarSystemEnabled { get; set; } = true;

        public bool CloseAfterInsert { get; set; }

        public bool IsInsertButtonEnabled { get; set; } = true;

        /// <summary>
        /// It is named Angle here and ConstantAngle in the panel's parameters.
        /// </summary>
        public double? Angle { get; set; }

        public MoveMode MoveMode { get; set; }

        /// <summary>
        /// All combines the five switches: 1|2|4|8|16 = 31.
        /// </summary>
        public EnabledPreciseInputSwitches EnabledPreciseInputSwitches { get; set; } = EnabledPreciseInputSwitches.All;
    }
}
