/*
 * Backs the area-load panel: it exposes the area-load add-mode context, a display options popup
 * scoped to area loads, and previous/next commands that move the context's selected load case
 * along the model's load case definitions. The properties editor child is created only in
 * OnViewInitialized, so it stays null until the view exists. Activation re-syncs the viewport
 * selection and forces area-load display options. Any model change that is not an undo or redo
 * resets the entered values. Selection changes in the view and undo manager property changes
 * re-evaluate the two commands.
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


    internal sealed class AreaLoadPanelViewModel :
        MatsViewModelBase<IAreaLoadPanelView>
          , IAreaLoadPanelViewModel
    {
        /// <summary>
        /// Used only in OnActivated, to invalidate the selection state of the active editor context
        /// when the panel is shown.
        /// </summary>
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        /// <summary>
        /// Backing field for PropertiesEditor; null until OnViewInitialized builds the editor for
        /// the view.
        /// </summary>
        private AreaLoadPropertiesEditorViewModel propertiesEditor;


        public AreaLoadPanelViewModel(
            Lazy<IAreaLoadPanelView> view,
            IViewModelServices services,
            IAreaLoadEditorContextAddMode areaLoadContext,
            IContextsSelectStateInvalidator contextsSelectStateInvalidator,
            IDisplayOptionsViewModelFactory displayOptionsViewModelFactory)
            : base(view, services)
        {
            IDisplayOptionsViewModelFactory factory
                = displayOptionsViewModelFactory
                ?? throw new ArgumentNullException(nameof(displayOptionsViewModelFactory));

            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            this.AreaLoadContext = areaLoadContext ?? throw new ArgumentNullException(nameof(areaLoadContext));
            this.GoToNextLoadCommand = new DelegateCommand(
                this.MyExecuteGoToNextLoadCommand, this.MyCanExecuteGoToNextLoadCommand);
            this.GoToPreviousLoadCommand = new DelegateCommand(
                this.MyExecuteGoToPreviousLoadCommand, this.MyCanExecuteGoToPreviousLoadCommand);

            // Any property change on the undo manager re-evaluates the navigation commands through
            // InvalidateCommands.
            this.UndoManager.PropertyChanged += this.UndoManager_PropertyChanged;

            this.DisplayOptionsPopup = factory.Create(ViewModels.DisplayOptions.ScopeType.AreaLoads);

            Project.ModelChanged += this.Project_ModelChanged;
        }


        public IAreaLoadEditorContextAddMode AreaLoadContext { get; }

        public IDisplayOptionsViewModel DisplayOptionsPopup { get; }

        public DelegateCommand GoToPreviousLoadCommand { get; }

        public DelegateCommand GoToNextLoadCommand { get; }

        public AreaLoadPropertiesEditorViewModel PropertiesEditor
        {
            get => this.propertiesEditor;
            private set 
            {
                // PropertyChanged is raised only when a different instance is assigned, so
                // assigning the same editor again causes no rebinding.
                if (this.propertiesEditor != value)
                {
                    this.propertiesEditor = value;
                    this.RaisePropertyChanged(nameof(this.PropertiesEditor));
                }
            }
        }

        public void OnDeactivated()
        {
            // Null-conditional because the panel can be deactivated before its view was
            // initialized and the editor created.
            PropertiesEditor?.Deactivate();
        }

        public void OnActivated()
        {
            InitializeView();
            // The selection is invalidated and redrawn only when load cases exist and the active
            // viewport is a model editor viewport.
            if (this.Project.Model.LoadCaseDefinitions.Any() && this.Services.Viewports.ActiveEditor != null)
            {
                // Invalidates the selection state held for the active editor context, then redraws
                // nodes and assignments in the active viewport so the display matches it.
                this.contextsSelectStateInvalidator.Invalidate(this.Services.Viewports.ActiveEditor.EditorContext, false);
                ((Viewports.API.IModelEditorViewport)this.Services.Viewports.ActiveViewport).Renderer
                    .RedrawNodesAndAssignments();
            }
            // Bound properties are refreshed before the child editor is activated; the editor is
            // still null-checked because it exists only after OnViewInitialized.
            RefreshAllProperties();
            PropertiesEditor?.Activate();

            // For any viewport type other than a model editor viewport the as-cast gives null and
            // the display options are not forced.
            ViewportInterface ed = Services.Viewports.ActiveViewport as ViewportInterface;
            if (ed != null)
            {
                ViewModels.DisplayOptions.ForcedDisplayOptionsHelper.ForceDisplayOptions(ed.EditorContext.RenderOptions, this.Services.Renderer, ViewModels.DisplayOptions.ScopeType.AreaLoads,true);
            }
        }
        
        protected override void InvalidateCommands()
        {
            base.InvalidateCommands();

            GoToPreviousLoadCommand.InvalidateCanExecute();
            GoToNextLoadCommand.InvalidateCanExecute();
        }

        protected override void OnViewInitialized(IAreaLoadPanelView view)
        {
            base.OnViewInitialized(view);

            // A new properties editor is created each time the view is initialized, bound to the
            // same area-load context; the setter raises PropertyChanged for the view's binding.
            PropertiesEditor = new AreaLoadPropertiesEditorViewModel(Services, AreaLoadContext);

            view.LoadCasesIsEnabledChanged += PropertiesEditor.View_LoadCasesIsEnabledChanged;
            view.BindingValidationOccurred += (s, e) => this.HandleBindingValidationError(e);

            // Loads selection changes go both to the child editor's handler and to this panel's
            // View_LoadsSelectionChanged, which re-evaluates the navigation commands.
            view.LoadsSelectionChanged += PropertiesEditor.View_LoadCasesIsEnabledChanged;
            view.LoadsSelectionChanged += View_LoadsSelectionChanged;
        }
        
        private void Project_ModelChanged(object sender, Mats.Core.Application.ModelChangedEventArgs e)
        {
            // Undo and redo leave the context untouched; every other model change switches it to
            // replacing an existing load and resets its values with false.
            if (e.IsUndoRedo == false)
            {
                AreaLoadContext.ReplaceExistingLoad = true;
                AreaLoadContext.ResetLoadValues(false);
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

            int index = Project.Model.LoadCaseDefinitions.IndexOf(AreaLoadContext.SelectedLoadCase);
            // Enabled only when the selected case is after the first definition: with cases [A, B,
            // C], B gives index 1 and enables it, A gives 0 and disables it, and a not-found index
            // of -1 also disables it.
            return index > 0;
        }

        private void MyExecuteGoToPreviousLoadCommand(object parameter)
        {
            int index = Project.Model.LoadCaseDefinitions.IndexOf(AreaLoadContext.SelectedLoadCase);
            // The CanExecute guard is repeated so that index - 1 stays inside the list if the
            // command runs on stale state.
            if (index > 0)
            {
                AreaLoadContext.SelectedLoadCase =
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

            int index = Project.Model.LoadCaseDefinitions.IndexOf(AreaLoadContext.SelectedLoadCase);
            // With 3 cases the test is index < 2, so A and B enable it and C does not; a not-found
            // -1 enables it on a non-empty list and execution then selects the first definition,
            // while an empty list gives -1 < -1, which is false.
            return index < (Project.Model.LoadCaseDefinitions.Count - 1);
        }

        private void MyExecuteGoToNextLoadCommand(object parameter)
        {
            int index = Project.Model.LoadCaseDefinitions.IndexOf(AreaLoadContext.SelectedLoadCase);
            // Same bound as CanExecute, so index + 1 is at most Count - 1.
            if (index < (Project.Model.LoadCaseDefinitions.Count - 1))
            {
                AreaLoadContext.SelectedLoadCase =
                    Project.Model.LoadCaseDefinitions[index + 1];
            }
        }

        #endregion
    }
}
