/*
 * Exposes the application's user settings as typed properties. Most of them read and write through
 * the base class's user-setting helpers and supply a default on read. Composite settings objects
 * are read once and replaced by their Default when nothing is stored. They are then held in
 * private cache fields, so later reads return the same instance until a setter replaces it. Four
 * drafting-related groups are instead built from ModelFactory drafting settings for the startup
 * unit system and kept only in memory. Several colors and sizes are fixed constants, and
 * OrthoEnabled and DrawingGridParams are plain in-memory properties.
 */
namespace MeldaZa.Products.Mats.Core.Application
{
    using System;
    using System.Collections.Generic;
    using CoreAssets.AppManager.Mats.Core;
    using CoreAssets.GUI.Framework;
    using CoreAssets.Logger;
    using CoreAssets.Storage.Settings;
    using CoreAssets.Units;
    using global::App.ModelMapping;
    using Misc;
    using Model.Entities.Others;
    using MeldaZa.Products.Mats.Core.API;

    internal sealed class SettingsManager : SettingsManagerBase, ISettingsManager
    {
        /// <summary>
        /// Get-only values with initializers and no storage behind them, so they stay fixed for the
        /// life of the instance.
        /// </summary>
        public float CursorTextSize { get; } = 11f;
        public string CursorTextFont { get; } = "Courier New";

        public double MoveIndicatorSize { get; } = 6d;
        public double MoveIndicatorStroke { get; } = 2d;


        /// <summary>
        /// One RuntimeSettings instance per manager, created with it and never written to user
        /// storage.
        /// </summary>
        public RuntimeSettings RuntimeSettings { get; } = new RuntimeSettings();

        /// <summary>
        /// Each cache starts as null and is filled on first read. Once it is non-null, the getter
        /// never consults storage again for the life of this instance.
        /// </summary>
        private GridLineSettings cachedGridLineSettings;
        private SnappingSettings cachedSnappingSettings;
        private DrawingGridSettings cachedDrawingGridSettings;
        private StatusBarSettings cachedStatuBarSettings;
        private DynamicInputSettings cacheDynamicInputSettings;
        private ObjectsSettings cachedObjectsSettings;
        private GeneralSettings cachedGeneralSettings;
        private ImportSettings cachedImportSettings;
        private ViewControlsSettings cachedViewControlSettings;
        private ReporterSettings cachedReporterSettings;
        private CtiExportSettings cachedCtiExportSettings;

        public SettingsManager(ILogger logger, ISettingsProvider applicationSettingsProvider, ISettingsProvider userSettingsProvider) : base(logger, applicationSettingsProvider, userSettingsProvider) {}

        public string DockLayoutData
        {
            // The given default is passed to the read so that a value exists when the user has
            // stored none.
            get => ReadUserString(DefaultSettings.DockLayoutData);
            set => WriteUserString(value);
        }

        public string UserInterfaceCulture
        {
            get => ReadUserString(DefaultSettings.UserInterfaceCulture);
            set => WriteUserString(value);
        }

        public List<string> RecentProjects
        {
            // A new empty list is supplied as the default for the case where no recent projects
            // have been stored.
            get => ReadUserList(new List<string>());
            set => WriteUserList(value);
        }

        public UnitSystem StartupDefaultUnitSystem
        {
            get => ReadUserEnum(DefaultSettings.StartupDefaultUnitSystem);
            set => WriteUserEnum(value);
        }

        public DesignCodeId StartupDefaultDesignCode
        {
            get => ReadUserEnum(DefaultSettings.StartupDefaultDesignCode);
            set => WriteUserEnum(value);
        }

        public bool StartupDefaultLoadDefinitionsFromTemplates
        {
            get => ReadUserBool(DefaultSettings.StartupDefaultLoadDefinitionsFromTemplates);
            set => WriteUserBool(value);
        }

        public CoreAssets.AppManager.Mats.StorageModel.Entities.ModelAttributes UserDefaultSIMetricUnits
        {
            // Null is the default here, so callers must handle a null result when nothing is
            // stored.
            get => ReadUserObject<CoreAssets.AppManager.Mats.StorageModel.Entities.ModelAttributes>(null);
            set => WriteUserObject(value);
        }

