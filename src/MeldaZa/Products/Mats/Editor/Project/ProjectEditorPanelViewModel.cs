/*
 * View model for the project panel, which edits the design code, unit system, project name,
 * description and a user date and time of the project model. The two combo lists are filled once
 * from the localization facade. Each property setter stores the new value, writes it into the
 * model only if it differs from the model's current value, then raises change notification. Most
 * model writes go through UndoAction.Run, and unit changes go through the units change helper.
 * ModelChanged pushes model values back into these properties; because the setters compare against
 * the model, that sync writes nothing back. Activate and Deactivate are forwarded from the owning
 * scope.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.Editor.Project
{
    [SuppressMessage("ReSharper", "ConvertClosureToMethodGroup")]
    internal sealed class ProjectEditorPanelViewModel : MatsViewModelBase<IProjectEditorPanelView>, 
        INotifyPropertyChanged, 
        IProjectEditorPanelViewModel
    {
        /// <summary>
        /// Toolbar for this scope, supplied by the container; it is activated and deactivated
        /// together with this view model.
        /// </summary>
        public IProjectEditorScopeToolbarManager Toolbar { get; }

        /// <summary>
        /// Filled once in the constructor from the facade's key/value pairs of available design
        /// codes.
        /// </summary>
        public RadObservableCollection<ComboItem<DesignCodeId>> DesignCodes { get; } =
            new RadObservableCollection<ComboItem<DesignCodeId>>();

        public RadObservableCollection<ComboItem<UnitSystem>> UnitSystems { get; } =
            new RadObservableCollection<ComboItem<UnitSystem>>();


        private readonly IUnitsChangeHelper unitsChangeHelper;
        private readonly ISettingsWindowViewModel settingsWindowViewModel;
        /// <summary>
        /// These fields stay at their defaults (null, empty date and time) until the first
        /// ModelChanged event fills them.
        /// </summary>
        private ComboItem<DesignCodeId> selectedDesignCode;
        private ComboItem<UnitSystem> selectedUnitSystem;
        private string projectName;
        private DateTime selectedDate;
        private string projectDescription;
        private TimeSpan selectedTime;


        public ProjectEditorPanelViewModel(
            Lazy<IProjectEditorPanelView> view, 
            IViewModelServices services, 
            IApplicationFacade facade,
            IUnitsChangeHelper unitsChangeHelper,
            ISettingsWindowViewModel settingsWindowViewModel,
            IProjectEditorScopeToolbarManager toolbarManager) 
            : base(view, services)
        {
            Toolbar = toolbarManager;
            OpenUnitSettingsCommand = new DelegateCommand(MyExecuteOpenUnitSettingsCommand);
            this.unitsChangeHelper = unitsChangeHelper;
            this.settingsWindowViewModel = settingsWindowViewModel;
            // Each key/value pair of the facade becomes one combo item holding both the key and
            // the value.
            UnitSystems.AddRange(facade.LocalizationFacade.AvailableUnitSystems.Select((item => new ComboItem<UnitSystem>(item.Key, item.Value))));
            DesignCodes.AddRange(facade.LocalizationFacade.AvailableDesignCodes.Select(item => new ComboItem<DesignCodeId>(item.Key, item.Value)));
            // After construction, this subscription is the only route by which model values reach
            // the properties.
            Services.ProjectContext.ModelChanged += ProjectContext_ModelChanged;
        }

        public ComboItem<DesignCodeId> SelectedDesignCode
        {
            get => selectedDesignCode;
            set
            {
                if (selectedDesignCode != value)
                {
                    selectedDesignCode = value;
                    // The warning dialog and the undo action run only for a real user change. A
                    // value pushed from ModelChanged equals the model's code, so it is stored
                    // without a dialog or undo entry. A null item (no matching combo entry) is
                    // stored but never written.
                    if (value is not null && value.Value != Project.Model.ModelInfo.DesignCode)
                    {
                        DialogService.Show(Services.WindowLocator.GetActiveWindow(), Strings.StringTheCodeHasChanged.Dot() + Environment.NewLine + Strings.StringPleaseVerifyLoadCombinations.Dot(), Services.ApplicationInfo.ApplicationName, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                        // The dialog is shown before the design code is changed, and the change
                        // itself is recorded as an undoable action.
                        UndoAction.Run(UndoManager, () => { Project.Model.ModelInfo.DesignCode = value.Value; });
                    }

                    RaisePropertyChanged(nameof(SelectedDesignCode));
                }
            }
        }

        public ComboItem<UnitSystem> SelectedUnitSystem
        {
            get => selectedUnitSystem;
            set
            {
                if (selectedUnitSystem != value)
                {
                    selectedUnitSystem = value;
                    // Unit changes are delegated to the units change helper instead of a direct
                    // undo action.
                    if (value is not null && value.Value != Project.Model.ModelInfo.UnitSystem)
                    {
                        try
                        {
                            unitsChangeHelper.ChangeUnits(value.Value);
                        }
                        catch (Exception e)
                        {
                            // Any exception from the unit change is passed to the error handler
                            // and not thrown out of the setter, so a failed change does not break
                            // the binding.
                            Services.ErrorsHandler.HandleUnexpectedException("Could not change unit system".Dot(), e, new OperationSourceInfo(Services.ApplicationInfo.ApplicationName));
                        }
                    }

                    RaisePropertyChanged(nameof(SelectedUnitSystem));
                }
            }
        }

        public string ProjectName
        {
            get => projectName;
            set
            {
                if (projectName != value)
                {
                    projectName = value;
                    // Unlike the design code, the name is written inside the scope returned by
                    // BeginDisableAnalyticalChangesDetectionScope(false), and that scope is
                    // disposed right after the undo action.
                    if(value != Project.Model.ProjectInfo.ProjectName)
                    {
                        using (Services.UndoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false))
                            UndoAction.Run(UndoManager, () => { Project.Model.ProjectInfo.ProjectName = value; });
                    }

                    RaisePropertyChanged(nameof(ProjectName));
                }
            }
        }

        public string ProjectDescription
        {
            get => projectDescription;
            set
            {
                if (projectDescription != value)
                {
                    projectDescription = value;
                    // The model property name is spelled ProjectDesscription; the same scope
                    // wrapping as for the project name applies.
                    if (value != Project.Model.ModelInfo.ProjectDesscription)
                    {
                        using (Services.UndoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false))
                            UndoAction.Run(UndoManager, () =>
                            {
                                Project.Model.ModelInfo.ProjectDesscription = value;
                            });
                    }

                    RaisePropertyChanged(nameof(ProjectDescription));
                }
            }
        }

        public DateTime SelectedDate
        {
            get => selectedDate;
            set
            {
                if (selectedDate != value)
                {
                    selectedDate = value;
                    // Date and time are kept as two properties and recombined into one model value
                    // by UpdateDateTime.
                    UpdateDateTime();
                    RaisePropertyChanged(nameof(SelectedDate));
                }
            }
        }

        public TimeSpan SelectedTime
        {
            get => selectedTime;
            set
            {
                if (selectedTime != value)
                {
                    selectedTime = value;
                    // A change of time alone also rewrites the combined model date and time.
                    UpdateDateTime();
                    RaisePropertyChanged(nameof(SelectedTime));
                }
            }
        }

        public DelegateCommand OpenUnitSettingsCommand { get; }

        /// <summary>
        /// The toolbar is activated first. Display options are forced only when the active viewport
        /// is a model editor viewport. The viewport is then switched to the regular view.
        /// </summary>
        public void Activate()
        {
            Toolbar.Activate();
            if (Services.Viewports.ActiveViewport is IModelEditorViewport modelEditorViewport)
            {
                ForcedDisplayOptionsHelper.ForceDisplayOptions(modelEditorViewport.EditorContext.RenderOptions,Services.Renderer, ScopeType.NonDrawingScope, true);
            }
            SetActiveViewportToRegularView();
        }

        public void Deactivate()
        {
            // Any edit still pending in this panel is committed or cancelled before the toolbar is
            // deactivated.
            Services.MouseAndKeyboard.CommitOrCancelEdition(View);
            Toolbar.Deactivate();
        }

        /// <summary>
        /// Rebuilds the panel state from the model after any model change.
        /// </summary>
        private void ProjectContext_ModelChanged(object? sender, ModelChangedEventArgs e)
        {
            MatsModelInfoModel modelInfo = Services.ProjectContext.Model.ModelInfo;
            ProjectInfoModel projectInfo = Services.ProjectContext.Model.ProjectInfo;
            // FirstOrDefault gives null when the model's value has no matching entry in the list.
            SelectedDesignCode = DesignCodes.FirstOrDefault(item => item.Value == modelInfo.DesignCode);
            SelectedUnitSystem = UnitSystems.FirstOrDefault(item => item.Value == modelInfo.UnitSystem);
            ProjectName = projectInfo.ProjectName;
            ProjectDescription = modelInfo.ProjectDesscription;
            // Date and time are assigned to their fields directly, not through the setters. Each
            // setter calls UpdateDateTime, so setting only the date would combine the new date
            // with the old time and write that mixed value back to the model.
            selectedDate = modelInfo.UserDateTime.Date;
            selectedTime = modelInfo.UserDateTime.TimeOfDay;
            RaisePropertyChanged(nameof(SelectedDate));
            RaisePropertyChanged(nameof(SelectedTime));
        }

        private void MyExecuteOpenUnitSettingsCommand(object? parameter)
        {
            // The settings window opens at the units section of the application settings.
            settingsWindowViewModel.Show(ProjectDataType.ApplicationSettingsUnits);
        }

        private void UpdateDateTime()
        {
            var modelInfo = Services.ProjectContext.Model.ModelInfo;
            // Adds the time of day to the date. For example, a date at midnight plus a time of
            // 14:30 gives that day at 14:30. If the date held a time part, that time would be
            // added on top of it.
            DateTime selectedDateTime = SelectedDate.Add(SelectedTime);
            // The model is only written when the combined value differs, which avoids an undo
            // entry for a no-op.
            if (selectedDateTime != modelInfo.UserDateTime)
            {
                using (Services.UndoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false))
                    UndoAction.Run(UndoManager, () => { modelInfo.UserDateTime = selectedDateTime; });
            }
        }
    }
}
