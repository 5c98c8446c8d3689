/*
 * Backs a report settings panel holding diagram inclusion flags and a label font size.
 * InitializeData copies values from the settings manager's ReporterSettings, and
 * ResetToDefaultValues copies them from ReporterSettings.Default; both go through Set.
 * CommitChanges reverses that mapping into a new ReporterSettings and assigns it back to the
 * settings manager. Each boolean property raises a changing notification, assigns, then raises a
 * changed notification, and does so only when the value actually differs.
 */
using System;
using Telerik.Windows.Data;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.Settings;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework;

namespace MeldaZa.Products.Mats.ViewModels.Settings
{
    [Serializable]
    internal sealed class ReportsSettingsPanelViewModel : ProjectDataPanelViewModelBase<IReportsSettingsPanelView>, IReportsSettingsPanelViewModel
    {
        #region Constructor(s) 

        /// <summary>
        /// Builds the fixed list of label font sizes offered to the view, running from 8 to 72 in
        /// uneven steps.
        /// </summary>
        public ReportsSettingsPanelViewModel(Lazy<IReportsSettingsPanelView> view, IViewModelServices services)
            : base(view, services)
        {
            var allLabelSizes = new RadObservableCollection<ComboItem<int>>();
            allLabelSizes.Add(new ComboItem<int>(8, "8"));
            allLabelSizes.Add(new ComboItem<int>(9, "9"));
            allLabelSizes.Add(new ComboItem<int>(10, "10"));
            allLabelSizes.Add(new ComboItem<int>(11, "11"));
            allLabelSizes.Add(new ComboItem<int>(12, "12"));
            allLabelSizes.Add(new ComboItem<int>(14, "14"));
            allLabelSizes.Add(new ComboItem<int>(16, "16"));
            allLabelSizes.Add(new ComboItem<int>(18, "18"));
            allLabelSizes.Add(new ComboItem<int>(20, "20"));
            allLabelSizes.Add(new ComboItem<int>(22, "22"));
            allLabelSizes.Add(new ComboItem<int>(24, "24"));
            allLabelSizes.Add(new ComboItem<int>(26, "26"));
            allLabelSizes.Add(new ComboItem<int>(28, "28"));
            allLabelSizes.Add(new ComboItem<int>(36, "36"));
            allLabelSizes.Add(new ComboItem<int>(48, "48"));
            allLabelSizes.Add(new ComboItem<int>(72, "72"));

            // Assigned only here. Set copies LabelFontSize without checking it against this list,
            // so LabelsSize may hold a size the list does not contain.
            this.AllLabelSizes = allLabelSizes;

        }

        #endregion
        #region Properties

        /// <summary>
        /// Backing field for IncludeExtrude3DView, which maps to IncludeDiagramExtrude3DView in
        /// ReporterSettings.
        /// </summary>
        private bool includeExtrude3DView;
        /// <summary>
        /// Unlike the boolean properties, this goes through SetProperty. Its backing field
        /// labelsSize is declared at the end of this region.
        /// </summary>
        public int LabelsSize
        {
            get { return this.labelsSize; }
            set { SetProperty(ref this.labelsSize, value, "LabelsSize"); }
        }

        public RadObservableCollection<ComboItem<int>> AllLabelSizes { get; private set; }

        /// <summary>
        /// The changing notification fires before assignment, so listeners still see the old value
        /// at that point; the changed notification fires after it.
        /// </summary>
        public bool IncludeExtrude3DView
        {
            get { return this.includeExtrude3DView; }
            set
            {
                if (this.includeExtrude3DView != value)
                {
                    this.RaisePropertyChanging("IncludeExtrude3DView");
                    this.includeExtrude3DView = value;
                    this.RaisePropertyChanged("IncludeExtrude3DView");
                }
            }
        }
        private bool includeSlabsAndColumnsID;
        /// <summary>
        /// Maps to IncludeDiagramSlabsAndColumnID in ReporterSettings.
        /// </summary>
        public bool IncludeSlabsAndColumnsID
        {
            get { return this.includeSlabsAndColumnsID; }
            set
            {
                if (this.includeSlabsAndColumnsID != value)
                {
                    this.RaisePropertyChanging("IncludeSlabsAndColumnsID");
                    this.includeSlabsAndColumnsID = value;
                    this.RaisePropertyChanged("IncludeSlabsAndColumnsID");
                }
            }
        }


        private bool includeSlabsAndPilesID;
        /// <summary>
        /// Maps to IncludeDiagramSlabsAndPileID in ReporterSettings.
        /// </summary>
        public bool IncludeSlabsAndPilesID
        {
            get { return this.includeSlabsAndPilesID; }
            set
            {
                if (this.includeSlabsAndPilesID != value)
                {
                    this.RaisePropertyChanging("IncludeSlabsAndPilesID");
                    this.includeSlabsAndPilesID = value;
                    this.RaisePropertyChanged("IncludeSlabsAndPilesID");
                }
            }
        }