        public CoreAssets.AppManager.Mats.StorageModel.Entities.ModelAttributes UserDefaultUSCustomaryUnits
        {
            get => ReadUserObject<CoreAssets.AppManager.Mats.StorageModel.Entities.ModelAttributes>(null);
            set => WriteUserObject(value);
        }

        public GridLineSettings GridSettings
        {
            // Falls back to Default both when nothing is stored and when the stored read yields
            // null, so the cached value is never null after a read.
            get => cachedGridLineSettings ?? (cachedGridLineSettings = ReadUserObject(GridLineSettings.Default) ?? GridLineSettings.Default);
            set
            {
                // Unlike most other object setters, this one has no null check, so null is written
                // and cached. A cached null makes the next read go back to storage.
                WriteUserObject(value);
                cachedGridLineSettings = value;
            }
        }

        public SnappingSettings SnappingSettings
        {
            get
            {
                // The drafting settings are built on every read, but only the first read converts
                // and caches them. Changing StartupDefaultUnitSystem later therefore does not
                // alter an already cached value.
                var storageModelSnappingSettings = ModelFactory.CreateDraftingSettings(StartupDefaultUnitSystem).SnappingSettings;

                return cachedSnappingSettings ?? (cachedSnappingSettings = SnappingSettings.FromStorageModel(storageModelSnappingSettings));
            }
            set
            {
                // Null is ignored. A non-null value replaces only the cache and is not written to
                // user storage, so it lasts only as long as this instance.
                if (value != null)
                {
                    cachedSnappingSettings = value;
                }
            }
        }

        public DrawingGridSettings DrawingGrid
        {
            get
            {
                // Same pattern as SnappingSettings: built from the startup unit system's drafting
                // settings, cached on first read, and held only in memory.
                var storageModelDrawingGridSettings = ModelFactory.CreateDraftingSettings(StartupDefaultUnitSystem).DrawingGridSettings;
                return cachedDrawingGridSettings ?? (cachedDrawingGridSettings = DrawingGridSettings.FromStorageModel(storageModelDrawingGridSettings));
            }
            set
            {
                if (value != null)
                {
                    cachedDrawingGridSettings = value;
                }
            }
        }

        public DynamicInputSettings DynamicInput
        {
            get
            {
                // Same in-memory pattern as SnappingSettings, using the DynamicInputSettings part
                // of the drafting settings.
                var storageModelDynamicInputSettings = ModelFactory.CreateDraftingSettings(StartupDefaultUnitSystem).DynamicInputSettings;
                return cacheDynamicInputSettings ?? (cacheDynamicInputSettings = DynamicInputSettings.FromStorageModel(storageModelDynamicInputSettings));
            }
            set
            {
                if (value != null)
                {
                    cacheDynamicInputSettings = value;
                }
            }
        }

        public StatusBarSettings StatusBar
        {
            get
            {
                // Same in-memory pattern as SnappingSettings, using the StatusBarSettings part of
                // the drafting settings.
                var storageModelStatuBarSettings = ModelFactory.CreateDraftingSettings(StartupDefaultUnitSystem).StatusBarSettings;
                return cachedStatuBarSettings ?? (cachedStatuBarSettings = StatusBarSettings.FromStorageModel(storageModelStatuBarSettings));
            }
            set
            {
                if (value != null)
                {
                    cachedStatuBarSettings = value;
                }
            }
        }

        public ObjectsSettings ObjectsSettings
        {
            // Same read, fallback and cache pattern as GridSettings.
            get => cachedObjectsSettings ?? (cachedObjectsSettings = ReadUserObject(ObjectsSettings.Default) ?? ObjectsSettings.Default);
            set
            {
                // Null is ignored. Otherwise the value is written first and then cached, so the
                // next read returns this instance without reading storage.
                if (value != null)
                {
                    WriteUserObject(value);
                    cachedObjectsSettings = value;
                }
            }
        }

        public GeneralSettings GeneralSettings
        {
            get => cachedGeneralSettings ?? (cachedGeneralSettings = ReadUserObject(GeneralSettings.Default) ?? GeneralSettings.Default);
            set
            {
                if (value != null)
                {
                    WriteUserObject(value);
                    cachedGeneralSettings = value;
                }
            }
        }

        public ImportSettings ImportSettings
        {
            get => cachedImportSettings ?? (cachedImportSettings = ReadUserObject(ImportSettings.Default) ?? ImportSettings.Default);
            set
            {
                if (value != null)
                {
                    WriteUserObject(value);
                    cachedImportSettings = value;
                }
            }
        }

