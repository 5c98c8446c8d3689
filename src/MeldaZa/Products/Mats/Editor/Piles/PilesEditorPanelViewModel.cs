/*
 * View model for the piles editor panel. It holds the scope toolbar, a piles display-options popup
 * and a properties editor that is created once the view is initialised. Pile label visibility and
 * the label category are not stored here. They are read and written directly on the active
 * viewport's render options, and each change redraws nodes and assignments and re-evaluates the
 * previous/next category commands. Activate and Deactivate call InitializeView before touching
 * PropertiesEditor, which is only assigned in OnViewInitialized.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Piles.Tools;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Viewports.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Piles
{
    internal sealed class PilesEditorPanelViewModel : MatsViewModelBase<IPilesEditorPanelView>, 
        ICancellableEditorPanelViewModel, IPilesEditorPanelViewModel
    {
        private readonly IDefinitionsMainViewModel definitionsMainViewModel;

        private PilePropertiesEditorViewModel propertiesEditor;

        public PilesEditorPanelViewModel(
            Lazy<IPilesEditorPanelView> view,
            IViewModelServices services, IPilesEditorScopeToolbarManager toolbarManager,
            IDefinitionsMainViewModel definitionsMainViewModel, IDisplayOptionsViewModelFactory displayOptionsViewModelFactory ) :
            base( view, services )
        {
            // The factory, the toolbar manager and the definitions view model are checked here;
            // the view and services go to the base unchecked. The popup is created once, for the
            // piles scope.
            var factory = displayOptionsViewModelFactory ?? throw new ArgumentNullException( nameof(displayOptionsViewModelFactory) );
            this.Toolbar = toolbarManager ?? throw new ArgumentNullException( nameof(toolbarManager) );
            this.definitionsMainViewModel = definitionsMainViewModel ??
                                            throw new ArgumentNullException( nameof(definitionsMainViewModel) );
            this.DisplayOptionsPopup = factory.Create( ScopeType.Piles );

            // The can-execute state of both commands is refreshed only through InvalidateCommands.
            this.GoToPreviousCategoryCommand = new DelegateCommand( this.MyExecuteGoToPreviousCategoryCommand,
                this.MyCanExecuteGoToPreviousCategoryCommand );
            this.GoToNextCategoryCommand = new DelegateCommand( this.MyExecuteGoToNextCategoryCommand,
                this.MyCanExecuteGoToNextCategoryCommand );
        }

        public IPilesEditorScopeToolbarManager Toolbar { get; }

        public IDisplayOptionsViewModel DisplayOptionsPopup { get; }

        public DelegateCommand GoToNextCategoryCommand { get; }

        public DelegateCommand GoToPreviousCategoryCommand { get; }

        /// <summary>
        /// There is no backing field, so switching the active viewport changes the value reported
        /// here. The equality guard avoids a redraw when nothing changed.
        /// </summary>
        public bool ShowPilesTexts
        {
            get => ViewportRenderOptions.ShowPileLabels;
            set
            {
                if( ViewportRenderOptions.ShowPileLabels != value )
                {
                    ViewportRenderOptions.ShowPileLabels = value;
                    this.OnRenderOptionsChanged();
                    RaisePropertyChanged( nameof(this.ShowPilesTexts) );
                }
            }
        }

        /// <summary>
        /// This list comes from MatsRenderOptions itself rather than from a viewport. Its order
        /// defines what counts as the previous and next category.
        /// </summary>
        public ObservableCollection<ComboItem<ObjectTextCategory>> PileTextCategories =>
            MatsRenderOptions.PileTextCategories;

        public ObjectTextCategory SelectedPileTextCategory
        {
            get => ViewportRenderOptions.SelectedPileTextCategory;
            set
            {
                if( ViewportRenderOptions.SelectedPileTextCategory != value )
                {
                    ViewportRenderOptions.SelectedPileTextCategory = value;
                    this.OnRenderOptionsChanged();
                    RaisePropertyChanged( nameof(this.SelectedPileTextCategory) );
                }
            }
        }

        public PilePropertiesEditorViewModel PropertiesEditor
        {
            get => this.propertiesEditor;
            private set
            {
                if( this.propertiesEditor != value )
                {
                    this.propertiesEditor = value;
                    RaisePropertyChanged( nameof(this.PropertiesEditor) );
                }
            }
        }

        /// <summary>
        /// The hard cast throws InvalidCastException when the active viewport is not an
        /// IModelEditorViewport. PilesEditorScope.CanActivate checks for that type before
        /// activation.
        /// </summary>
        private MatsRenderOptions ViewportRenderOptions =>
            ((IModelEditorViewport)Services.Viewports.ActiveViewport).EditorContext.RenderOptions;

        /// <summary>
        /// Once the view is initialised, the toolbar is activated with the add tool selected.
        /// Commands and properties are refreshed only after the properties editor is active. The
        /// viewport is then switched to regular view with its built-in tool off, and the piles
        /// display options are forced last.
        /// </summary>
        public void Activate()
        {
            this.InitializeView();
            Services.GuiController.StatusBar.RefreshLastCurrentCoordinate();
            this.Toolbar.Activate();
            this.Toolbar.ActivateTool( this.Toolbar.AddWrapper );
            this.PropertiesEditor.Activate();
            this.InvalidateCommands();
            this.RefreshAllProperties();
            this.SetActiveViewportToRegularView();
            this.TurnOffActiveViewportBuiltInTool();
            ForcedDisplayOptionsHelper.ForceDisplayOptions( this.ViewportRenderOptions, 
                Services.Renderer, ScopeType.Piles, true );
        }

        public void Deactivate()
        {
            this.InitializeView();
            // Any edit still in progress in the view is committed or cancelled before the toolbar
            // and properties editor are deactivated.
            Services.MouseAndKeyboard.CommitOrCancelEdition( View, true );
            this.Toolbar.Deactivate();
            this.PropertiesEditor.Deactivate();
        }

        public void CancelTools()
        {
            this.Toolbar.CancelTool();
        }

        protected override void OnViewInitialized( IPilesEditorPanelView view )
        {
            base.OnViewInitialized( view );
            // The editor wraps the view's embedded properties control. Assigning it through the
            // setter raises PropertyChanged so bindings pick it up.
            this.PropertiesEditor = new PilePropertiesEditorViewModel( Services,
                this.definitionsMainViewModel, this.View.PropertiesEditor )
            {
                ScrollBarVisibility = ScrollBarVisibility.Auto,
            };
        }

        protected override void InvalidateCommands()
        {
            base.InvalidateCommands();
            this.GoToNextCategoryCommand.InvalidateCanExecute();
            this.GoToPreviousCategoryCommand.InvalidateCanExecute();
        }

        /// <summary>
        /// First throws InvalidOperationException if the selected category is not in the list. With
        /// three categories and index 0 selected, previous is disabled and next is enabled; at
        /// index 2, next is disabled.
        /// </summary>
        private bool MyCanExecuteGoToPreviousCategoryCommand( object parameter )
        {
            var index = this.PileTextCategories.IndexOf(
                this.PileTextCategories.First( item => item.Value == this.SelectedPileTextCategory ) );
            return index > 0;
        }

        private void MyExecuteGoToPreviousCategoryCommand( object parameter )
        {
            var index = this.PileTextCategories.IndexOf(
                this.PileTextCategories.First( item => item.Value == this.SelectedPileTextCategory ) );
            if( index > 0 )
            {
                // Setting the category through the property redraws the viewport and refreshes
                // both commands.
                this.SelectedPileTextCategory = this.PileTextCategories[index - 1].Value;
            }
        }

        private bool MyCanExecuteGoToNextCategoryCommand( object parameter )
        {
            var index = this.PileTextCategories.IndexOf(
                this.PileTextCategories.First( item => item.Value == this.SelectedPileTextCategory ) );
            return index < this.PileTextCategories.Count - 1;
        }

        private void MyExecuteGoToNextCategoryCommand( object parameter )
        {
            var index = this.PileTextCategories.IndexOf(
                this.PileTextCategories.First( item => item.Value == this.SelectedPileTextCategory ) );
            if( index < this.PileTextCategories.Count - 1 )
            {
                this.SelectedPileTextCategory = this.PileTextCategories[index + 1].Value;
            }
        }

        /// <summary>
        /// Command states are invalidated after the redraw so that previous/next match the newly
        /// selected category.
        /// </summary>
        private void OnRenderOptionsChanged()
        {
            ((IModelEditorViewport)Services.Viewports.ActiveViewport).Renderer.RedrawNodesAndAssignments();
            this.InvalidateCommands();
        }
    }
}
