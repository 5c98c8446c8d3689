/*
 * Backs the point-load panel: it exposes the point-load add-mode context, a display options popup
 * scoped to point loads, and previous/next commands that move the context's selected load case
 * along the model's load case definitions. The PointLoadPropertiesEditorViewModel child is built
 * in OnViewInitialized and receives the view's load-case and selection notifications. Activation
 * synchronizes the load case with the active editor context, refreshes bindings, activates the
 * child and forces point-load display options. Model changes outside undo and redo reset the
 * entered values.
 */
namespace MeldaZa.Products.Mats.Editor.Loads
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    using CoreAssets.GUI.DesktopControls.Basic;
    using CoreAssets.Localizer;

    using API;

    using Editor.Select.Tools.Select;
    using Model.Entities.Others;

    using Telerik.Windows.Controls;

    using ViewModels;
    using ViewModels.API;
    using ViewModels.Core;
    using ViewModels.Core.API;

    using ViewportInterface = Viewports.API.IModelEditorViewport;


    internal sealed class PointLoadPanelViewModel :
        MatsViewModelBase<IPointLoadPanelView>, IPointLoadPanelViewModel
    {
        /// <summary>
        /// Used only in OnActivated, to synchronize the active editor context's load case with
        /// PointLoadContext.
        /// </summary>
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        private PointLoadPropertiesEditorViewModel propertiesEditor;


        public PointLoadPanelViewModel(
            Lazy<IPointLoadPanelView> view,
            IViewModelServices services,
            IPointLoadEditorContextAddMode pointLoadContext,
            IContextsSelectStateInvalidator contextsSelectStateInvalidator,
            IDisplayOptionsViewModelFactory displayOptionsViewModelFactory)
            : base(view, services)
        {
            IDisplayOptionsViewModelFactory factory
                = displayOptionsViewModelFactory ?? throw new ArgumentNullException(nameof(displayOptionsViewModelFactory));

            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            this.PointLoadContext = pointLoadContext ?? throw new ArgumentNullException(nameof(pointLoadContext));
            this.GoToNextLoadCommand = new DelegateCommand(
                this.MyExecuteGoToNextLoadCommand, this.MyCanExecuteGoToNextLoadCommand);
            this.GoToPreviousLoadCommand = new DelegateCommand(
                this.MyExecuteGoToPreviousLoadCommand, this.MyCanExecuteGoToPreviousLoadCommand);

            // Every undo manager property change re-evaluates the navigation commands.
            this.UndoManager.PropertyChanged += this.UndoManager_PropertyChanged;

            Project.ModelChanged += this.Project_ModelChanged;

            this.DisplayOptionsPopup = factory.Create(ViewModels.DisplayOptions.ScopeType.PointLoads);
        }


        public IPointLoadEditorContextAddMode PointLoadContext { get; }

        public IDisplayOptionsViewModel DisplayOptionsPopup { get; }

        public DelegateCommand GoToPreviousLoadCommand { get; }

        public DelegateCommand GoToNextLoadCommand { get; }

        public PointLoadPropertiesEditorViewModel PropertiesEditor
        {
            get => this.propertiesEditor;
            // Unlike the area-load panel the setter is public; it still raises PropertyChanged
            // only when a different instance is assigned.
            set
            {
                if (this.propertiesEditor != value)
                {
                    this.propertiesEditor = value;
                    this.RaisePropertyChanged(nameof(this.PropertiesEditor));
                }
            }
        }

        public void OnDeactivated()
        {
            PropertiesEditor?.Deactivate();
        }

        public void OnActivated()
        {
            InitializeView();
            // Synchronization runs only when the model has load cases; the editor context passed
            // is null when no model editor is active.
            if (Project.Model.LoadCaseDefinitions.Any())
            {
                this.contextsSelectStateInvalidator.SynchronizeLoadCaseForPointLoads(
                    this.Services.Viewports.ActiveEditor?.EditorContext,
                    PointLoadContext);
            }
            RefreshAllProperties();

            // Activate sets the child's IsActive, reloads the context's load values and refreshes
            // its ViewportRenderOptions binding.
            PropertiesEditor.Activate();

            // Point-load display options are forced only when the active viewport is a model
            // editor viewport.
            ViewportInterface ed = Services.Viewports.ActiveViewport as ViewportInterface;
            if (ed != null)
            {
                ViewModels.DisplayOptions.ForcedDisplayOptionsHelper.ForceDisplayOptions(ed.EditorContext
                    .RenderOptions, this.Services.Renderer, ViewModels.DisplayOptions.ScopeType.PointLoads, true);
            }
        }

        protected override void InvalidateCommands()
        {
            base.InvalidateCommands();

            GoToPreviousLoadCommand.InvalidateCanExecute();
            GoToNextLoadCommand.InvalidateCanExecute();
        }

        protected override void OnViewInitialized(IPointLoadPanelView view)
        {
            base.OnViewInitialized(view);

            // The child subscribes to the same PointLoadContext whose SelectedLoadCase the
            // navigation commands set.
            PropertiesEditor = new PointLoadPropertiesEditorViewModel(Services, PointLoadContext);

            view.LoadCasesIsEnabledChanged += PropertiesEditor.View_LoadCasesIsEnabledChanged;
            view.BindingValidationOccurred += (s, e) => this.HandleBindingValidationError(e);

            // Loads selection changes go both to the child, where they re-validate the selected
            // load case through HandleModelChange, and to this panel to re-evaluate the commands.
            view.LoadsSelectionChanged += PropertiesEditor.View_LoadCasesIsEnabledChanged;
            view.LoadsSelectionChanged += View_LoadsSelectionChanged;
        }

        private void Project_ModelChanged(object sender, Mats.Core.Application.ModelChangedEventArgs e)
        {
            // Undo and redo leave the context as is; any other model change sets
            // ReplaceExistingLoad and resets the values with false.
            if (e.IsUndoRedo == false)
            {
                PointLoadContext.ReplaceExistingLoad = true;
                PointLoadContext.ResetLoadValues(false);
            }
        }

        private void View_LoadsSelectionChanged(object sender, EventArgs e)
        {
            InvalidateCommands();
        }

        private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateCommands();
        }

        #region GoToPreviousLoadCommand

        private bool MyCanExecuteGoToPreviousLoadCommand(object parameter)
        {
            if (Project.Model == null)
            {
                return false;
            }

            int index = Project.Model.LoadCaseDefinitions.IndexOf(PointLoadContext.SelectedLoadCase);
            // With cases [A, B, C]: B has index 1 and enables the command, A has 0 and disables
            // it; a not-found index of -1 disables it too.
            return index > 0;
        }

        private void MyExecuteGoToPreviousLoadCommand(object parameter)
        {
            int index = Project.Model.LoadCaseDefinitions.IndexOf(PointLoadContext.SelectedLoadCase);
            // The guard is repeated so that index - 1 stays in range if the command runs on stale
            // CanExecute state.
            if (index > 0)
            {
                PointLoadContext.SelectedLoadCase =
                    Project.Model.LoadCaseDefinitions[index - 1];
            }
        }

        #endregion

        #region GoToNextLoadCommand

        private bool MyCanExecuteGoToNextLoadCommand(object parameter)
        {
            if (Project.Model == null)
            {
                return false;
            }

            int index = Project.Model.LoadCaseDefinitions.IndexOf(PointLoadContext.SelectedLoadCase);
            // With 3 cases the test is index < 2, so A and B enable it and C does not; a not-found
            // -1 enables it on a non-empty list and execution then picks the first case, while an
            // empty list gives -1 < -1, which is false.
            return index < (Project.Model.LoadCaseDefinitions.Count - 1);
        }

        private void MyExecuteGoToNextLoadCommand(object parameter)
        {
            int index = Project.Model.LoadCaseDefinitions.IndexOf(PointLoadContext.SelectedLoadCase);
            // Same bound as CanExecute, so index + 1 is at most Count - 1.
            if (index < (Project.Model.LoadCaseDefinitions.Count - 1))
            {
                PointLoadContext.SelectedLoadCase =
                    Project.Model.LoadCaseDefinitions[index + 1];
            }
        }

        #endregion
    }
}