        public ViewControlsSettings ViewControlsSettings
        {
            // Same read, fallback and cache pattern as GridSettings, with a setter that ignores
            // null.
            get => cachedViewControlSettings ?? (cachedViewControlSettings = ReadUserObject(ViewControlsSettings.Default) ?? ViewControlsSettings.Default);
            set
            {
                if (value != null)
                {
                    WriteUserObject(value);
                    cachedViewControlSettings = value;
                }
            }
        }

        public double MergingZone
        {
            get => ReadUserDouble(0.01);
            set => WriteUserDouble(value);
        }

        public System.Drawing.Color ToolHelperColor
        {
            get
            {
                var c = DefaultSettings.ToolHighlightColor;
                // Storage works with System.Windows.Media colors, so the default is converted
                // channel by channel in ARGB order and the stored color is converted back the same
                // way.
                var defaultColor = System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B);
                var toolHelperColor = ReadUserColor(defaultColor);

                return System.Drawing.Color.FromArgb(toolHelperColor.A, toolHelperColor.R, toolHelperColor.G, toolHelperColor.B);
            }
            // The conversion copies alpha, red, green and blue unchanged, so a value read back
            // after this write matches the one written.
            set => WriteUserColor(System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B));
        }

        public bool IsLeftPanelOpened
        {
            get => ReadUserBool(DefaultSettings.IsLeftPanelOpen);
            set => WriteUserBool(value);
        }

        public System.Drawing.Color NodeColor
        {
            // Constant and not stored; the same holds for the colors and node sizes that follow.
            get => System.Drawing.Color.Black;
        }

        public System.Drawing.Color AssignedPointLoadColor
        {
            get => System.Drawing.Color.Red;
        }

        public System.Drawing.Color SelectionColor
        {
            get => System.Drawing.Color.ForestGreen;
        }

        public float NodeSize
        {
            get => 6f;
        }

        public float SelectedNodeSize
        {
            get => 6f;
        }

        /// <summary>
        /// Auto-properties held only in memory and not passed through the user-setting helpers.
        /// </summary>
        public bool OrthoEnabled { get; set; }

        public DrawingGridParams DrawingGridParams { get; set; }

        public System.Drawing.Color CursorTextColor { get; } = System.Drawing.Color.Black;

        public System.Drawing.Color CursorTextBackground { get; } = System.Drawing.Color.White;

        public ReporterSettings ReporterSettings
        {
            get => cachedReporterSettings ?? (cachedReporterSettings = ReadUserObject(ReporterSettings.Default) ?? ReporterSettings.Default);
            set
            {
                // Reading ReporterSettings here fills the cache first, so the comparison, made
                // with the type's != operator, is against the stored or default value. An equal
                // value is neither written nor cached.
                if (ReporterSettings != value)
                {
                    WriteUserObject(value);

                    cachedReporterSettings = value;
                }
            }
        }

        public CtiExportSettings CtiExportSettings
        {
            get => cachedCtiExportSettings ?? (cachedCtiExportSettings = ReadUserObject(CtiExportSettings.Default) ?? CtiExportSettings.Default);
            set
            {
                // Null is ignored; otherwise the value is persisted and then cached.
                if (value != null)
                {
                    WriteUserObject(value);
                    cachedCtiExportSettings = value;
                }
            }
        }

        public int NumberOfPointInCircleRendering
        {
            // 120 is returned when no user value is stored.
            get => ReadUserInt(120);
            set => WriteUserInt(value);
        }

        public string LastImportExportPath
        {
            // Defaults to the current user's Personal (Documents) folder when no path has been
            // stored.
            get => ReadUserString(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            set => WriteUserString(value);
        }

        public bool EnableViewportHardwareAcceleration
        {
            // Both acceleration switches default to true when no user value is stored.
            get => ReadUserBool(true);
            set => WriteUserBool(value);
        }

        public bool EnableBackgroundViewportHardwareAcceleration
        {
            get => ReadUserBool(true);
            set => WriteUserBool(value);
        }

        public double LeftPanelWidth
        {
            // 435 is returned when no width is stored.
            get => ReadUserDouble(435);
            set => WriteUserDouble(value);
        }

        public bool Force32BitSolver
        {
            get => ReadUserBool(false);
            set => WriteUserBool(value);
        }
    }
}
