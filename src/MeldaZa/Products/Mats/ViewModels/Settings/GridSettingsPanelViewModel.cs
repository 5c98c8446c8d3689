/*
 * Edits the grid appearance settings for a settings panel: line color, type and thickness, label
 * and dimension-label colors, drawing-grid and minor drawing-grid colors, and snap-point color.
 * The values are held in change-notifying properties until commit. The constructor fills three
 * combo lists and then calls InitializeData, so the properties hold the stored GridSettings from
 * Services.SettingsManager as soon as the object exists. InitializeData and ResetToDefaultValues
 * both route through Set, taking values from the manager or from GridLineSettings.Default
 * respectively. CommitChanges copies every property back onto the manager's settings and stores
 * them before returning the base result.
 */
using System;

using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;

using WinColor = System.Windows.Media.Color;

namespace MeldaZa.Products.Mats.ViewModels.Settings
{
    internal sealed class GridSettingsPanelViewModel : ProjectDataPanelViewModelBase<IGridSettingsPanelView>, IGridSettingsPanelViewModel
    {
        private WinColor gridLinesColor;
        private GridLineType lineType;
        private WinColor dimensionsLabelColor;
        private WinColor labelColor;
        private GridLineThickness lineThickness;
        private WinColor drawingGridColor;
        private WinColor minorDrawingGridColor;
        private WinColor snapPointsColor;

        public GridSettingsPanelViewModel(Lazy<IGridSettingsPanelView> view, IViewModelServices services) : base(view, services)
        {
            // Only Dashed and Solid are offered. Each item's value is the enum member and its text
            // is a localized string from Strings.
            AllGridLineTypes = new Telerik.Windows.Data.RadObservableCollection<ComboItem<GridLineType>>()
            {
                new ComboItem<GridLineType>(GridLineType.Dashed, Strings.StringDashed),
                new ComboItem<GridLineType>(GridLineType.Solid, Strings.StringSolid)
            };

            // Offers Thin, Normal and Thick in that order. A stored LineThickness with no matching
            // item is still kept in the property.
            AllGridLineThickness = new Telerik.Windows.Data.RadObservableCollection<ComboItem<GridLineThickness>>()
            {
                new ComboItem<GridLineThickness>(GridLineThickness.Thin, Strings.StringThin),
                new ComboItem<GridLineThickness>(GridLineThickness.Normal, Strings.StringNormal),
                new ComboItem<GridLineThickness>(GridLineThickness.Thick, Strings.StringThick)
            };

            // Offers precisions 0 through 3, each shown as its own number.
            AvailablePrecisions = new Telerik.Windows.Data.RadObservableCollection<ComboItem<int>>()
            {
                new ComboItem<int>(0, "0"),
                new ComboItem<int>(1, "1"),
                new ComboItem<int>(2, "2"),
                new ComboItem<int>(3, "3"),
            };

            // Loads the stored grid settings at construction, after the lists exist. Because
            // InitializeData is public, a later call reloads the stored values and discards any
            // unsaved edits.
            InitializeData();
        }

        public WinColor GridLinesColor
        {
            get
            {
                return this.gridLinesColor;
            }
            set
            {
                // Each property below follows the same pattern: assign and notify only on change.
                // The notification name is written as a string that must match the property name.
                if (this.gridLinesColor != value)
                {
                    this.gridLinesColor = value;
                    this.RaisePropertyChanged("GridLinesColor");
                }
            }
        }

        public Telerik.Windows.Data.RadObservableCollection<ComboItem<GridLineType>> AllGridLineTypes { get; }

        public Telerik.Windows.Data.RadObservableCollection<ComboItem<GridLineThickness>> AllGridLineThickness { get; }

        public Telerik.Windows.Data.RadObservableCollection<ComboItem<int>> AvailablePrecisions { get; }

