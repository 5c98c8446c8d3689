/*
 * Holds the bindable state of the main window shell and keeps the status bar in step with the
 * project. That state covers the backstage, the startup page, the loading flag, the home and
 * template ribbon tabs, UI blocking and the title. At construction it builds the unit-system menu
 * from the localization facade, then subscribes to the project context's ModelChanged and to the
 * undo manager's PropertyChanged. Both handlers refresh the design code shown in StatusBar and
 * re-check the menu entry that matches the model's unit system. Picking a menu entry writes that
 * system into the edition context, runs the units change and re-checks the entries from that
 * context.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Status;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal sealed class ApplicationGuiController : NotifyPropertyChangedObjectBase, IApplicationGuiController
    {
        private readonly IProjectContext projectContext;
        private readonly IApplicationFacade facade;
        private readonly IProjectDataEditionContext editionContext;
        private readonly IUnitsChangeHelper unitsChangeHelper;
        private readonly ICommandsManager commandsManager;

        private bool isBackstageOpen;
        private string applicationTitle;
        /// <summary>
        /// The startup page, home tab enabled, home tab selected and loading flags start true, so
        /// the window opens on the startup page, in a loading state, with the home tab active. The
        /// template tab starts disabled, unselected and hidden.
        /// </summary>
        private bool isStartupPageOpen = true;
        private bool isHomeTabEnabled = true;
        private bool isHomeTabSelected = true;
        private bool isTemplateTabEnabled;
        private bool isTemplateTabSelected;
        private bool isTemplateTabVisible;
        private bool isLoading = true;

        private bool blockEntireUI;

        /// <summary>
        /// Filled once by InitializeUnitSystemsStatusBar with one checkable entry per available
        /// unit system, then a separator, then a non-checkable entry that opens the unit settings.
        /// </summary>
        public RadObservableCollection<RadMenuItem> UnitSystemStatusBarItems { get; } = new RadObservableCollection<RadMenuItem>();


        public ApplicationGuiController(
            IProjectContext projectContext,
            IApplicationFacade facade,
            IUndoManager undoManager,
            IProjectDataEditionContext editionContext,
            IUnitsChangeHelper unitsChangeHelper,
            ICommandsManager commandsManager,
            ISettingsManager settingsManager)
        {
            this.projectContext = projectContext ?? throw new ArgumentNullException(nameof(projectContext));
            this.facade = facade ?? throw new ArgumentNullException(nameof(facade));

            this.editionContext = editionContext ?? throw new ArgumentNullException(nameof(editionContext));
            this.unitsChangeHelper = unitsChangeHelper ?? throw new ArgumentNullException(nameof(unitsChangeHelper));
            this.commandsManager = commandsManager ?? throw new ArgumentNullException(nameof(commandsManager));

            // Runs before the event subscriptions below, so the menu entries exist before any
            // handler tries to re-check them.
            InitializeUnitSystemsStatusBar();
            projectContext.ModelChanged += ProjectContext_PropertyChanged;
            // Any property change on the undo manager triggers the same refresh, so the status bar
            // follows undo and redo steps as well as model swaps.
            undoManager.PropertyChanged += UndoManager_PropertyChanged;
            // UpdateStatusBar writes into StatusBar, which is only assigned here, at the very end
            // of construction.
            this.StatusBar = new DefaultStatusBar(projectContext, settingsManager);
        }

        public DefaultStatusBar StatusBar { get; }

        public bool IsBackstageOpen
        {
            get
            {
                return isBackstageOpen;
            }

            set
            {
                if (isBackstageOpen != value)
                {
                    isBackstageOpen = value;
                    RaisePropertyChanged(nameof(IsBackstageOpen));
                }
            }
        }

        public bool BlockEntireUI
        {
            get
            {
                return blockEntireUI;
            }

            set
            {
                if (blockEntireUI != value)
                {
                    // Changing is raised before the field is written so listeners can still read
                    // the old value. The tab properties below follow the same pattern, while
                    // IsBackstageOpen and IsLoading raise only Changed.
                    RaisePropertyChanging(nameof(BlockEntireUI));

                    blockEntireUI = value;
                    RaisePropertyChanged(nameof(BlockEntireUI));
                }
            }
        }

        public bool IsStartupPageOpen
        {
            get
            {
                return isStartupPageOpen;
            }

            set
            {
                // Unlike the other properties, this one hands the comparison and notification to
                // the base class helper.
                SetProperty(ref isStartupPageOpen, value, nameof(IsStartupPageOpen));
            }
        }

        public string ApplicationTitle
        {
            get
            {
                return applicationTitle;
            }

            set
            {
                if (applicationTitle != value)
                {
                    applicationTitle = value;
                    RaisePropertyChanged(nameof(ApplicationTitle));
                    RaisePropertyChanged(nameof(ApplicationTitle));
                }
            }
        }

        public bool IsHomeTabEnabled
        {
            get
            {
                return isHomeTabEnabled;
            }

            set
            {
                if (isHomeTabEnabled != value)
                {
                    RaisePropertyChanging(nameof(IsHomeTabEnabled));

                    isHomeTabEnabled = value;
                    RaisePropertyChanged(nameof(IsHomeTabEnabled));
                }
            }
        }

        public bool IsHomeTabSelected
        {
            get
            {
                return isHomeTabSelected;
            }

            set
            {
                if (isHomeTabSelected != value)
                {
                    RaisePropertyChanging(nameof(IsHomeTabSelected));

                    isHomeTabSelected = value;
                    RaisePropertyChanged(nameof(IsHomeTabSelected));
                }
            }
        }

        public bool IsTemplateTabEnabled
        {
            get
            {
                return isTemplateTabEnabled;
            }

            set
            {
                if (isTemplateTabEnabled != value)
                {
                    RaisePropertyChanging(nameof(IsTemplateTabEnabled));

                    isTemplateTabEnabled = value;
                    RaisePropertyChanged(nameof(IsTemplateTabEnabled));
                }
            }
        }

        public bool IsTemplateTabSelected
        {
            get
            {
                return isTemplateTabSelected;
            }

            set
            {
                if (isTemplateTabSelected != value)
                {
                    RaisePropertyChanging(nameof(IsTemplateTabSelected));

                    isTemplateTabSelected = value;
                    RaisePropertyChanged(nameof(IsTemplateTabSelected));
                }
            }
        }

        public bool IsTemplateTabVisible
        {
            get
            {
                return isTemplateTabVisible;
            }

            set
            {
                if (isTemplateTabVisible != value)
                {
                    RaisePropertyChanging(nameof(IsTemplateTabVisible));

                    isTemplateTabVisible = value;
                    RaisePropertyChanged(nameof(IsTemplateTabVisible));
                }
            }
        }

        public bool IsLoading
        {
            get
            {
                return isLoading;
            }

            set
            {
                if (isLoading != value)
                {
                    isLoading = value;
                    RaisePropertyChanged(nameof(IsLoading));
                }
            }
        }

        /// <summary>
        /// Switches the ribbon to template editing: the template tab becomes enabled, selected and
        /// visible, and the home tab is disabled. Each setter notifies only when its value actually
        /// changes.
        /// </summary>
        public void EnterTemplateEdition()
        {
            IsTemplateTabEnabled = true;
            IsTemplateTabSelected = true;
            IsTemplateTabVisible = true;
            IsHomeTabEnabled = false;
        }

        /// <summary>
        /// Reverses EnterTemplateEdition, but only the home tab's enabled state is restored;
        /// IsHomeTabSelected is left as it is.
        /// </summary>
        public void ExitTemplateEdition()
        {
            IsTemplateTabEnabled = false;
            IsTemplateTabSelected = false;
            IsTemplateTabVisible = false;
            IsHomeTabEnabled = true;
        }

        public void UpdateStatusBar()
        {
            var model = projectContext.Model;
            // With no model loaded there is no design code to show, so the status bar is left as
            // it was.
            if (model is null)
            {
                return;
            }

            // Looks up the display entry for the model's design code in the facade's
            // AvailableDesignCodes and shows it in the status bar.
            StatusBar.DesignCode.Value = facade.LocalizationFacade.AvailableDesignCodes.GetValueOrDefault(model.ModelInfo.DesignCode);
        }

        /// <summary>
        /// Writes the text straight into the status bar without looking at the model.
        /// </summary>
        public void UpdateStatusBarMessage(string message)
        {
            StatusBar.Message.Value = message;
        }

        /// <summary>
        /// Runs for every property change the undo manager reports, whatever the property, and
        /// refreshes the design code and the checked unit system from the current model.
        /// </summary>
        private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateStatusBar();
            UpdateUnitSystemsStatusBar(projectContext.Model.ModelInfo.UnitSystem);
        }

        /// <summary>
        /// Runs on each ModelChanged from the project context. The event arguments are not used;
        /// the current model is read from the context instead.
        /// </summary>
        private void ProjectContext_PropertyChanged(object sender, ModelChangedEventArgs e)
        {
            UpdateStatusBar();
            UpdateUnitSystemsStatusBar(projectContext.Model.ModelInfo.UnitSystem);
        }

        /// <summary>
        /// Makes the unit-system entries act like radio buttons: an entry is checked only when its
        /// CommandParameter equals the given system. For example, choosing SIMetric checks that
        /// entry and unchecks all the others.
        /// </summary>
        private void UpdateUnitSystemsStatusBar(UnitSystem unitSystem)
        {
            // Only checkable entries carry a UnitSystem as CommandParameter. The separator and the
            // settings entry are non-checkable and carry none, so filtering them out keeps the
            // cast below from unboxing a null.
            UnitSystemStatusBarItems
                .Where(item => item.IsCheckable)
                .ForEachItem(item =>
                {
                    item.IsChecked = (UnitSystem)item.CommandParameter == unitSystem;
                });
        }

        /// <summary>
        /// Invoked by each unit-system entry's command with that entry's CommandParameter, which is
        /// the key of the AvailableUnitSystems pair the entry was built from.
        /// </summary>
        private void ExecuteChangeUnitSystemCommand(object parameter)
        {
            editionContext.CurrentUnitsystem = (UnitSystem)parameter;
            // The new system is stored first, so ChangeUnits runs after the edition context
            // already holds it.
            unitsChangeHelper.ChangeUnits();
            // The check marks are refreshed from the edition context rather than from the model.
            UpdateUnitSystemsStatusBar(editionContext.CurrentUnitsystem);
        }

        private void InitializeUnitSystemsStatusBar()
        {
            // Builds one checkable entry per available unit system, using the pair's value as
            // header and its key as command parameter.
            UnitSystemStatusBarItems.AddRange(facade.LocalizationFacade.AvailableUnitSystems
                .Select(item =>
                {
                    // Each entry gets its own DelegateCommand. The style comes from application
                    // resources and stays null when the key is not found, because TryFindResource
                    // then returns null.
                    var menuItem = new RadMenuItem
                    {
                        Header = item.Value,
                        CommandParameter = item.Key,
                        IsCheckable = true,
                        Command = new DelegateCommand(ExecuteChangeUnitSystemCommand),
                        Style = System.Windows.Application.Current.TryFindResource("StatusBarRadMenuItemStyle") as Style
                    };

                    return menuItem;
                }));

            // The separator is non-checkable, so UpdateUnitSystemsStatusBar skips it. Its negative
            // left margin shifts it left within the menu.
            UnitSystemStatusBarItems.Add(new RadMenuItem { IsSeparator = true, IsCheckable = false, Margin = new Thickness(-5, 0, 10, 0) });

            // This last entry opens the unit settings. It is non-checkable and has no
            // CommandParameter.
            UnitSystemStatusBarItems.Add(new RadMenuItem
            {
                Header = Strings.StringUnitsSettings.Dots(),
                Command = new DelegateCommand(ExecuteOpenUnitSettingsPanelCommand),
                IsCheckable = false,
                Style = System.Windows.Application.Current.TryFindResource("StatusBarRadMenuItemStyle") as Style
            });
        }

        /// <summary>
        /// Ignores its parameter and opens the settings panel directly on the application unit
        /// settings.
        /// </summary>
        private void ExecuteOpenUnitSettingsPanelCommand(object parameter)
        {
            commandsManager.OpenSettings.Execute(ProjectDataType.ApplicationSettingsUnits);
        }
    }
}
