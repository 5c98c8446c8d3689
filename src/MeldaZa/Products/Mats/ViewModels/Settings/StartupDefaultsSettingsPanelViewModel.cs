/*
 * Lets the user choose which design code and unit system new projects start with, and whether
 * default definitions are loaded from templates. The constructor fills the two choice lists from
 * the localization facade's available unit systems and design codes. InitializeData then selects
 * the items whose values match the settings manager's stored startup defaults.
 * ResetToDefaultValues selects the items matching DefaultSettings instead, and CommitChanges
 * writes the selected values back into the settings manager.
 */
using System;
using System.Linq;

using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.Settings
{
    internal sealed class StartupDefaultsSettingsPanelViewModel : ProjectDataPanelViewModelBase<IStartupDefaultsSettingsPanelView>, IStartupDefaultsSettingsPanelViewModel
    {
        private ComboItem<DesignCodeId> selectedDesignCode;
        private ComboItem<UnitSystem> selectedUnitSystem;
        private bool loadDefaultDefinitionsFromTemplates;

        /// <summary>
        /// Filled once in the constructor and not changed afterwards. Each source entry's Key
        /// becomes the item value and its Value becomes the display text.
        /// </summary>
        public Telerik.Windows.Data.RadObservableCollection<ComboItem<DesignCodeId>> DesignCodes { get; } = new Telerik.Windows.Data.RadObservableCollection<ComboItem<DesignCodeId>>();
        public Telerik.Windows.Data.RadObservableCollection<ComboItem<UnitSystem>> UnitSystems { get; } = new Telerik.Windows.Data.RadObservableCollection<ComboItem<UnitSystem>>();

        public StartupDefaultsSettingsPanelViewModel(Lazy<IStartupDefaultsSettingsPanelView> view, IViewModelServices services, IApplicationFacade facade)
            : base(view, services)
        {
            // Checked up front because the facade is dereferenced right away to fill both lists.
            if (facade == null)
            {
                throw new ArgumentNullException(nameof(facade));
            }

            UnitSystems.AddRange(facade.LocalizationFacade.AvailableUnitSystems.Select(item => new ComboItem<UnitSystem>(item.Key, item.Value)));
            DesignCodes.AddRange(facade.LocalizationFacade.AvailableDesignCodes.Select(item => new ComboItem<DesignCodeId>(item.Key, item.Value)));
        }

        public ComboItem<DesignCodeId> SelectedDesignCode
        {
            get
            {
                return selectedDesignCode;
            }
            set
            {
                // Compares the ComboItem objects themselves, so whether a notification fires
                // depends on how ComboItem defines inequality.
                if (selectedDesignCode != value)
                {
                    selectedDesignCode = value;
                    RaisePropertyChanged("SelectedDesignCode");
                }
            }
        }

        public ComboItem<UnitSystem> SelectedUnitSystem
        {
            get
            {
                return selectedUnitSystem;
            }
            set
            {
                if (selectedUnitSystem != value)
                {
                    selectedUnitSystem = value;
                    RaisePropertyChanged("SelectedUnitSystem");
                }
            }
        }

        public bool LoadDefaultDefinitionsFromTemplates
        {
            get
            {
                return loadDefaultDefinitionsFromTemplates;
            }
            set
            {
                if (loadDefaultDefinitionsFromTemplates != value)
                {
                    loadDefaultDefinitionsFromTemplates = value;
                    RaisePropertyChanged("LoadDefaultDefinitionsFromTemplates");
                }
            }
        }

        /// <summary>
        /// Does nothing when the panel becomes active and does not call the base implementation.
        /// </summary>
        public override void OnPanelActivated()
        {
        }

        public override void InitializeData()
        {
            base.InitializeData();
            LoadData();
        }

        public override SettingsCommitResult CommitChanges()
        {
            // No design code or unit system is selected when LoadData found no match for the
            // stored value; the stored value is then kept.
            Services.SettingsManager.StartupDefaultDesignCode = SelectedDesignCode?.Value ?? Services.SettingsManager.StartupDefaultDesignCode;
            Services.SettingsManager.StartupDefaultUnitSystem = SelectedUnitSystem?.Value ?? Services.SettingsManager.StartupDefaultUnitSystem;
            Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates = LoadDefaultDefinitionsFromTemplates;

            // Reports success with a newly created result rather than the base result.
            return new SettingsCommitResult(true);
        }

        public override void ResetToDefaultValues()
        {
            // First throws InvalidOperationException if the default is not among the facade's
            // options, whereas LoadData would leave the selection null. Here the base reset runs
            // after the selections, the reverse of the order in the other two panels.
            SelectedDesignCode = DesignCodes.First(item => item.Value == DefaultSettings.StartupDefaultDesignCode);
            SelectedUnitSystem = UnitSystems.First(item => item.Value == DefaultSettings.StartupDefaultUnitSystem);
            LoadDefaultDefinitionsFromTemplates = DefaultSettings.StartupDefaultLoadDefinitionsFromTemplates;

            base.ResetToDefaultValues();
        }

        private void LoadData()
        {
            // FirstOrDefault yields null for a stored value with no matching option. For example,
            // a stored unit system missing from UnitSystems leaves SelectedUnitSystem empty.
            SelectedDesignCode = DesignCodes.FirstOrDefault(item => item.Value == Services.SettingsManager.StartupDefaultDesignCode);
            SelectedUnitSystem = UnitSystems.FirstOrDefault(item => item.Value == Services.SettingsManager.StartupDefaultUnitSystem);
            LoadDefaultDefinitionsFromTemplates = Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates;
        }
    }
}
