/*
 * Edits the label color, label size and the visibility of the rotation cube and coordinate sign,
 * holding the values in local fields until they are committed. InitializeData copies the stored
 * GeneralSettings and ViewControlsSettings from Services.SettingsManager into the properties, and
 * ResetToDefaultValues copies their Default instances instead; both go through the two Set
 * overloads. CommitChanges writes the properties back into both settings objects, stores them, and
 * then asks the viewports to refresh control visibility. The constructor only builds the size
 * list, so the properties keep their type defaults until InitializeData or ResetToDefaultValues
 * runs.
 */
using System;

using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;

using WinColor = System.Windows.Media.Color;

namespace MeldaZa.Products.Mats.ViewModels.Settings
{
    internal sealed class GeneralSettingsPanelViewModel : ProjectDataPanelViewModelBase<IGeneralSettingsPanelView>, IGeneralSettingsPanelViewModel
    {
        private WinColor labelsColor;
        private int labelsSize;
        private bool showRotationCube;
        private bool showCoordinateSign;

        public GeneralSettingsPanelViewModel(Lazy<IGeneralSettingsPanelView> view, IViewModelServices services)
            : base(view, services)
        {
            // Sixteen fixed sizes: every size from 8 to 12, the even sizes from 14 to 28, then 36,
            // 48 and 72. Each item's display text is its own number.
            AllLabelSizes = new Telerik.Windows.Data.RadObservableCollection<ComboItem<int>>()
            {
                new ComboItem<int>(8, "8"),
                new ComboItem<int>(9, "9"),
                new ComboItem<int>(10, "10"),
                new ComboItem<int>(11, "11"),
                new ComboItem<int>(12, "12"),
                new ComboItem<int>(14, "14"),
                new ComboItem<int>(16, "16"),
                new ComboItem<int>(18, "18"),
                new ComboItem<int>(20, "20"),
                new ComboItem<int>(22, "22"),
                new ComboItem<int>(24, "24"),
                new ComboItem<int>(26, "26"),
                new ComboItem<int>(28, "28"),
                new ComboItem<int>(36, "36"),
                new ComboItem<int>(48, "48"),
                new ComboItem<int>(72, "72")
            };
        }

        public WinColor LabelsColor
        {
            get
            {
                return this.labelsColor;
            }
            set
            {
                // Stores through the base helper SetProperty, unlike the two visibility properties
                // below, which compare and raise the notification themselves.
                this.SetProperty(ref this.labelsColor, value);
            }
        }

        /// <summary>
        /// The value is not checked against AllLabelSizes, so a stored size outside that list is
        /// still held here and committed unchanged.
        /// </summary>
        public int LabelsSize
        {
            get
            {
                return this.labelsSize;
            }
            set
            {
                this.SetProperty(ref this.labelsSize, value);
            }
        }

        public Telerik.Windows.Data.RadObservableCollection<ComboItem<int>> AllLabelSizes { get; }

        public bool ShowRotationCube
        {
            get
            {
                return showRotationCube;
            }
            set
            {
                // The notification is raised only when the value differs. The string must match
                // the property name, so renaming the property means updating the string too.
                if (showRotationCube != value)
                {
                    showRotationCube = value;
                    RaisePropertyChanged("ShowRotationCube");
                }
            }
        }

        public bool ShowCoordinateSign
        {
            get
            {
                return showCoordinateSign;
            }
            set
            {
                if (showCoordinateSign != value)
                {
                    showCoordinateSign = value;
                    RaisePropertyChanged("ShowCoordinateSign");
                }
            }
        }

        public override SettingsCommitResult CommitChanges()
        {
            // The settings are read, edited and assigned back through the setter, so the manager
            // receives the new values. Fields this panel does not own keep whatever the getter
            // returned.
            var generalSettings = Services.SettingsManager.GeneralSettings;
            generalSettings.LabelsColor = LabelsColor;
            generalSettings.LabelsSize = LabelsSize;

            Services.SettingsManager.GeneralSettings = generalSettings;

            var controlsSettings = Services.SettingsManager.ViewControlsSettings;
            controlsSettings.IsCoordinateSignVisible = ShowCoordinateSign;
            controlsSettings.IsViewCubeVisible = ShowRotationCube;

            Services.SettingsManager.ViewControlsSettings = controlsSettings;
            // Runs after the view-controls settings are stored, so the viewports pick up the new
            // cube and coordinate-sign visibility. The label settings trigger no such refresh
            // here.
            Services.Viewports.InvalidateViewControlsVisibility();

            return base.CommitChanges();
        }

        public override void InitializeData()
        {
            base.InitializeData();
            this.Set(Services.SettingsManager.GeneralSettings);
            this.Set(Services.SettingsManager.ViewControlsSettings);
        }

        public override void ResetToDefaultValues()
        {
            base.ResetToDefaultValues();
            this.Set(GeneralSettings.Default);
            this.Set(ViewControlsSettings.Default);
        }

        private void Set(GeneralSettings settings)
        {
            this.LabelsColor = settings.LabelsColor;
            this.LabelsSize = settings.LabelsSize;
        }

        private void Set(ViewControlsSettings settings)
        {
            // The names differ across the mapping: ShowRotationCube corresponds to
            // IsViewCubeVisible, and CommitChanges maps it back the same way.
            ShowRotationCube = settings.IsViewCubeVisible;
            ShowCoordinateSign = settings.IsCoordinateSignVisible;
        }
    }
}