        private bool includeNodesID;
        public bool IncludeNodesID
        {
            get { return this.includeNodesID; }
            set
            {
                if (this.includeNodesID != value)
                {
                    this.RaisePropertyChanging("IncludeNodesID");
                    this.includeNodesID = value;
                    this.RaisePropertyChanged("IncludeNodesID");
                }
            }
        }

        private bool includeRestraints;
        /// <summary>
        /// Maps to IncludeDiagramRestraintsID, so the property name and the settings name differ
        /// here.
        /// </summary>
        public bool IncludeRestraints
        {
            get { return this.includeRestraints; }
            set
            {
                if (this.includeRestraints != value)
                {
                    this.RaisePropertyChanging("IncludeRestraints");
                    this.includeRestraints = value;
                    this.RaisePropertyChanged("IncludeRestraints");
                }
            }
        }

        private bool includeLoad;
        public bool IncludeLoad
        {
            get { return this.includeLoad; }
            set
            {
                if (this.includeLoad != value)
                {
                    this.RaisePropertyChanging("IncludeLoad");
                    this.includeLoad = value;
                    this.RaisePropertyChanged("IncludeLoad");
                }
            }
        }

        private bool showStructuralGrid;
        /// <summary>
        /// Maps to DiagramShowGrid in ReporterSettings.
        /// </summary>
        public bool ShowStructuralGrid
        {
            get { return this.showStructuralGrid; }
            set
            {
                if (this.showStructuralGrid != value)
                {
                    this.RaisePropertyChanging("ShowStructuralGrid");
                    this.showStructuralGrid = value;
                    this.RaisePropertyChanged("ShowStructuralGrid");
                }
            }
        }

        /// <summary>
        /// Backing field for LabelsSize, which maps to LabelFontSize in ReporterSettings.
        /// </summary>
        private int labelsSize;

        #endregion

        #region Methods

        /// <summary>
        /// Values are assigned through the property setters, so each one that changes raises its
        /// notifications before the base initialization runs.
        /// </summary>
        public override void InitializeData()
        {
            this.Set(this.Services.SettingsManager.ReporterSettings);
            base.InitializeData();
        }

        public override void ResetToDefaultValues()
        {
            // Loads the static default settings instead of the user's stored ones. Nothing is
            // persisted until CommitChanges is called.
            this.Set(ReporterSettings.Default);
            base.ResetToDefaultValues();
        }

        /// <summary>
        /// Builds a fresh settings object instead of editing the stored one. Any ReporterSettings
        /// member not set here keeps the parameterless constructor's value, not the previously
        /// saved one.
        /// </summary>
        public override SettingsCommitResult CommitChanges()
        {
            var settings = new ReporterSettings();
            settings.IncludeDiagramExtrude3DView = this.IncludeExtrude3DView;
            settings.IncludeDiagramSlabsAndColumnID = this.IncludeSlabsAndColumnsID;
            settings.IncludeDiagramSlabsAndPileID = this.IncludeSlabsAndPilesID;
            settings.IncludeDiagramNodesID = this.IncludeNodesID;
            settings.IncludeDiagramRestraintsID = this.IncludeRestraints;
            settings.IncludeDiagramLoads = this.IncludeLoad;
            settings.DiagramShowGrid = this.ShowStructuralGrid;
            settings.LabelFontSize = this.LabelsSize;

            // Replaces the stored settings in one assignment. The commit result then comes from
            // the base class.
            this.Services.SettingsManager.ReporterSettings = settings;

            return base.CommitChanges();
        }

        /// <summary>
        /// The inverse of the mapping in CommitChanges. A field added to one method must also be
        /// added to the other, or it will not round-trip.
        /// </summary>
        private void Set(ReporterSettings settings)
        {
            this.IncludeExtrude3DView = settings.IncludeDiagramExtrude3DView;
            this.IncludeSlabsAndColumnsID = settings.IncludeDiagramSlabsAndColumnID;
            this.IncludeSlabsAndPilesID = settings.IncludeDiagramSlabsAndPileID;
            this.IncludeNodesID = settings.IncludeDiagramNodesID;
            this.IncludeRestraints = settings.IncludeDiagramRestraintsID;
            this.IncludeLoad = settings.IncludeDiagramLoads;
            this.ShowStructuralGrid = settings.DiagramShowGrid;
            this.LabelsSize = settings.LabelFontSize; 
        }

        #endregion
    }
}
