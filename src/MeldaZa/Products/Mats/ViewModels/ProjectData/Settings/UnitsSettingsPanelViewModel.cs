/*
 * Backs a settings panel where the user picks a unit system and the unit for each physical
 * quantity of the project. Attributes holds the editable unit choices, and Groups wraps its
 * attribute sets into named, expandable sections for display. Setting SelectedUnitSystem, whether
 * from the view, InitializeData or OnPanelActivated, writes the system into the shared edition
 * context. It then rebuilds Attributes from the localization facade's settings and overlays the
 * model's stored units for that system. The default-unit commands read or write the slot of the
 * edition context's current system, and CommitChanges hands the selected system and Attributes to
 * the units change helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Telerik.Windows.Controls;
using Telerik.Windows.Data;

using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units;

using MeldaZa.Products.Mats.Core;
using App.Units;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Misc;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.Settings
{
    [Serializable]
    internal sealed class UnitsSettingsPanelViewModel : ProjectDataPanelViewModelBase<IUnitsSettingsPanelView>, IUnitsSettingsPanelViewModel
    {
        #region Fields & properties 

        private readonly IApplicationFacade facade;
        /// <summary>
        /// Shared edit state whose CurrentUnitsystem decides which per-system defaults the commands
        /// load and save.
        /// </summary>
        private readonly IProjectDataEditionContext editionContext;
        private readonly IUnitsChangeHelper unitsChangeHelper;


        /// <summary>
        /// Filled once in the constructor, one item per key/value pair of the facade's
        /// AvailableUnitSystems.
        /// </summary>
        public RadObservableCollection<ComboItem<UnitSystem>> UnitSystems { get; } = new RadObservableCollection<ComboItem<UnitSystem>>();
        /// <summary>
        /// Created once and never replaced, because the groups built in InitGroups hold references
        /// to its attribute sets.
        /// </summary>
        public MatsModelAttributes Attributes { get; } = new MatsModelAttributes();
        public RadObservableCollection<AttributeSetGroup> Groups { get; } = new RadObservableCollection<AttributeSetGroup>();

        private ComboItem<UnitSystem> selectedUnitSystem;
        public ComboItem<UnitSystem> SelectedUnitSystem
        {
            get { return this.selectedUnitSystem; }
            // The value is dereferenced whenever it differs from the current item, so callers must
            // pass a non-null item in that case.
            set
            {
                if (this.selectedUnitSystem != value)
                {
                    this.selectedUnitSystem = value;
                    // The context is updated before Attributes are reloaded, so later default-unit
                    // commands act on the newly chosen system.
                    this.editionContext.CurrentUnitsystem = value.Value;
                    this.ChangeUnitSystem(value.Value);
                    this.RaisePropertyChanged("SelectedUnitSystem");
                }
            }
        }

        public DelegateCommand ExpandCommand { get; }
        public DelegateCommand CollapseCommand { get; }
        public DelegateCommand SetDefaultUnitsCommand { get; }
        public DelegateCommand SetUserDefaultUnitsCommand { get; }
        public DelegateCommand SaveUserDefaultUnitsCommand { get; }

        #endregion
        #region Constructor(s) 

        public UnitsSettingsPanelViewModel(
            Lazy<IUnitsSettingsPanelView> view,
            IViewModelServices services,
            IApplicationFacade facade,
            IProjectDataEditionContext editionContext,
            IUnitsChangeHelper unitsChangeHelper)
            : base(view, services)
        {
            // The commands are created before the null checks, but only run once the view invokes
            // them, by which point the fields are set.
            this.ExpandCommand = new DelegateCommand(this.ExecuteExpandCommand);
            this.CollapseCommand = new DelegateCommand(this.ExecuteCollapseCommand);
            this.SetDefaultUnitsCommand = new DelegateCommand(this.MyExecuteSetDefaultUnitsCommand);
            this.SetUserDefaultUnitsCommand = new DelegateCommand(this.MyExecuteSetUserDefaultUnitsCommand);
            this.SaveUserDefaultUnitsCommand = new DelegateCommand(this.MyExecuteSaveUserDefaultUnitsCommand);

            if (unitsChangeHelper == null)
                throw new ArgumentNullException("unitsChangeHelper");
            if (facade == null)
                throw new ArgumentNullException("facade");
            if (editionContext == null)
                throw new ArgumentNullException("editionContext");

            this.unitsChangeHelper = unitsChangeHelper;
            this.facade = facade;
            this.editionContext = editionContext;

            // The facade must already be assigned here, since the list is read through the field.
            this.UnitSystems.AddRange(this.facade
                .LocalizationFacade
                .AvailableUnitSystems
                .Select(item => new ComboItem<UnitSystem>(item.Key, item.Value)));

            // Runs after Attributes is built by its initializer, so each group refers to the live
            // attribute sets.
            this.InitGroups();
        }

        #endregion

        #region Methods 

        /// <summary>
        /// Re-reads the context's system on every activation. If it matches the current item, the
        /// setter does nothing and any edited units are kept.
        /// </summary>
        public override void OnPanelActivated()
        {
            base.OnPanelActivated();

            this.SelectedUnitSystem = this.UnitSystems.FirstOrDefault(item => item.Value == this.editionContext.CurrentUnitsystem);
        }

        /// <summary>
        /// Resetting loads the user's saved defaults for the current system rather than the factory
        /// settings.
        /// </summary>
        public override void ResetToDefaultValues()
        {
            this.MyExecuteSetUserDefaultUnitsCommand(null);

            base.ResetToDefaultValues();
        }

        /// <summary>
        /// Selecting the model's system first loads that system's stored units through the setter.
        /// LoadUnits then overrides them with the project's active units.
        /// </summary>
        public override void InitializeData()
        {
            base.InitializeData();

            MatsModelInfoModel modelInfo = this.Services.ProjectContext.Model.ModelInfo;

            this.SelectedUnitSystem = this.UnitSystems.FirstOrDefault(item => item.Value == modelInfo.UnitSystem);

            this.LoadUnits();
        }

        /// <summary>
        /// Reports success unconditionally and needs a selected unit system, since its Value is
        /// read.
        /// </summary>
        public override SettingsCommitResult CommitChanges()
        {
            this.unitsChangeHelper.ChangeUnits(this.SelectedUnitSystem.Value, this.Attributes);
            return new SettingsCommitResult(true);
        }


        /// <summary>
        /// Replaces every edited unit with the facade's factory settings for the context's system,
        /// with no stored units laid over them.
        /// </summary>
        private void MyExecuteSetDefaultUnitsCommand(object parameter)
        {
            UnitDefinitions attributeCollection = this.facade.LocalizationFacade.GetUnitSystemSettings(this.editionContext.CurrentUnitsystem);
            this.Attributes.LoadAttributes(attributeCollection);
        }

        private void ExecuteExpandCommand(object parameter)
        {
            this.Groups.ForEachItem(item => item.IsExpanded = true);
        }

        private void ExecuteCollapseCommand(object parameter)
        {
            this.Groups.ForEachItem(item => item.IsExpanded = false);
        }

        /// <summary>
        /// Returns the new group so that InitGroups can chain Add calls on it. Groups appear in the
        /// order they are added.
        /// </summary>
        private AttributeSetGroup AddGroup(string name)
        {
            var group = new AttributeSetGroup(name);
            this.Groups.Add(group);
            return group;
        }


        /// <summary>
        /// The labels and the order here define what the panel shows. Each entry points at one
        /// attribute set of Attributes, so edits made in a group land directly in Attributes.
        /// </summary>
        private void InitGroups()
        {
            this.AddGroup("DIMENSIONS")
                .Add("Structure", this.Attributes.StructureDimensionAttributeSet)
                .Add("Section", this.Attributes.SectionDimensionAttributeSet)
                .Add("Direction", this.Attributes.DirectionAttributeSet);

            this.AddGroup("MATERIALS")
                .Add("Weight", this.Attributes.MaterialDensityAndUnitWeightAttributeSet)
                .Add("Young's Modulus", this.Attributes.MaterialModulusAttributeSet)
                .Add("Strength", this.Attributes.MaterialStrengthAttributeSet)

                .Add("Strain", this.Attributes.MaterialStrainAttributeSet)
                .Add("Stress", this.Attributes.MaterialStressAttributeSet);

            this.AddGroup("SOIL")
                .Add("Stress", this.Attributes.SoilStressAttributeSet)
                .Add("Subgrade Modulus", this.Attributes.SoilModulusAttributeSet);

            this.AddGroup("SPRING")
                .Add("Linear Stiffness", this.Attributes.LinearSpringStiffnessAttributeSet);

            this.AddGroup("FORCES")
                .Add("Force", this.Attributes.ForceAttributeSet)
                .Add("Force/Length", this.Attributes.ForcePerUnitLengthAttributeSet)
                .Add("Force/Area", this.Attributes.ForcePerUnitAreaAttributeSet)
                .Add("Moment", this.Attributes.MomentAttributeSet)
                .Add("Moment/Length", this.Attributes.MomentPerUnitLengthAttributeSet);

            this.AddGroup("DISPLACEMENT")
                .Add("Rotation", this.Attributes.DisplacementRotationAttributeSet)
                .Add("Translation", this.Attributes.DisplacementTranslationAttributeSet);

            this.AddGroup("REINFORCEMENT")
                .Add("Area", this.Attributes.ReinforcementAreaAttributeSet)
                .Add("Area/Length", this.Attributes.ReinforcementAreaPerUnitLengthAttributeSet);
        }


        /// <summary>
        /// Works in two steps: base settings for the system, then the model's stored units for it.
        /// Any system other than SIMetric takes the US customary store.
        /// </summary>
        private void ChangeUnitSystem(UnitSystem unitSystem)
        {
            var temp = this.facade.LocalizationFacade.GetUnitSystemSettings(unitSystem);
            this.Attributes.LoadAttributes(temp);

            if (unitSystem == UnitSystem.SIMetric)
                this.Attributes.LoadFrom(StorageConversionHelper.Convert(this.Project.Model.SIMetricUnits));
            else
                this.Attributes.LoadFrom(StorageConversionHelper.Convert(this.Project.Model.USCustomaryUnits));
        }


        /// <summary>
        /// Unlike ChangeUnitSystem, this overlays Model.Units, the project's active units, rather
        /// than the per-system store.
        /// </summary>
        private void LoadUnits()
        {
            MatsModelInfoModel modelInfo = this.Project.Model.ModelInfo;

            // First throws if the model's system is not among the available ones. When
            // InitializeData has already selected that item, the setter is a no-op.
            this.SelectedUnitSystem = this.UnitSystems.First(item => item.Value == modelInfo.UnitSystem);

            var temp = this.facade.LocalizationFacade.GetUnitSystemSettings(modelInfo.UnitSystem);
            this.Attributes.LoadAttributes(temp);

            MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.ModelAttributes storageModelAttributes
                = StorageConversionHelper.Convert(this.Project.Model.Units);
            this.Attributes.LoadFrom(storageModelAttributes);
        }

        /// <summary>
        /// When the settings manager has no saved user default (null), this falls back to the
        /// model's stored units for the same system.
        /// </summary>
        private void MyExecuteSetUserDefaultUnitsCommand(object parameter)
        {
            if (this.editionContext.CurrentUnitsystem == UnitSystem.SIMetric)
                this.Attributes.LoadFrom(this.Services.SettingsManager.UserDefaultSIMetricUnits ?? StorageConversionHelper.Convert(this.Project.Model.SIMetricUnits));
            else
                this.Attributes.LoadFrom(this.Services.SettingsManager.UserDefaultUSCustomaryUnits ?? StorageConversionHelper.Convert(this.Project.Model.USCustomaryUnits));
        }

        /// <summary>
        /// Stores a converted snapshot of the current Attributes as the user default for the
        /// context's system. This does not change the project itself.
        /// </summary>
        private void MyExecuteSaveUserDefaultUnitsCommand(object parameter)
        {
            var storageModel = StorageConversionHelper.Convert(this.Attributes);

            if (this.editionContext.CurrentUnitsystem == UnitSystem.SIMetric)
                this.Services.SettingsManager.UserDefaultSIMetricUnits = storageModel;
            else
                this.Services.SettingsManager.UserDefaultUSCustomaryUnits = storageModel;
        }

        #endregion


    }
}