        public GridLineType LineType
        {
            get
            {
                return this.lineType;
            }
            set
            {
                if (this.lineType != value)
                {
                    this.lineType = value;
                    this.RaisePropertyChanged("LineType");
                }
            }
        }

        public GridLineThickness LineThickness
        {
            get
            {
                return this.lineThickness;
            }
            set
            {
                if (this.lineThickness != value)
                {
                    this.lineThickness = value;
                    this.RaisePropertyChanged("LineThickness");
                }
            }
        }

        public WinColor DimensionsLabelColor
        {
            get
            {
                return this.dimensionsLabelColor;
            }
            set
            {
                if (this.dimensionsLabelColor != value)
                {
                    this.dimensionsLabelColor = value;
                    this.RaisePropertyChanged("DimensionsLabelColor");
                }
            }
        }

        public WinColor LabelColor
        {
            get
            {
                return this.labelColor;
            }
            set
            {
                if (this.labelColor != value)
                {
                    this.labelColor = value;
                    this.RaisePropertyChanged("LabelColor");
                }
            }
        }

        public WinColor DrawingGridColor
        {
            get
            {
                return drawingGridColor;
            }
            set
            {
                if (drawingGridColor != value)
                {
                    drawingGridColor = value;
                    RaisePropertyChanged("DrawingGridColor");
                }
            }
        }

        public WinColor MinorDrawingGridColor
        {
            get
            {
                return minorDrawingGridColor;
            }
            set
            {
                if (minorDrawingGridColor != value)
                {
                    minorDrawingGridColor = value;
                    RaisePropertyChanged("MinorDrawingGridColor");
                }
            }
        }

        public WinColor SnapPointsColor
        {
            get
            {
                return snapPointsColor;
            }
            set
            {
                if (snapPointsColor != value)
                {
                    snapPointsColor = value;
                    RaisePropertyChanged("SnapPointsColor");
                }
            }
        }

        public override SettingsCommitResult CommitChanges()
        {
            var settings = Services.SettingsManager.GridSettings;
            // Every property is copied onto the settings read from the manager, and the object is
            // then assigned back through the setter. A property added here must also be added to
            // Set; otherwise it would be committed without ever being loaded or reset.
            settings.GridLinesColor = GridLinesColor;
            settings.LabelColor = LabelColor;
            settings.LineType = LineType;
            settings.DimensionsLabelColor = DimensionsLabelColor;
            settings.LineThickness = LineThickness;
            settings.DrawingGridColor = DrawingGridColor;
            settings.MinorDrawingGridColor = MinorDrawingGridColor;
            settings.SnapPointsColor = SnapPointsColor;

            Services.SettingsManager.GridSettings = settings;
            return base.CommitChanges();
        }

        public override void InitializeData()
        {
            base.InitializeData();
            // Reads the manager's current grid settings, so any edits not yet committed are
            // overwritten by the stored values.
            var projectData = Services.SettingsManager.GridSettings;
            this.Set(projectData);
        }

        public override void ResetToDefaultValues()
        {
            base.ResetToDefaultValues();
            // Uses the static default instance. The stored settings stay untouched until
            // CommitChanges runs.
            var projectData = GridLineSettings.Default;
            this.Set(projectData);
        }

        /// <summary>
        /// Copies the same eight values that CommitChanges writes back, keeping load, reset and
        /// commit symmetric. Each assignment raises a notification only if that value actually
        /// changes.
        /// </summary>
        private void Set(GridLineSettings settings)
        {
            this.GridLinesColor = settings.GridLinesColor;
            this.LabelColor = settings.LabelColor;
            this.LineType = settings.LineType;

            this.DimensionsLabelColor = settings.DimensionsLabelColor;
            this.LineThickness = settings.LineThickness;
            this.DrawingGridColor = settings.DrawingGridColor;
            this.MinorDrawingGridColor = settings.MinorDrawingGridColor;
            this.SnapPointsColor = settings.SnapPointsColor;
        }
    }
}
