/*
 * View model for the grid editor panel. It holds the scope toolbar, the horizontal and vertical
 * grid-line editors, a grid-scoped display options popup, and the panel's commands. The boolean
 * and size properties read and write the render options of whichever viewport is active at that
 * moment. A change commits or cancels any in-place edit, redraws the whole scene, and then raises
 * PropertyChanged. Activate and Deactivate are called by the host when the panel is shown or
 * hidden, and each runs its steps in a fixed order. Import and export are queued on the
 * application thread, and their failures are reported through the shared error handler.
 */
using System;

using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Grid.Tools;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using MeldaZa.Products.Mats.Viewports.API;

using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Grid
{
    /// <summary>
    /// Exposes the child editors and commands as properties so the bound view can reach them. It
    /// owns no grid data itself.
    /// </summary>
    internal sealed class GridEditorPanelViewModel : MatsViewModelBase<IGridEditorPanelView>,
        IGridEditorPanelViewModel
    {
        /// <summary>
        /// Dialog view model that the Generate Grid command opens.
        /// </summary>
        private readonly IGridGeneratorViewModel gridGenerator;
        /// <summary>
        /// Used only by the Open Settings command, to show the general grid settings page.
        /// </summary>
        private readonly ISettingsWindowViewModel settingsWindowViewModel;
        /// <summary>
        /// Carries out the grid import and export behind the two commands.
        /// </summary>
        private readonly IImportExportService importExportService;

        /// <summary>
        /// Validates the dependencies, creates the commands, and subscribes to the toolbar's
        /// ToolActivated event. The popup is created here, so each panel instance owns one display
        /// options popup scoped to grids.
        /// </summary>
        public GridEditorPanelViewModel(Lazy<IGridEditorPanelView> view, IViewModelServices services,
            IGridEditorScopeToolbarManager toolbarManager, IGridLinesEditorHorizontalViewModel horizontalGridEditor,
            IGridLinesEditorVerticalViewModel verticalGridEditor,
            IGridGeneratorViewModel gridGenerator, ISettingsWindowViewModel settingsWindowViewModel,
            IDisplayOptionsViewModelFactory displayOptionsViewModelFactory,
            IImportExportService importExportService)
            : base(view, services)
        {
            var displayService
                = displayOptionsViewModelFactory ?? throw new ArgumentNullException(nameof(displayOptionsViewModelFactory));

            this.importExportService = importExportService ?? throw new ArgumentNullException(
                                           nameof(importExportService));

            this.gridGenerator = gridGenerator ?? throw new ArgumentNullException(nameof(gridGenerator));

            this.settingsWindowViewModel = settingsWindowViewModel;

            Toolbar = toolbarManager ?? throw new ArgumentNullException(nameof(toolbarManager));
            HorizontalGridEditor = horizontalGridEditor ?? throw new ArgumentNullException(nameof(horizontalGridEditor));
            VerticalGridEditor = verticalGridEditor ?? throw new ArgumentNullException(nameof(verticalGridEditor));
            DisplayOptionsPopup = displayService.Create(ScopeType.Grids);

            AddGridLineCommand = new DelegateCommand(MyExecuteAddGridLineCommand);
            GenerateGridCommand = new DelegateCommand(MyExecuteGenerateGridCommand);
            // The CanExecute delegate always returns true, so the button is never disabled by this
            // view model.
            ExportGridCommand = new DelegateCommand(MyExecuteExportGridCommand, MyCanExecuteExportGridCommand);
            ImportGridCommand = new DelegateCommand(MyExecuteImportGridCommand, MyCanExecuteImportGridCommand);
            OpenSettingsCommand = new DelegateCommand(MyExecuteOpenSettingsCommand);

            // Lets the panel react when the Select tool becomes active, by clearing the grid
            // selections.
            Toolbar.ToolActivated += Toolbar_ToolActivated;
        }

        public IGridEditorScopeToolbarManager Toolbar { get; }

        public IGridLinesEditorHorizontalViewModel HorizontalGridEditor { get; }

        public IGridLinesEditorVerticalViewModel VerticalGridEditor { get; }

        public IDisplayOptionsViewModel DisplayOptionsPopup { get; }

        public Telerik.Windows.Controls.DelegateCommand AddGridLineCommand { get; }

        public Telerik.Windows.Controls.DelegateCommand GenerateGridCommand { get; }

        public Telerik.Windows.Controls.DelegateCommand ImportGridCommand { get; }

        public Telerik.Windows.Controls.DelegateCommand ExportGridCommand { get; }

        public Telerik.Windows.Controls.DelegateCommand OpenSettingsCommand { get; }

        public bool ShowLabels
        {
            get
            {
                return ViewportRenderOptions.ShowGridLabels;
            }
            set
            {
                // Only a real change goes further. A binding that writes back the same value
                // therefore never causes a commit/cancel of the current edit or a full redraw.
                if (ViewportRenderOptions.ShowGridLabels != value)
                {
                    ViewportRenderOptions.ShowGridLabels = value;
                    OnRenderOptionsChanged();
                    RaisePropertyChanged(nameof(ShowLabels));
                }
            }
        }

        public double LabelSize
        {
            get
            {
                return ViewportRenderOptions.LabelSize;
            }
            set
            {
                // Exact double comparison: any difference, however small, counts as a change and
                // triggers a redraw.
                if (ViewportRenderOptions.LabelSize != value)
                {
                    ViewportRenderOptions.LabelSize = value;
                    OnRenderOptionsChanged();
                    RaisePropertyChanged(nameof(LabelSize));
                }
            }
        }

        public bool HideModel
        {
            get
            {
                return ViewportRenderOptions.HideModel;
            }
            set
            {
                if (ViewportRenderOptions.HideModel != value)
                {
                    ViewportRenderOptions.HideModel = value;
                    OnRenderOptionsChanged();
                    RaisePropertyChanged(nameof(HideModel));
                }
            }
        }

        public bool ShowUnits
        {
            get
            {
                return ViewportRenderOptions.ShowUnits;
            }
            set
            {
                if (ViewportRenderOptions.ShowUnits != value)
                {
                    ViewportRenderOptions.ShowUnits = value;
                    OnRenderOptionsChanged();
                    RaisePropertyChanged(nameof(ShowUnits));
                }
            }
        }

        public bool ShowDimensions
        {
            get
            {
                return ViewportRenderOptions.ShowGridDimensions;
            }
            set
            {
                if (ViewportRenderOptions.ShowGridDimensions != value)
                {
                    ViewportRenderOptions.ShowGridDimensions = value;
                    OnRenderOptionsChanged();
                    RaisePropertyChanged(nameof(ShowDimensions));
                }
            }
        }

        /// <summary>
        /// Read again on every access rather than cached, so after the active viewport changes,
        /// these properties reflect the new viewport. The direct cast throws InvalidCastException
        /// if the active viewport is not an IModelEditorViewport.
        /// </summary>
        private MatsRenderOptions ViewportRenderOptions
        {
            get
            {
                return ((IModelEditorViewport)Services.Viewports.ActiveViewport).EditorContext.RenderOptions;
            }
        }

        /// <summary>
        /// Unlike ViewportRenderOptions, this uses a safe cast and yields null when the active
        /// viewport is not a model editor viewport.
        /// </summary>
        private IEditorContext EditorContext
        {
            get
            {
                return (Services.Viewports.ActiveViewport as IModelEditorViewport)?.EditorContext;
            }
        }

        /// <summary>
        /// Sets up the panel when it is shown. The toolbar and line editors are activated first.
        /// RefreshAllProperties then makes the bound controls re-read the active viewport's render
        /// options. Finally the viewport is switched to its regular view, its built-in tool is
        /// turned off, and the grid display options are forced on the renderer.
        /// </summary>
        public void Activate()
        {
            Toolbar.Activate();

            Services.GuiController.StatusBar.RefreshLastCurrentCoordinate();

            ActivateSelectedPanel();

            RefreshAllProperties();

            SetActiveViewportToRegularView();

            TurnOffActiveViewportBuiltInTool();

            ForcedDisplayOptionsHelper.ForceDisplayOptions(ViewportRenderOptions, Services.Renderer, ScopeType.Grids, true);
        }

        /// <summary>
        /// Resolves any in-progress in-place edit before the toolbar and both line editors are told
        /// the panel is going away.
        /// </summary>
        public void Deactivate()
        {
            Services.MouseAndKeyboard.CommitOrCancelEdition(View, true);

            Toolbar.Deactivate();

            VerticalGridEditor.OnPanelDeactivated();
            HorizontalGridEditor.OnPanelDeactivated();
        }

        public void CancelTools()
        {
            // Delegates to the toolbar, which cancels whatever tool is active.
            Toolbar.CancelTool();
        }

        private void Toolbar_ToolActivated(object sender, ToolEventArgs e)
        {
            // Acts only when the tool is the Select tool and it is now selected. All grid
            // selections are dropped, including the last selection for both horizontal and
            // vertical lines and the selected rows in both line editors.
            if (e.Tool == Toolbar.SelectWrapper && e.Tool.IsSelected)
            {
                EditorContext.Selection.Grid.ClearSelectedObjects();
                EditorContext.Selection.Grid.ClearLastSelection(horizontal: true);
                EditorContext.Selection.Grid.ClearLastSelection(horizontal: false);

                VerticalGridEditor.ClearSelectedItem();
                HorizontalGridEditor.ClearSelectedItem();
            }
        }

        private void CommitOrCancelEdit()
        {
            Services.MouseAndKeyboard.CommitOrCancelEdition(View, true);
        }

        private void OnRenderOptionsChanged()
        {
            // The edit is resolved before redrawing so that the redraw does not show a
            // half-finished value.
            CommitOrCancelEdit();
            RefreshGrid();
        }

        private void RefreshGrid()
        {
            Services.Renderer.RedrawAll(true, true);
        }

        private void ActivateSelectedPanel()
        {
            // Both editors are always activated together, vertical first.
            VerticalGridEditor.ActivatePanel(true);
            HorizontalGridEditor.ActivatePanel(true);
        }

        private void MyExecuteOpenSettingsCommand(object parameter)
        {
            settingsWindowViewModel.Show(ProjectDataType.ApplicationSettingsGeneralGrids);
        }

        private bool MyCanExecuteImportGridCommand(object parameter)
        {
            return true;
        }

        private void MyExecuteImportGridCommand(object parameter)
        {
            // The import is posted to the application thread rather than run inside the command.
            // Exceptions are caught inside the lambda because they occur after the command has
            // returned. After a successful import, the properties are refreshed and the scene
            // redrawn so the panel shows the imported grids.
            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                try
                {
                    importExportService.Import(ImportType.Grids);
                    RefreshAllProperties();
                    RefreshGrid();
                }
                catch (Exception exception)
                {
                    // Access-denied failures get the dedicated "could not open the file" message,
                    // and the handler stops there. Any other exception falls through to the
                    // generic unexpected-error handler.
                    if (Services.ErrorsHandler.TryHandleUnauthorizedAccessException(Strings.StringCouldNotOpenTheFile
                        .Dot(), exception, Strings.StringImport))
                    {
                        return;
                    }

                    Services.ErrorsHandler.HandleUnexpectedException(exception, Strings.StringImport);
                }
            });
        }

        private bool MyCanExecuteExportGridCommand(object parameter)
        {
            return true;
        }

        private void MyExecuteExportGridCommand(object parameter)
        {
            // Same deferred pattern as import, but no refresh or redraw follows the export.
            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                try
                {
                    importExportService.Export(ExportType.Grids);
                }
                catch (Exception exception)
                {
                    // Mirrors the import path, with the "could not save the file" message and the
                    // Export caption.
                    if (Services.ErrorsHandler.TryHandleUnauthorizedAccessException(Strings.StringCouldNotSaveTheFile
                        .Dot(), exception, Strings.StringExport))
                    {
                        return;
                    }

                    Services.ErrorsHandler.HandleUnexpectedException(exception, Strings.StringExport);
                }
            });
        }

        private void MyExecuteGenerateGridCommand(object parameter)
        {
            // Only the add-vertical-line tool is checked before the generator dialog opens.
            if (Toolbar.ActiveTool == Toolbar.AddVerticalWrapper)
            {
                // Reset the tool, in case we are currently creating a new line.
                Toolbar.ActivateTool(Toolbar.AddVerticalWrapper);
            }

            gridGenerator.Show();
        }

        private void MyExecuteAddGridLineCommand(object parameter)
        {
        }
    }
}
