/*
 * View model for the columns editor panel, holding the scope toolbar, a display-options popup
 * built for the Columns scope, and two commands that step through the column text categories. The
 * text settings read and write the render options of whichever viewport is currently active, and
 * every real change redraws that viewport and refreshes command states. ColumnsEditorScope drives
 * Activate and Deactivate, while the properties editor view model is created only once the view
 * has been initialized. Until then PropertiesEditor is null.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.ViewModels;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Viewports.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Columns
{
    /// <summary>
    /// Class <see cref="ColumnsEditorPanelViewModel"/> is the view-model class for the ColumnsEditorPanelView class.
    /// </summary>
    internal sealed class ColumnsEditorPanelViewModel
         : MatsViewModelBase<API.IColumnsEditorPanelView>, API.IColumnsEditorPanelViewModel
    {
        /// <summary>
        /// Passed into each ColumnPropertiesEditorViewModel created in OnViewInitialized.
        /// </summary>
        private readonly IDefinitionsMainViewModel definitionsMainViewModel;
        /// <summary>
        /// Null until OnViewInitialized runs, which is why Activate and Deactivate use
        /// null-conditional calls on PropertiesEditor.
        /// </summary>
        private ColumnPropertiesEditorViewModel propertiesEditor;

        public ColumnsEditorPanelViewModel(
            Lazy<API.IColumnsEditorPanelView> view,
            IViewModelServices services,
            API.IColumnsEditorScopeToolbarManager toolbarManager,
            IDisplayOptionsViewModelFactory displayOptionsViewModelFactory,
            IDefinitionsMainViewModel definitionsMainViewModel)
            : base(view, services)
        {
            Toolbar = toolbarManager ?? throw new ArgumentNullException(nameof(toolbarManager));
            this.definitionsMainViewModel = definitionsMainViewModel ?? throw new ArgumentNullException(nameof(definitionsMainViewModel));

            if (displayOptionsViewModelFactory == null)
            {
                throw new ArgumentNullException(nameof(displayOptionsViewModelFactory));
            }

            // The popup is created once, per panel instance, for the Columns scope.
            DisplayOptionsPopup = displayOptionsViewModelFactory.Create(ScopeType.Columns);

            // Both commands take can-execute predicates that are re-evaluated by the
            // InvalidateCommands override.
            GoToPreviousCategoryCommand = new DelegateCommand(
                MyExecuteGoToPreviousCategoryCommand,
                MyCanExecuteGoToPreviousCategoryCommand);

            GoToNextCategoryCommand = new DelegateCommand(
                MyExecuteGoToNextCategoryCommand,
                MyCanExecuteGoToNextCategoryCommand);
        }

        #region Public API

        public API.IColumnsEditorScopeToolbarManager Toolbar { get; }

        public IDisplayOptionsViewModel DisplayOptionsPopup { get; }

        public DelegateCommand GoToNextCategoryCommand { get; }

        public DelegateCommand GoToPreviousCategoryCommand { get; }

        #region Show Columns 'Texts' Display Option ...

        public bool ShowColumnsTexts
        {
            get => ViewportRenderOptions.ShowColumnLabels;
            // Writes, redraws and notifies only when the value actually differs, so setting the
            // same value twice causes no extra redraw.
            set
            {
                if (ViewportRenderOptions.ShowColumnLabels != value)
                {
                    ViewportRenderOptions.ShowColumnLabels = value;

                    OnRenderOptionsChanged();
                    RaisePropertyChanged(nameof(ShowColumnsTexts));
                }
            }
        }

        /// <summary>
        /// The ordered list the previous/next commands walk; the current position is found by
        /// matching SelectedColumnTextCategory against each item's Value.
        /// </summary>
        public ObservableCollection<ComboItem<ObjectTextCategory>> ColumnTextCategories =>
            MatsRenderOptions.ColumnTextCategories;

        public ObjectTextCategory SelectedColumnTextCategory
        {
            get => ViewportRenderOptions.SelectedColumnTextCategory;
            set
            {
                if (ViewportRenderOptions.SelectedColumnTextCategory != value)
                {
                    ViewportRenderOptions.SelectedColumnTextCategory = value;

                    OnRenderOptionsChanged();
                    RaisePropertyChanged(nameof(SelectedColumnTextCategory));
                }
            }
        }

        /// <summary>
        /// Re-read on each access so it always follows the currently active viewport; the cast
        /// requires that viewport to be an IModelEditorViewport, which
        /// ColumnsEditorScope.CanActivate checks before activation.
        /// </summary>
        private MatsRenderOptions ViewportRenderOptions
            => ((IModelEditorViewport)Services.Viewports.ActiveViewport).EditorContext.RenderOptions;

        #endregion

        public ColumnPropertiesEditorViewModel PropertiesEditor
        {
            get => propertiesEditor;
            private set
            {
                if (!ReferenceEquals(propertiesEditor, value))
                {
                    propertiesEditor = value;
                    RaisePropertyChanged(nameof(PropertiesEditor));
                }
            }
        }

        public void Activate()
        {
            // The view is initialized before anything else so that the toolbar and properties
            // editor act on a built panel.
            InitializeView();

            Services.GuiController.StatusBar.RefreshLastCurrentCoordinate();

            Toolbar.Activate();

            // The add-column tool is the one selected whenever the panel is activated.
            Toolbar.ActivateTool(Toolbar.AddColumnWrapper);

            PropertiesEditor?.Activate();

            InvalidateCommands();
            SetActiveViewportToRegularView();
            TurnOffActiveViewportBuiltInTool();

            RefreshAllProperties();

            // Applies the display options forced for the Columns scope to the active viewport's
            // render options once everything else is set up.
            ForcedDisplayOptionsHelper.ForceDisplayOptions(
                ViewportRenderOptions,
                Services.Renderer,
                ScopeType.Columns,
                true);
        }

        public void Deactivate()
        {
            // Any pending edit is committed or cancelled first, so it is not left open after the
            // toolbar and properties editor are deactivated.
            Services.MouseAndKeyboard.CommitOrCancelEdition(View, true);

            InitializeView();

            Toolbar.Deactivate();

            PropertiesEditor?.Deactivate();
        }

        public void CancelTools()
        {
            Toolbar.CancelTool();
        }
        #endregion

        #region Overriding API ...

        /// <summary>
        /// Extends the base refresh so the category buttons enable or disable as the selection
        /// reaches either end of the list.
        /// </summary>
        protected override void InvalidateCommands()
        {
            base.InvalidateCommands();

            GoToNextCategoryCommand.InvalidateCanExecute();
            GoToPreviousCategoryCommand.InvalidateCanExecute();
        }

        #endregion

        #region Overriding API for working with the 'View'
        protected override void OnViewInitialized(API.IColumnsEditorPanelView view)
        {
            base.OnViewInitialized(view);

            // A new properties editor view model is bound each time the view is initialized, and
            // the setter raises a change only when the reference differs.
            PropertiesEditor = new ColumnPropertiesEditorViewModel(Services, definitionsMainViewModel, View.PropertiesEditor);
        }

        #endregion

        #region Private methods
        private bool MyCanExecuteGoToPreviousCategoryCommand(object parameter)
        {
            // First throws if no item matches the selected category; the can-execute result is
            // true only when a previous item exists, so with three categories and the selection at
            // index 0 the command is disabled.
            int index = ColumnTextCategories.IndexOf(
                ColumnTextCategories.First(item => item.Value == SelectedColumnTextCategory));

            return index > 0;
        }

        private void MyExecuteGoToPreviousCategoryCommand(object parameter)
        {
            int index = ColumnTextCategories.IndexOf(
                ColumnTextCategories.First(item => item.Value == SelectedColumnTextCategory));

            // The bounds check is repeated here so a stale enabled state cannot step before index
            // 0.
            if (index > 0)
            {
                SelectedColumnTextCategory = ColumnTextCategories[index - 1].Value;
            }
        }

        private bool MyCanExecuteGoToNextCategoryCommand(object parameter)
        {
            int index = ColumnTextCategories.IndexOf(
                ColumnTextCategories.First(item => item.Value == SelectedColumnTextCategory));

            // With three categories, Count - 1 is 2, so at index 2 the test 2 < 2 fails and the
            // next command is disabled.
            return index < ColumnTextCategories.Count - 1;
        }

        private void MyExecuteGoToNextCategoryCommand(object parameter)
        {
            int index = ColumnTextCategories.IndexOf(
                ColumnTextCategories.First(item => item.Value == SelectedColumnTextCategory));

            // Setting SelectedColumnTextCategory goes through its setter, which redraws and
            // refreshes both commands.
            if (index < ColumnTextCategories.Count - 1)
            {
                SelectedColumnTextCategory = ColumnTextCategories[index + 1].Value;
            }
        }

        /// <summary>
        /// Redraws the active viewport's nodes and assignments, then refreshes command states so
        /// the category buttons match the new selection.
        /// </summary>
        private void OnRenderOptionsChanged()
        {
            ((IModelEditorViewport)Services.Viewports.ActiveViewport).Renderer.RedrawNodesAndAssignments();
            InvalidateCommands();
        }
        #endregion
    }
}
