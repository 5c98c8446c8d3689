/*
 * Drives the slab editor panel, combining the scope toolbar, a properties editor view model and
 * the slab display settings held in the active viewport's render options. Activate initializes the
 * view, activates toolbar and properties editor, refreshes commands and properties, then adjusts
 * the viewport and forces the slab display options. Changing a slab display setting redraws slabs
 * and their dependencies and re-evaluates the category navigation commands.
 */
using JetBrains.Annotations;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Viewports.API;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Slabs {
    internal sealed class SlabsEditorPanelViewModel : MatsViewModelBase<ISlabsEditorPanelView>, INotifyPropertyChanged, ICancellableEditorPanelViewModel,
        ISlabsEditorPanelViewModel {
        public SlabsEditorPanelViewModel(
            [NotNull] Lazy<ISlabsEditorPanelView> view,
            [NotNull] IViewModelServices services,
            [NotNull] ISlabsEditorScopeToolbarManager toolbarManager,
            [NotNull] IAreaLoadEditorContext areaLoadEditorContext,
            [NotNull] IDefinitionsMainViewModel definitionsMainViewModel,
            [NotNull] IDisplayOptionsViewModelFactory displayOptionsViewModelFactory) : base(view, services) {
            // The discard only performs the null check before the factory is used below.
            _ = displayOptionsViewModelFactory ?? throw new ArgumentNullException(nameof(displayOptionsViewModelFactory));
            Toolbar = toolbarManager ?? throw new ArgumentNullException(nameof(toolbarManager));
            this.areaLoadEditorContext = areaLoadEditorContext;
            this.definitionsMainViewModel = definitionsMainViewModel ?? throw new ArgumentNullException(nameof(definitionsMainViewModel));
            DisplayOptionsPopup = displayOptionsViewModelFactory.Create(ScopeType.Slabs);

            GoToPreviousCategoryCommand = new DelegateCommand(MyExecuteGoToPreviousCategoryCommand, MyCanExecuteGoToPreviousCategoryCommand);
            GoToNextCategoryCommand = new DelegateCommand(MyExecuteGoToNextCategoryCommand, MyCanExecuteGoToNextCategoryCommand);
        }

        public ISlabsEditorScopeToolbarManager Toolbar { get; }

        public IDisplayOptionsViewModel DisplayOptionsPopup { get; }
        public DelegateCommand GoToNextCategoryCommand { get; }
        public DelegateCommand GoToPreviousCategoryCommand { get; }

        /// <summary>
        /// Reads and writes the active viewport's render options, so the value follows whichever
        /// viewport is active; it redraws and notifies only on a real change.
        /// </summary>
        public bool ShowSlabLabels {
            get => ViewportRenderOptions.ShowSlabLabels;
            set {
                if(ViewportRenderOptions.ShowSlabLabels != value) {
                    ViewportRenderOptions.ShowSlabLabels = value;
                    OnRenderOptionsChanged();
                    RaisePropertyChanged(nameof(ShowSlabLabels));
                }
            }
        }

        /// <summary>
        /// Lists the categories from MatsRenderOptions itself rather than from the active
        /// viewport's options.
        /// </summary>
        public ObservableCollection<ComboItem<ObjectTextCategory>> SlabTextCategories =>
            MatsRenderOptions.SlabTextCategories;

        public ObjectTextCategory SelectedSlabTextCategory {
            get => ViewportRenderOptions.SelectedSlabTextCategory;
            set {
                if(ViewportRenderOptions.SelectedSlabTextCategory != value) {
                    ViewportRenderOptions.SelectedSlabTextCategory = value;
                    OnRenderOptionsChanged();
                    RaisePropertyChanged(nameof(SelectedSlabTextCategory));
                }
            }
        }

        public SlabPropertiesEditorViewModel PropertiesEditor {
            get => propertiesEditor;
            private set {
                if(propertiesEditor != value) {
                    propertiesEditor = value;
                    RaisePropertyChanged(nameof(PropertiesEditor));
                }
            }
        }

        /// <summary>
        /// Hard cast: throws when the active viewport is not an IModelEditorViewport, which the
        /// slab scope's CanActivate checks before activation.
        /// </summary>
        private MatsRenderOptions ViewportRenderOptions =>
            ((IModelEditorViewport)Services.Viewports.ActiveViewport).EditorContext.RenderOptions;

        /// <summary>
        /// InitializeView runs first, and PropertiesEditor is only assigned in OnViewInitialized,
        /// so it stays null until the view has been initialized.
        /// </summary>
        public void Activate() {
            InitializeView();
            Toolbar.Activate();
            PropertiesEditor.Activate();
            InvalidateCommands();
            RefreshAllProperties();
            SetActiveViewportToRegularView();
            TurnOffActiveViewportBuiltInTool();
            ForcedDisplayOptionsHelper
                .ForceDisplayOptions(ViewportRenderOptions, Services.Renderer, ScopeType.Slabs, true);
        }

        public void Deactivate() {
            // Pending edits on the view are committed or cancelled before the toolbar and
            // properties editor are deactivated.
            Services.MouseAndKeyboard.CommitOrCancelEdition(View, true);
            InitializeView();
            Toolbar.Deactivate();
            PropertiesEditor.Deactivate();
        }

        public void CancelTools() => Toolbar.CancelTool();

        protected override void InvalidateCommands() {
            base.InvalidateCommands();
            GoToNextCategoryCommand.InvalidateCanExecute();
            GoToPreviousCategoryCommand.InvalidateCanExecute();
        }

        protected override void OnViewInitialized([NotNull] ISlabsEditorPanelView view) {
            base.OnViewInitialized(view);

            // Builds the properties editor against the view's embedded editor control, so it
            // exists only once the view has been initialized.
            PropertiesEditor = new SlabPropertiesEditorViewModel(Services, definitionsMainViewModel, areaLoadEditorContext, View.PropertiesEditor);
        }

        /// <summary>
        /// Each category command finds the selected category's position in SlabTextCategories;
        /// First throws when no item has the selected value.
        /// </summary>
        private bool MyCanExecuteGoToPreviousCategoryCommand(object parameter) {
            var currentCategoryIndex =
                SlabTextCategories.IndexOf(SlabTextCategories.First(item => item.Value == SelectedSlabTextCategory));
            // With three categories and the first one selected, the index is 0, so "previous" is
            // disabled while "next" (0 < 2) stays enabled.
            return currentCategoryIndex > 0;
        }

        private void MyExecuteGoToPreviousCategoryCommand(object parameter) {
            var currentCategoryIndex =
                SlabTextCategories.IndexOf(SlabTextCategories.First(item => item.Value == SelectedSlabTextCategory));
            if(currentCategoryIndex > 0) {
                // Assigning through the property triggers the redraw and command refresh, so both
                // buttons update their enabled state.
                SelectedSlabTextCategory = SlabTextCategories[currentCategoryIndex - 1].Value;
            }
        }

        private bool MyCanExecuteGoToNextCategoryCommand(object parameter) {
            var currentCategoryIndex =
                SlabTextCategories.IndexOf(SlabTextCategories.First(item => item.Value == SelectedSlabTextCategory));
            return currentCategoryIndex < SlabTextCategories.Count - 1;
        }

        private void MyExecuteGoToNextCategoryCommand(object parameter) {
            var currentCategoryIndex =
                SlabTextCategories.IndexOf(SlabTextCategories.First(item => item.Value == SelectedSlabTextCategory));
            if(currentCategoryIndex < SlabTextCategories.Count - 1) {
                SelectedSlabTextCategory = SlabTextCategories[currentCategoryIndex + 1].Value;
            }
        }

        /// <summary>
        /// Redraw happens only for an editor viewport, but the commands are always re-evaluated
        /// because the selected category may have moved.
        /// </summary>
        private void OnRenderOptionsChanged() {
            var viewportContext = Services.Viewports.ActiveViewport as IModelEditorViewport;
            if(viewportContext != null) {
                viewportContext.Renderer.RedrawSlabsAndDependencies();
            }
            InvalidateCommands();
        }

        private readonly IAreaLoadEditorContext areaLoadEditorContext;
        private readonly IDefinitionsMainViewModel definitionsMainViewModel;
        private SlabPropertiesEditorViewModel propertiesEditor;
    }
}
