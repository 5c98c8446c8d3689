/*
 * Declares the user preferences as properties and reports changes through INotifyPropertyChanged.
 * The get-only members cannot be changed through this interface. These are the cursor text, the
 * move indicator, the node, load and selection colours and node sizes, and RuntimeSettings. The
 * other members are settable, either as plain values or as whole settings objects.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// The user's preferences, kept in the user settings file.
    /// </summary>
    internal interface ISettingsManager : INotifyPropertyChanged
    {
        float CursorTextSize { get; }

        string CursorTextFont { get; }

        double MoveIndicatorSize { get; }

        double MoveIndicatorStroke { get; }

        RuntimeSettings RuntimeSettings { get; }

        string DockLayoutData { get; set; }

        string UserInterfaceCulture { get; set; }

        List<string> RecentProjects { get; set; }

        /// <summary>
        /// UnitSystem has two members, and each one has its own set of user default units below.
        /// </summary>
        UnitSystem StartupDefaultUnitSystem { get; set; }

        DesignCodeId StartupDefaultDesignCode { get; set; }

        bool StartupDefaultLoadDefinitionsFromTemplates { get; set; }

        /// <summary>
        /// There is one ModelAttributes for each UnitSystem member, SIMetric here and USCustomary
        /// next.
        /// </summary>
        ModelAttributes UserDefaultSIMetricUnits { get; set; }

        ModelAttributes UserDefaultUSCustomaryUnits { get; set; }

        /// <summary>
        /// GridLineSettings.Clone is a memberwise copy. Its members are all value-type colours and
        /// enums, so a clone shares nothing with the original.
        /// </summary>
        GridLineSettings GridSettings { get; set; }

        SnappingSettings SnappingSettings { get; set; }

        DrawingGridSettings DrawingGrid { get; set; }

        DynamicInputSettings DynamicInput { get; set; }

        StatusBarSettings StatusBar { get; set; }

        ObjectsSettings ObjectsSettings { get; set; }

        GeneralSettings GeneralSettings { get; set; }

        ImportSettings ImportSettings { get; set; }

        ViewControlsSettings ViewControlsSettings { get; set; }

        double MergingZone { get; set; }

        /// <summary>
        /// These colours are System.Drawing.Color, while GridLineSettings uses
        /// System.Windows.Media.Color, so moving a colour between them needs a conversion.
        /// </summary>
        System.Drawing.Color ToolHelperColor { get; set; }

        bool IsLeftPanelOpened { get; set; }

        System.Drawing.Color NodeColor { get; }

        System.Drawing.Color AssignedPointLoadColor { get; }

        System.Drawing.Color SelectionColor { get; }

        float NodeSize { get; }

        float SelectedNodeSize { get; }

        bool OrthoEnabled { get; set; }

        DrawingGridParams DrawingGridParams { get; set; }

        System.Drawing.Color CursorTextColor { get; }

        System.Drawing.Color CursorTextBackground { get; }

        ReporterSettings ReporterSettings { get; set; }

        CtiExportSettings CtiExportSettings { get; set; }

        int NumberOfPointInCircleRendering { get; set; }

        string LastImportExportPath { get; set; }

        bool EnableViewportHardwareAcceleration { get; set; }

        bool EnableBackgroundViewportHardwareAcceleration { get; set; }

        double LeftPanelWidth { get; set; }

        bool Force32BitSolver { get; set; }
    }
}
