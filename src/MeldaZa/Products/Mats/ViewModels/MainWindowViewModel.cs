/*
 * Acts as the view model behind the application's main window: it wires the shared command
 * service, routed keyboard commands and the editor context menu to one set of undo, redo, file,
 * reporter and settings handlers. It also keeps the window title in step with the project state.
 * Project loads come in from the message bus and from undo or redo restores. Both go through
 * HandleProjectChange, then TryLoad, then DoLoadModel, with a callback that redraws and restores
 * the viewport state once the new model is set. The constructor subscribes to service events. Show
 * hands main-window status to this view. OnViewInitialized registers the commands once the view
 * exists. The first activation closes the splash loader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Alphaleonis.Win32.Filesystem;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using ReporterStrings = MeldaZa.CoreAssets.GUI.Reporter.Core.Resources.Localization;
using Io;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model.Misc;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.FileExtensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.UnitSets;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.UI;
using MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow;
using MeldaZa.Products.Mats.Editor.Loads;
using MeldaZa.Products.Mats.Editor.Select;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using MeldaZa.Products.Mats.Views;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

namespace MeldaZa.Products.Mats.ViewModels
{
    /// <summary>
    /// Main window view model.
    /// </summary>
    /// <seealso cref="MatsViewModelBase{IMainWindow}" />
    /// <seealso cref="IMainWindowViewModel" />
    /// <seealso cref="IMementoOwner" />
    internal sealed class MainWindowViewModel : MatsViewModelBase<IMainWindow>, IMainWindowViewModel, IMementoOwner
    {
        /// <summary>
        /// When AcquireLock returns false, ExecuteUndoCommand and ExecuteRedoCommand return at
        /// once. A second undo or redo that arrives while one still holds the lock is therefore
        /// dropped rather than queued behind it.
        /// </summary>
        private readonly NonBlockingLock undoRedoNonBlockingLock = new NonBlockingLock();

        /// <summary>
        /// Checks the injected collaborators and registers this instance as the undo manager's
        /// owner, so that SaveState and RestoreState supply its mementos. It then subscribes to the
        /// events that drive title updates, command requery and project loading.
        /// </summary>
        public MainWindowViewModel(
            Lazy<IMainWindow> view,
            IViewModelServices services,
            IRibbonViewModel ribbon,
            IMatsInputFileStorageManager inputFileStorageManager,
            IStorageModelConverter storageModelConverter,
            IProjectChangesTracker projectChangesTracker,
            IReporterRunner reporterRunner,
            IStartPageViewModel startPage,
            IEditorLeftPanelViewModel editorLeftPanel,
            IEditorScopesManager editorScopesManager,
            IReporterDataProvider reporterDataProvider,
            ISettingsWindowViewModel settingsWindowViewModel,
            IPointLoadEditorContext pointLoadEditorContext,
            IEditorContextMenu editorContextMenu,
            IAreaLoadEditorContext areaLoadEditorContext,
            IPointLoadEditorContextAddMode pointLoadEditorContextAddMode,
            IAreaLoadEditorContextAddMode areaLoadEditorContextAddMode,
            IStatusBarViewModel statusBar,
            IViewportOverlayFactory overlayFactory,
            ISolverResultsService solverResultsService,
            IUnitsChangeHelper unitsChangeHelper,
            IMatsLoggerExtension loggerExtension)
            : base(view, services)
        {
            // The overlay factory is not kept in a field; it is only handed to the viewport
            // service below, so it gets its own check before anything is assigned.
            if (overlayFactory == null)
            {
                throw new ArgumentNullException(nameof(overlayFactory));
            }

            this.inputFileStorageManager = inputFileStorageManager ?? throw new ArgumentNullException(nameof(inputFileStorageManager));
            this.storageModelConverter = storageModelConverter ?? throw new ArgumentNullException(nameof(storageModelConverter));
            this.projectChangesTracker = projectChangesTracker ?? throw new ArgumentNullException(nameof(projectChangesTracker));
            this.reporterRunner = reporterRunner ?? throw new ArgumentNullException(nameof(reporterRunner));
            Ribbon = ribbon ?? throw new ArgumentNullException(nameof(ribbon));
            StartPage = startPage ?? throw new ArgumentNullException(nameof(startPage));
            this.reporterDataProvider = reporterDataProvider ?? throw new ArgumentNullException(nameof(reporterDataProvider));
            this.settingsWindowViewModel = settingsWindowViewModel ?? throw new ArgumentNullException(nameof(settingsWindowViewModel));
            this.pointLoadEditorContext = pointLoadEditorContext ?? throw new ArgumentNullException(nameof(pointLoadEditorContext));
            this.EditorLeftPanel = editorLeftPanel ?? throw new ArgumentNullException(nameof(editorLeftPanel));
            this.EditorScopesManager = editorScopesManager ?? throw new ArgumentNullException(nameof(editorScopesManager));
            this.StatusBar = statusBar ?? throw new ArgumentNullException(nameof(statusBar));
            this.editorContextMenu = editorContextMenu ?? throw new ArgumentNullException(nameof(editorContextMenu));
            this.areaLoadEditorContext = areaLoadEditorContext ?? throw new ArgumentNullException(nameof(areaLoadEditorContext));
            this.pointLoadEditorContextAddMode = pointLoadEditorContextAddMode;
            this.areaLoadEditorContextAddMode = areaLoadEditorContextAddMode;
            this.solverResultsService = solverResultsService;
            this.unitsChangeHelper = unitsChangeHelper;

            Logger.InstallExtension(loggerExtension);

            this.Services.Viewports.OverlayFactory = overlayFactory;
            // Makes the undo manager call back into SaveState and RestoreState on this instance
            // when it records or rolls back a step.
            this.Services.UndoManager.Owner = this;

            // Changes such as CanUndo or CanRedo only reach buttons and shortcuts through the
            // command invalidation in this handler.
            this.Services.UndoManager.PropertyChanged += this.UndoManager_PropertyChanged;
            // Every project load raised on the message bus, new or opened, reaches
            // HandleProjectChange through this subscription.
            this.Services.MessageBus.ProjectLoaded += this.MessageBus_ProjectLoaded;
            this.projectChangesTracker.PropertyChanged += this.ProjectChangesTracker_PropertyChanged;

            // Sets an initial title before any project event has fired, so the window never shows
            // an empty title.
            this.MyUpdateTItle();

            this.EditorLeftPanel.PropertyChanged += this.EditorLeftPanel_PropertyChanged;
            // LoadingProject fires before the model arrives, which lets the backstage and start
            // page be closed before the load starts.
            this.inputFileStorageManager.LoadingProject += this.InputFileStorageManager_LoadingProject;
            this.Services.GuiController.PropertyChanged += this.GuiController_PropertyChanged;
        }

        public IRibbonViewModel Ribbon { get; }

        public IStartPageViewModel StartPage { get; }

        public IEditorLeftPanelViewModel EditorLeftPanel { get; }

        public IEditorScopesManager EditorScopesManager { get; }

        public IStatusBarViewModel StatusBar { get; }

        private readonly IMatsInputFileStorageManager inputFileStorageManager;

        private readonly IStorageModelConverter storageModelConverter;

        private readonly IProjectChangesTracker projectChangesTracker;

        private readonly IReporterRunner reporterRunner;

        private readonly IReporterDataProvider reporterDataProvider;

        private readonly ISettingsWindowViewModel settingsWindowViewModel;

        private readonly IPointLoadEditorContext pointLoadEditorContext;

        private readonly IEditorContextMenu editorContextMenu;

        private readonly IAreaLoadEditorContext areaLoadEditorContext;

        private readonly IPointLoadEditorContextAddMode pointLoadEditorContextAddMode;

        private readonly IAreaLoadEditorContextAddMode areaLoadEditorContextAddMode;

        private readonly ISolverResultsService solverResultsService;

        private readonly IUnitsChangeHelper unitsChangeHelper;

        /// <summary>
        /// Set in Show and closed on the window's first activation. It is cleared then, so later
        /// activations find null and do nothing.
        /// </summary>
        private IGenericLoaderWindow splashScreen;

        /// <summary>
        /// Becomes true once a close request is no longer cancelled. From then on Docking_Close
        /// skips removing viewports pane by pane while the window tears itself down.
        /// </summary>
        private bool isWindowClosing = false;

        /// <summary>
        /// Keeps the loader window so View_Loaded can close it after this window has been
        /// activated, which keeps a window on screen during startup.
        /// </summary>
        public void Show(IGenericLoaderWindow loader)
        {
            this.splashScreen = loader;
            // The splash, made first, was the application's main window; this window takes over
            // before the splash closes, so closing it ends the program and dialogs find their owner.
            System.Windows.Application.Current.MainWindow = (Window)this.View;
            this.View.Show();
        }

        /// <summary>
        /// Executes when view initialized.
        /// </summary>
        protected override void OnViewInitialized(IMainWindow view)
        {
            // Runs once the view exists. The docking control has to reach the viewport service
            // before any pane can be created or closed. Commands are set up before the context
            // menu and the routed bindings, because those two reuse the same execute and
            // can-execute delegates.
            base.OnViewInitialized(view);

            this.Services.GuiController.UpdateStatusBar();

            // The viewport service creates and closes editor panes through this docking control,
            // so it must be assigned before any project load asks for a viewport.
            this.Services.Viewports.Docking = this.View.Docking;
            this.View.Docking.RetainPaneSizeMode = RetainSizeMode.DockingAndFloating;

            this.View.KeyDown += this.View_KeyDown;
            this.View.Docking.Close += this.Docking_Close;
            
            // Removing the handler before adding it means at most one Closing subscription exists,
            // even if this method runs again for the same view.
            view.Closing -= this.View_Closing;
            view.Closing += this.View_Closing;
            // Activated is used as the "loaded" signal. The splash is closed on the first
            // activation, and View_Loaded ignores every later one.
            view.Activated += this.View_Loaded;

            view.DropOccured += this.MainWindow_DropOccured;

            // The context menu and global bindings set up next call the same Execute and
            // CanExecute methods, so these are wired first.
            this.InitializeCommands();
            this.SetupContextMenu();
            this.RegisterCommandBindings();
        }

        /// <summary>
        /// Invalidates the commands.
        /// </summary>
        protected override void InvalidateCommands()
        {
            // Both the command service and WPF's CommandManager are invalidated. The routed
            // bindings made in RegisterCommandBindings query CanExecute only when CommandManager
            // asks.
            base.InvalidateCommands();

            this.Services.Commands.Invalidate();
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Every GuiController property change triggers a requery, because several CanExecute
        /// checks read GuiController state, for example IsTemplateTabVisible. A change of
        /// IsLoading, whichever value it takes, also stops the view's startup animation.
        /// </summary>
        private void GuiController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.InvalidateCommands();

            if (e.PropertyName == nameof(this.Services.GuiController.IsLoading))
            {
                this.View.StopInitAnimation();
            }
        }

        private void View_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the backstage only while it is open and this window is the active one,
            // so a key press meant for another window does not close it.
            if (e.Key == Key.Escape && this.Services.GuiController.IsBackstageOpen && this.View.IsActive)
            {
                this.Services.GuiController.IsBackstageOpen = false;
            }
        }

        /// <summary>
        /// Prepares the window for an incoming project: the backstage and template editing are
        /// closed first, so the load lands in the normal editor. The window is maximized only when
        /// the start page was showing, so a user's own window size is kept when loading from the
        /// editor.
        /// </summary>
        private void InputFileStorageManager_LoadingProject(object sender, EventArgs e)
        {
            this.Services.GuiController.IsBackstageOpen = false;
            this.Services.GuiController.ExitTemplateEdition();

            var wasStartPageOpen = this.Services.GuiController.IsStartupPageOpen;
            this.Services.GuiController.IsStartupPageOpen = false;

            if (wasStartPageOpen) 
            {
                ((MainWindow)this.View).WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Keeps the viewport service in step with panes the user closes in the docking control.
        /// While the window itself is closing, the panes are left as they are.
        /// </summary>
        private void Docking_Close(object sender, StateChangeEventArgs e)
        {
            if (this.isWindowClosing)
            {
                return;
            }

            foreach (var pane in e.Panes)
            {
                this.Services.Viewports.CloseViewport(pane);
            }
        }

        #region Methods and event handlers

        /// <summary>
        /// Any property change on the left panel re-syncs the column, not just a change of
        /// IsContentVisible.
        /// </summary>
        private void EditorLeftPanel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.View.UpdateLeftColumn(this.EditorLeftPanel.IsContentVisible);
        }

        /// <summary>
        /// The field is cleared before Close is called, so a re-entrant or later Activated event
        /// cannot close the loader twice.
        /// </summary>
        private void View_Loaded(object sender, EventArgs e)
        {
            var loader = this.splashScreen;
            this.splashScreen = null;

            loader?.Close();
        }

        private void ProjectChangesTracker_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.MyUpdateTItle();
        }

        /// <summary>
        /// Unless the exit comes through the system commands' exit path, the storage manager gets
        /// the chance to prompt about unsaved work. A null answer counts as false: for example, if
        /// HandleApplicationExit returns null, GetValueOrDefault gives false and Cancel becomes
        /// true, so the window stays open.
        /// </summary>
        private void View_Closing(object sender, CancelEventArgs e)
        {
            if (!this.Services.SystemCommands.IsExiting)
            {
                e.Cancel = !this.inputFileStorageManager.HandleApplicationExit().GetValueOrDefault();
            }

            // isWindowClosing is set only when the close will go ahead, so a cancelled close
            // leaves pane handling in Docking_Close active.
            if (!e.Cancel)
            {
                this.isWindowClosing = true;
            }
        }

        /// <summary>
        /// Loads from the message bus pass UndoManagerFlags.None. DoLoadModel then always clears
        /// the screenshots and resets the analytical calculator for them, unlike an immediate undo.
        /// </summary>
        private void MessageBus_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            if (e.Model != null)
            {
                this.HandleProjectChange(e.Model, e.IsInternalChange, e.IsNewProject, UndoManagerFlags.None);
            }
        }

        private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.InvalidateCommands();
        }

        /// <summary>
        /// Drops are ignored while a modal window or message box is open. Only Explorer-style file
        /// drops are handled, and after CheckIfFileIsCorrect has passed, only the single dropped
        /// path is loaded.
        /// </summary>
        private void MainWindow_DropOccured(object sender, DragEventArgs e)
        {
            if (this.IsAnyDialogWindowOpened())
            {
                return;
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (files != null && this.CheckIfFileIsCorrect(files))
                {
                    this.inputFileStorageManager.LoadProject(files[0], true);
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Picks the name shown in the title in this order: the saved project file name, then the
        /// file name of the currently imported file, then the localized Untitled text. The
        /// localized Modified text is appended in parentheses while HasChanges is true. For
        /// example, an unsaved import of C:\in\plan.dxf with edits gives the application name, " -
        /// plan.dxf", then StringModified in parentheses.
        /// </summary>
        private void MyUpdateTItle()
        {
            string fileName = this.projectChangesTracker.CurrentProjectFileName;

            if (string.IsNullOrWhiteSpace(fileName) && !string.IsNullOrWhiteSpace(this.projectChangesTracker.CurrentlyImportedFilePath))
            {
                fileName = global::Alphaleonis.Win32.Filesystem.Path.GetFileName(this.projectChangesTracker.CurrentlyImportedFilePath);
            }

            if (string.IsNullOrWhiteSpace(fileName))
            {
                fileName = Strings.StringUntitled;
            }

            this.Services.GuiController.ApplicationTitle = $"{this.Services.ApplicationInfo.ApplicationName} - {fileName}{(this.projectChangesTracker.HasChanges ? $" ({Strings.StringModified})" : string.Empty)}";
        }

        /// <summary>
        /// Used to block file drops while any modal dialog or message box is up, so a project load
        /// cannot start behind a dialog.
        /// </summary>
        private bool IsAnyDialogWindowOpened()
        {
            return WindowHelper.IsAnyModalWindowOpen() || DialogService.IsAnyMessageBoxOpen;
        }

        #endregion

        #region Storage

        /// <summary>
        /// Snapshots the current model as a storage model for the undo stack. The command requery
        /// is queued on the application thread rather than called here, so it runs after the undo
        /// manager has finished recording this memento.
        /// </summary>
        public IMemento SaveState()
        {
            var storageModel = this.storageModelConverter.Convert(this.Services.ProjectContext.Model);
            this.Services.MouseAndKeyboard.ClearCache();

            var memento = new ModelMemento(storageModel);
            LayoutHelper.BeginInvokeOnApplicationThread(CommandManager.InvalidateRequerySuggested);
            return memento;
        }

        /// <summary>
        /// Mementos of any other type are ignored. The snapshot is turned back into a model and
        /// loaded as an internal, non-new change. This keeps the viewports and undo history, and
        /// passes the flags on so that ImmediateUndo can skip the screenshot and calculator reset.
        /// </summary>
        public void RestoreState(IMemento memento, UndoManagerFlags flags)
        {
            if (!(memento is ModelMemento modelMemento))
            {
                return;
            }

            var converted = this.storageModelConverter.Convert(modelMemento.Model);
            this.HandleProjectChange(converted, true, false, flags);
        }

        private void ClearSelection()
        {
            this.Services.Renderer.ClearSelection();
        }

        /// <summary>
        /// Nothing is sent when the selection was already empty before the load. Otherwise each
        /// selection-change notification is raised after the clear, and the grid gets an empty
        /// array, so listeners see an empty selection.
        /// </summary>
        private void NotifySelectionHasClearedAfterModelLoad(bool wasAnythingSelected)
        {
            if (wasAnythingSelected)
            {
                this.Services.MessageBus.NotifyEditorPilesSelectionChanged();
                this.Services.MessageBus.NotifyEditorSlabsSelectionChanged();
                this.Services.MessageBus.NotifyEditorColumnsSelectionChanged();
                this.Services.MessageBus.NotifyEditorNodesSelectionChanged();
                this.Services.MessageBus.NotifyGridSelectionChanged(new GridLineModel[0]);
            }
        }

        /// <summary>
        /// Performs the model swap inside a scope that turns off analytical change detection. If
        /// ProjectContext.SetModel refuses the model, the rest is skipped, but TryLoad's finally
        /// still runs the caller's callback. Internal changes keep each viewport's load case.
        /// External loads and new projects also clear the undo history, the solver results and the
        /// reporter state, then try to reload saved solver results.
        /// </summary>
        private void DoLoadModel(
            MatsModel newModel,
            Dictionary<IModelEditorViewport, string> lastSelectedLoadCase,
            bool isInternalChange,
            bool isNewProject,
            UndoManagerFlags flags
            )
        {
            using (this.Services.UndoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope())
            {
                this.ClearSelection();
                if (!this.Services.ProjectContext.SetModel(newModel, isInternalChange))
                {
                    return;
                }

                // An immediate undo keeps the reporter screenshots and the analytical calculator
                // state. Every other load clears both here.
                if (!flags.HasFlag(UndoManagerFlags.ImmediateUndo))
                {
                    this.reporterDataProvider.Screenshots.Clear();
                    this.Services.AnalyticalModelCalculator.ResetModel();
                }

                this.Services.GuiController.StatusBar.ClearCurrentCoordinates();

                // Drafting settings are stored with each model, so the grid, dynamic input,
                // snapping and status bar settings follow the project being loaded.
                this.Services.SettingsManager.DrawingGrid = newModel.DraftingSettings.DrawingGridSettings;
                this.Services.SettingsManager.DynamicInput = newModel.DraftingSettings.DynamicInputSettings;
                this.Services.SettingsManager.SnappingSettings = newModel.DraftingSettings.SnappingSettings;
                this.Services.SettingsManager.StatusBar = newModel.DraftingSettings.StatusBarSettings;

                this.Services.MouseAndKeyboard.ClearCache();

                // Guarantees at least one nodal spring definition and one slaved node definition
                // by adding defaults to the incoming model. This happens before the snapping cache
                // is built from it.
                if (!newModel.NodalSpringDefinitions.Any())
                {
                    newModel.NodalSpringDefinitions.Add(this.Services.DefaultDefinitions.GetDefaultNodalSpringDefinition());
                }

                if (!newModel.SlavedNodeDefinitions.Any())
                {
                    newModel.SlavedNodeDefinitions.Add(this.Services.DefaultDefinitions.GetDefaultSlavedNodeDefinition());
                }

                this.Services.SnappingCache.UpdateSnappingCache(newModel);

                // For internal changes, each editor viewport gets back the load case it was
                // filtering on before the change, taken from the map built in HandleProjectChange.
                // Viewports with no entry fall back to the first load case definition's case.
                if (isInternalChange)
                {
                    var defaultLoadCase = newModel.LoadCaseDefinitions.FirstOrDefault();

                    (this.EditorScopesManager.ActiveScope?.PanelViewModel as ICancellableEditorPanelViewModel)?.CancelTools();

                    foreach (var viewport in this.Services.Viewports.Viewports.OfType<IModelEditorViewport>())
                    {
                        var selectedCase = lastSelectedLoadCase.GetValueOrDefault(viewport) ?? defaultLoadCase?.Case;
                        viewport.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter = selectedCase;
                        // If the remembered case no longer exists in the new model, the first
                        // definition is used instead, for example after an undo that removed that
                        // load case. With no definitions at all, lc is null.
                        var lc = newModel.LoadCaseDefinitions.FirstOrDefault(item => item.Case == selectedCase)
                            ?? newModel.LoadCaseDefinitions.FirstOrDefault();
                        // The four load editor contexts are shared by all viewports. They are
                        // updated from this viewport when it is active, when any of them has no
                        // selection, or when lc differs from the point load context's current
                        // case. The same condition decides whether the viewport's colour filter is
                        // overwritten with lc's case.
                        if (viewport.IsActive || this.pointLoadEditorContext.SelectedLoadCase == null
                            || this.pointLoadEditorContextAddMode.SelectedLoadCase == null
                            || this.areaLoadEditorContextAddMode.SelectedLoadCase == null
                            || this.areaLoadEditorContext.SelectedLoadCase == null
                            || lc != this.pointLoadEditorContext.SelectedLoadCase)
                        {
                            this.pointLoadEditorContext.UpdateSelectedLoadCase(lc);
                            this.areaLoadEditorContext.UpdateSelectedLoadCase(lc);
                            this.pointLoadEditorContextAddMode.UpdateSelectedLoadCase(lc);
                            this.areaLoadEditorContextAddMode.UpdateSelectedLoadCase(lc);
                            viewport.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter = lc?.Case;
                        }
                    }
                }

                // Each editor's selection state is invalidated, because selections were cleared
                // before the load. For external loads, an Eyeshot action mode left running in a
                // viewport is switched off and its toggle button disabled, so it does not carry
                // over into the new project.
                foreach (var viewport in this.Services.Viewports.Viewports.OfType<IModelEditorViewport>())
                {
                    viewport.EditorContext.Selection.State.Invalidate();
                    if (!isInternalChange && viewport.Editor.ActionMode != devDept.Eyeshot.actionType.None)
                    {
                        viewport.Editor.ViewPortConfigurator.DisableToggleButton(viewport.Editor.ActionMode);
                        viewport.Editor.ActionMode = devDept.Eyeshot.actionType.None;
                        viewport.Editor.CompileUserInterfaceElements();
                        viewport.Editor.Invalidate();
                    }
                }

                this.Services.Viewports.RefreshViewportTitles();
                this.Services.GuiController.StatusBar.UpdateCurrentCoordinates(null);
                this.Services.RenderingContext.Geometry.InvalidateAll();

                // A fully new context, either an external load or a new project, drops the undo
                // history, solver results, screenshots and open reporter windows. Then it tries to
                // reload solver output saved with the project file.
                if (!isInternalChange || isNewProject)
                {
                    this.Services.AnalyticalModelCalculator.HandleNewProjectLoaded();
                    this.solverResultsService.Clear();

                    this.UndoManager.Clear();
                    this.solverResultsService.Clear();
                    this.reporterDataProvider.Screenshots.Clear();
                    this.reporterRunner.CloseAll();

                    this.InitializeSolverResultsOnProjectLoad();
                }

                this.MyUpdateTItle();

                // Setting IsLoading also triggers GuiController_PropertyChanged, which stops the
                // startup animation and requeries the commands.
                this.Services.GuiController.IsLoading = false;
            }
        }

        /// <summary>
        /// Restores results for a saved project whose solver output file exists next to it. The
        /// analytical model is rebuilt from the current project and converted back to the project's
        /// original length and force units. SolverInterop then processes it against the existing
        /// files. Any failure in this method ends up in a NotSolved state or in the errors handler;
        /// it never escapes into the load.
        /// </summary>
        private void InitializeSolverResultsOnProjectLoad()
        {
            try
            {
                // Ignore unsaved projects.
                if (string.IsNullOrWhiteSpace(this.projectChangesTracker.CurrentlyLoadedFilePath))
                {
                    return;
                }

                var solverFileProvider = SolverFileProvider.FromPath(this.Services.Logger, this.projectChangesTracker.CurrentlyLoadedFilePath);
                var spOutExists = solverFileProvider.FileExists(SolverFileKind.spOut);

                if (!spOutExists)
                {
                    return;
                }

                var modelSolver = new ModelSolver(this.Project.Model, this.Services, this.projectChangesTracker, this.solverResultsService);

                // The out values give the prepared storage model, the original model to restore,
                // and the original length and force units. The calculation works on the prepared
                // model, and the units are used to convert its result back.
                modelSolver.PrepareStorageModel(out var storageModel, out var originalStorageModelToRestore, out var oryginalLength, out var oryginalForce);

                try
                {
                    var analyticalModel = ModelSolver.CalculateAnalyticalModel(storageModel, DefaultCancellationToken.None);
                    var analyticalModelUnitsConverter = new AnalyticalModelUnitsConverter(oryginalLength, oryginalForce);
                    var analyticalModelInOryginalUnits = analyticalModelUnitsConverter.Convert(analyticalModel);

                    var interop = new SolverInterop(solverFileProvider);
                    var results = new SolverResultsModel();

                    // On success the service keeps the results, the interop, the analytical model
                    // and the input storage model together. On failure the interop's streams are
                    // released, so nothing stays open on the solver files.
                    var isCorrect = interop.Solve(analyticalModelInOryginalUnits, storageModel, originalStorageModelToRestore, results, false);

                    if (isCorrect)
                    {
                        this.solverResultsService.Results = results;
                        this.solverResultsService.Interop = interop;
                        this.solverResultsService.AnalyticalModel = analyticalModel;
                        this.solverResultsService.Input = storageModel;
                    }
                    else
                    {
                        interop.ReleaseStreams();
                    }

                    // If we cannot read results the state remains as NotSolved.
                    this.solverResultsService.State = isCorrect ? SolverStateEnum.Solved : SolverStateEnum.NotSolved;
                }
                catch (AnalyticalModelException)
                {
                    this.solverResultsService.State = SolverStateEnum.NotSolved;
                }
            }
            catch (Exception error)
            {
                // Other failures are reported as unexpected, and the solver state is left as it
                // was before this method ran.
                this.Services.ErrorsHandler.HandleUnexpectedException("Could not load solver results", error, this.Services.ApplicationInfo.AppInfo());
            }
        }

        /// <summary>
        /// When a viewport was just created, the load is queued on the application thread, so it
        /// runs after the current handler returns. Otherwise it runs at once. In both cases the
        /// callback runs in a finally, so the IsChangingModelExtended reset and the redraw in
        /// HandleProjectChange's callbacks happen even if DoLoadModel throws or returns early.
        /// </summary>
        private void TryLoad(
            MatsModel newModel,
            Dictionary<IModelEditorViewport, string> lastSelectedLoadCase,
            bool isInternalChange,
            bool isNewProject,
            bool createdViewport,
            UndoManagerFlags flags,
            Action callback)
        {
            void RunLoad(
                MatsModel model,
                Dictionary<IModelEditorViewport, string> loadCases,
                bool internalChange,
                bool newProject,
                Action done)
            {
                try
                {
                    this.DoLoadModel(model, loadCases, internalChange, newProject, flags);
                }
                finally
                {
                    done?.Invoke();
                }
            }

            if (createdViewport)
            {
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                    RunLoad(newModel, lastSelectedLoadCase, isInternalChange, isNewProject, callback));
            }
            else
            {
                RunLoad(newModel, lastSelectedLoadCase, isInternalChange, isNewProject, callback);
            }
        }

        /// <summary>
        /// When disabling, the method returns only the viewports whose dynamic input was on and
        /// clears their draw location. Passing that list back with enable true later turns input
        /// back on for exactly those viewports. When enabling, every given viewport is switched on
        /// and an empty list is returned.
        /// </summary>
        private IList<IModelEditorViewport> DisableEnableDynamicInput(IEnumerable<IModelEditorViewport> viewports, bool enable)
        {
            var result = new List<IModelEditorViewport>();
            foreach (var viewport in viewports)
            {
                if (!enable)
                {
                    if (viewport.Editor.DynamicInput.Config.Enabled)
                    {
                        viewport.Editor.DynamicInput.DrawLocation = null;
                        viewport.Editor.DynamicInput.Config.Enabled = false;

                        result.Add(viewport);
                    }
                }
                else
                {
                    viewport.Editor.DynamicInput.Config.Enabled = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Entry point for every model replacement. It first waits for the Eyeshot initializers,
        /// then records the state that the load will wipe: the load case filter of each editor
        /// viewport that has one, and whether anything was selected. Then it clears all selections
        /// and picks the internal or external path. IsChangingModelExtended stays true until that
        /// path's callback runs.
        /// </summary>
        private void HandleProjectChange(MatsModel newModel, bool isInternalChange, bool isNewProject, UndoManagerFlags flags)
        {
            EyeshotInitializer.Instance.WaitForInitializers();

            // Only viewports with a non-blank filter get an entry. DoLoadModel uses
            // GetValueOrDefault on this map, so viewports without an entry fall back to the
            // default load case.
            var lastSelectedLoadCase = this.Services
                .Viewports.Viewports.OfType<IModelEditorViewport>()
                .OrderByDescending(item => item.IsActive)
                .Where(item => !string.IsNullOrWhiteSpace(item.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter))
                .ToDictionary(item => item, item => item.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter);

            this.Services.ProjectContext.IsChangingModelExtended = true;
            var wasAnythingSelected = this.Services.Viewports.Viewports.OfType<IModelEditorViewport>()
                .Any(item => item.EditorContext?.Selection.AnyObjectSelected() ?? false);

            this.Services
                .Viewports.Viewports.OfType<IModelEditorViewport>()
                .ForEachItem(item => item.EditorContext?.Selection.ClearAll());

            // Becomes true when a single editor view was created just now, which makes TryLoad
            // defer the load to the application thread.
            var createViewport = false;
            if (isInternalChange)
            {
                // Internal change
                if (this.Services.Viewports.Viewports.Count <= 0 || this.Services.Viewports.Viewports.FirstOrDefault() is ITemplateEditorViewport)
                {
                    this.Services.Viewports.CreateSingleEditorView();
                    createViewport = true;
                }

                // Read before TryLoad, because DoLoadModel replaces ProjectContext.Model. The
                // callback compares these old values with the new model's units to decide whether
                // the camera needs moving.
                var oldStructureDimUnitSymbol = this.Services.ProjectContext.Model.Units.StructureDimensionAttributeSet.SelectedUnit.UnitSymbol.Name;
                IUnit oldUnit = this.Services.ProjectContext.Model.Units.StructureDimensionAttributeSet.SelectedUnit;

                this.TryLoad(newModel, lastSelectedLoadCase, true, isNewProject, createViewport, flags, () =>
                {
                    this.Services.ProjectContext.IsChangingModelExtended = false;

                    // Dynamic input is switched off across the redraw, and the viewports that had
                    // it on are passed to InvalidateLater so it is turned back on only after the
                    // queued invalidation.
                    var changedViewports = this.DisableEnableDynamicInput(this.Services.Viewports.Viewports.OfType<IModelEditorViewport>(), false);

                    this.Services.Renderer.ClearLabelTextureCache();
                    this.Services.Renderer.RedrawAll(true, false);
                    this.Services.Renderer.DynamicDimensionsRenderer.Invalidate();

                    // Updating Restraint and Point loads Camera position
                    if (this.unitsChangeHelper.UpdateCameraPosition(newModel.ModelInfo.UnitSystem, newModel.Units, oldStructureDimUnitSymbol, oldUnit))
                    {
                        this.Services.Renderer.RestraintsRenderer.Render();
                        this.Services.Renderer.PointLoadsRenderer.Render();
                    }

                    // Dynamic input is turned back on in the queued step, after the renderer
                    // invalidation and the command requery have run.
                    this.InvalidateLater(() => { this.DisableEnableDynamicInput(changedViewports, enable: true); });

                    this.NotifySelectionHasClearedAfterModelLoad(wasAnythingSelected);
                });
                return;
            }

            // External change
            if (this.Services.Viewports.Viewports.Count != 1 || this.Services.Viewports.Viewports.FirstOrDefault() is ITemplateEditorViewport ||
                this.Services.Viewports.ActiveViewport.Host.Pane.IsFloating)
            {
                // An external load starts from a fresh single editor view unless there is exactly
                // one viewport that is not a template editor and whose pane is not floating.
                this.Services.Viewports.CreateSingleEditorView();
                createViewport = true;
            }

            // An external project opens with every scope's expanders reset and the project scope
            // active, whichever scope was in use before.
            EditorScopesManager.ResetExpandersInAllScopes();
            EditorScopesManager.ActivateScope(EditorScopesManager.ProjectScope);

            this.TryLoad(newModel, lastSelectedLoadCase, false, isNewProject, createViewport, flags, () =>
            {
                // Every viewport is returned to Regular display. This also clears the Overlay mode
                // that makes AddToReport and PrintExport refuse with an "outdated data" message.
                this.Services.Viewports.Viewports.ForEachItem(item
                    => item.Host.DiplayMode = ViewportDisplayMode.Regular);

                this.SetDefaultLoadCaseProjectLoad(newModel);


                this.Services.ProjectContext.IsChangingModelExtended = false;
                this.Services.Renderer.ClearLabelTextureCache();
                this.Services.Renderer.RedrawAll(false, false);
                this.Services.Renderer.DynamicDimensionsRenderer.Invalidate();

                this.InvalidateLater(null);
                this.NotifySelectionHasClearedAfterModelLoad(wasAnythingSelected);
            });
        }

        /// <summary>
        /// Queues a renderer invalidation and a command requery on the application thread, then
        /// runs the optional callback after both.
        /// </summary>
        private void InvalidateLater(Action callback)
        {
            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                this.Services.Renderer.Invalidate();
                this.InvalidateCommands();

                callback?.Invoke();
            });
        }

        /// <summary>
        /// Resets the active editor's render options by copying a fresh MatsRenderOptions over
        /// them. It then selects the first load case in the new model, or null when there is none,
        /// in all four load editor contexts and in the colour filter. Other editor viewports are
        /// not touched here.
        /// </summary>
        private void SetDefaultLoadCaseProjectLoad(MatsModel newModel)
        {
            var renderOptions = new MatsRenderOptions();
            var activeEditorRenderOptions = this.Services.Viewports.ActiveEditor.EditorContext.RenderOptions;
            renderOptions.CopyTo(activeEditorRenderOptions);

            var lc = newModel.LoadCaseDefinitions.FirstOrDefault();
            activeEditorRenderOptions.NodesLoadCasePointLoadColorFilter = lc?.Case;

            this.pointLoadEditorContext.UpdateSelectedLoadCase(lc);
            this.pointLoadEditorContextAddMode.UpdateSelectedLoadCase(lc);
            this.areaLoadEditorContext.UpdateSelectedLoadCase(lc);
            this.areaLoadEditorContextAddMode.UpdateSelectedLoadCase(lc);
        }

        #endregion

        #region Save/Undo/Redo Execution

        /// <summary>
        /// Redo is offered only while the undo manager is enabled, has a step to redo, and the
        /// template tab is hidden. Undo uses the same rule.
        /// </summary>
        private bool CanExecuteRedoCommand(object parameter)
        {
            return this.UndoManager.IsEnabled && this.UndoManager.CanRedo && !this.Services.GuiController.IsTemplateTabVisible;
        }

        private bool CanExecuteUndoCommand(object parameter)
        {
            return this.UndoManager.IsEnabled && this.UndoManager.CanUndo && !this.Services.GuiController.IsTemplateTabVisible;
        }

        /// <summary>
        /// The CanExecute check is repeated after invalidation, because the request may come from a
        /// binding whose cached state is stale. Pending edits are committed and definitions made
        /// consistent before the step is replayed.
        /// </summary>
        private void ExecuteRedoCommand(object parameter)
        {
            if (!this.undoRedoNonBlockingLock.AcquireLock())
            {
                return;
            }

            try
            {
                this.Services.Commands.Redo.InvalidateCanExecute();
                if (!this.Services.Commands.Redo.CanExecute(parameter))
                {
                    return;
                }

                this.EnsureDefinitionsConsistency();
                this.Services.UndoManager.Redo();
            }
            catch (Exception exception)
            {
                this.Services.ErrorsHandler.HandleUnexpectedException(
                    Strings.StringAnErrorOccurredWhileExecutingRedo.Dot(),
                    exception,
                    Strings.StringUndoManager);
            }
            finally
            {
                // This finally also runs when the method returns early because CanExecute failed
                // after the lock was taken. The lock is released and the post-change action runs
                // in every case except when the lock could not be acquired.
                this.undoRedoNonBlockingLock.ReleaseLock();
                MatsModelHelper.PostModelChangeAction(this.Project.Model, this.Services.Renderer);
            }
        }

        private void ExecuteUndoCommand(object parameter)
        {
            if (!this.undoRedoNonBlockingLock.AcquireLock())
            {
                return;
            }

            try
            {
                this.Services.Commands.Undo.InvalidateCanExecute();
                if (!this.Services.Commands.Undo.CanExecute(parameter))
                {
                    return;
                }

                this.EnsureDefinitionsConsistency();
                // EnableRedo is passed so that the undone state can be redone afterwards.
                this.Services.UndoManager.Undo(UndoManagerFlags.EnableRedo);
            }
            catch (Exception exception)
            {
                this.Services.ErrorsHandler.HandleUnexpectedException(
                    Strings.StringAnErrorOccurredWhileExecutingUndo.Dot(),
                    exception,
                    Strings.StringUndoManager);
            }
            finally
            {
                this.undoRedoNonBlockingLock.ReleaseLock();
                MatsModelHelper.PostModelChangeAction(this.Project.Model, this.Services.Viewports.Renderer);
            }
        }

        #endregion

        #region Commands

        private void ExecuteSaveCommand()
        {
            this.inputFileStorageManager.SaveProject();
        }

        private void ExecuteNewProjectCommand(object parameter)
        {
            this.inputFileStorageManager.CreateNewProject();
        }

        private void ExecuteSaveAsCommand()
        {
            this.inputFileStorageManager.SaveAsProject();
        }

        private void ExecuteOpenCommand(object parameter)
        {
            this.inputFileStorageManager.ExecuteOpenProject();
        }

        /// <summary>
        /// The examples folder is resolved against the process's current working directory, not the
        /// executable's folder.
        /// </summary>
        private void ExecuteOpenExamplesCommand(object parameter)
        {
            var directoryPath = Directory.GetCurrentDirectory();
            this.inputFileStorageManager.ExecuteOpenProject(global::Alphaleonis.Win32.Filesystem.Path.Combine(directoryPath, "Examples"));
        }

        /// <summary>
        /// Pending edits are committed and definitions made consistent before the reporter reads
        /// the model. Any failure is shown through the errors handler instead of propagating out of
        /// the command.
        /// </summary>
        private void ExecuteOpenReporterCommand(object parameter)
        {
            try
            {
                this.EnsureDefinitionsConsistency();

                this.reporterRunner.ShowReporter();
            }
            catch (Exception exception)
            {
                this.Services.ErrorsHandler.HandleUnexpectedException(
                    Strings.StringCouldNotOpenSpReporter.Dot(),
                    exception,
                    new OperationSourceInfo(this.Services.ApplicationInfo.ApplicationName));
            }
        }

        private bool CanExecuteOpenReporterCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Binds the shared command service entries to this class's handlers. Save and SaveAs share
        /// CanExecuteSave, so both are unavailable while the template tab is visible.
        /// </summary>
        private void InitializeCommands()
        {
            this.Services.Commands.Undo.SetCommand(this.ExecuteUndoCommand, this.CanExecuteUndoCommand);
            this.Services.Commands.Redo.SetCommand(this.ExecuteRedoCommand, this.CanExecuteRedoCommand);
            this.Services.Commands.Save.SetCommand(this.ExecuteSaveCommand, this.CanExecuteSave);
            this.Services.Commands.Open.SetCommand(this.ExecuteOpenCommand);
            this.Services.Commands.OpenExamples.SetCommand(this.ExecuteOpenExamplesCommand);
            this.Services.Commands.New.SetCommand(this.ExecuteNewProjectCommand);
            this.Services.Commands.SaveAs.SetCommand(this.ExecuteSaveAsCommand, this.CanExecuteSave);
            this.Services.Commands.Close.SetCommand(this.ExecuteCloseCommand);

            this.Services.Commands.AddToReport.SetCommand(this.ExecuteAddToReportCommand, this.CanExecuteAddToReportCommand);
            this.Services.Commands.PrintExport.SetCommand(this.ExecutePrintExportCommand, this.CanExecutePrintExportCommand);
            this.Services.Commands.CleanReport.SetCommand(this.ExecuteCleanReportCommand);
            this.Services.Commands.OpenReporter.SetCommand(this.ExecuteOpenReporterCommand, this.CanExecuteOpenReporterCommand);
            this.Services.Commands.OpenResults.SetCommand(this.ExecuteOpenResultsCommand, this.CanExecuteOpenResults);
            this.Services.Commands.OpenSettings.SetCommand(this.ExecuteOpenSettings, this.CanExecuteOpenSettings);
        }

        /// <summary>
        /// Empties the collected report screenshots and refreshes the open reporter so that it
        /// shows the empty collection.
        /// </summary>
        private void ExecuteCleanReportCommand(object a)
        {
            try
            {
                this.reporterDataProvider.Screenshots.Clear();
                this.reporterRunner.UpdateOnlyReporter();
            }
            catch (Exception error)
            {
                this.Services.ErrorsHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), error, new OperationSourceInfo(this.Services.ApplicationInfo.ApplicationName));
            }
        }

        private bool CanExecuteSave()
        {
            return !this.Services.GuiController.IsTemplateTabVisible;
        }

        /// <summary>
        /// Wires the editor context menu. Select is enabled only when the select scope is not
        /// already active. The four slab ordering entries act on the active editor's context and
        /// redraw through the renderer. Select tool entries delegate activation and availability to
        /// the select scope.
        /// </summary>
        private void SetupContextMenu()
        {
            this.editorContextMenu
                .SetupCommand(
                    EditorContextMenuCommands.Select,
                    e => this.EditorScopesManager.ActivateScope(this.EditorScopesManager.SelectScope),
                    e => this.EditorScopesManager.ActiveScope != this.EditorScopesManager.SelectScope);
            this.editorContextMenu.SetupCommand(EditorContextMenuCommands.Undo, this.ExecuteUndoCommand, this.CanExecuteUndoCommand);
            this.editorContextMenu.SetupCommand(EditorContextMenuCommands.Redo, this.ExecuteRedoCommand, this.CanExecuteRedoCommand);

            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.BringToFront,
                e => MatsSlabsHelper.BringSlabToTheFront(this.Services.Viewports.ActiveEditor.EditorContext, this.Services.Renderer),
                e => MatsSlabsHelper.CanBringSlabToTheFront(this.Services.Viewports.ActiveEditor.EditorContext));
            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.BringForward,
                e => MatsSlabsHelper.BringSlabForward(this.Services.Viewports.ActiveEditor.EditorContext, this.Services.Renderer),
                e => MatsSlabsHelper.CanBringSlabToTheFront(this.Services.Viewports.ActiveEditor.EditorContext));
            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.SendBackward,
                e => MatsSlabsHelper.SendSlabBackward(this.Services.Viewports.ActiveEditor.EditorContext, this.Services.Renderer),
                e => MatsSlabsHelper.CanSendSlabToTheBack(this.Services.Viewports.ActiveEditor.EditorContext));
            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.SendToBack,
                e => MatsSlabsHelper.SendSlabToTheBack(this.Services.Viewports.ActiveEditor.EditorContext, this.Services.Renderer),
                e => MatsSlabsHelper.CanSendSlabToTheBack(this.Services.Viewports.ActiveEditor.EditorContext));

            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.SelectMove,
                _ => this.ExecuteSelectScopeCommand(SelectToolType.Move),
                _ => this.CanExecuteSelectScopeCommand(SelectToolType.Move));
            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.SelectCopy,
                _ => this.ExecuteSelectScopeCommand(SelectToolType.Copy),
                _ => this.CanExecuteSelectScopeCommand(SelectToolType.Copy));
            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.SelectMergeSlabs,
                _ => this.ExecuteSelectScopeCommand(SelectToolType.SlabsMerge),
                _ => this.CanExecuteSelectScopeCommand(SelectToolType.SlabsMerge));
            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.SelectOffsetSlabs,
                _ => this.ExecuteSelectScopeCommand(SelectToolType.SlabsOffset),
                _ => this.CanExecuteSelectScopeCommand(SelectToolType.SlabsOffset));
            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.SelectSplitSlabs,
                _ => this.ExecuteSelectScopeCommand(SelectToolType.SlabsSplit),
                _ => this.CanExecuteSelectScopeCommand(SelectToolType.SlabsSplit));
            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.SelectNodesAlignHorizontal,
                _ => this.ExecuteSelectScopeCommand(SelectToolType.NodesAlignHorizontal),
                _ => this.CanExecuteSelectScopeCommand(SelectToolType.NodesAlignHorizontal));
            this.editorContextMenu.SetupCommand(
                EditorContextMenuCommands.SelectNodesAlignVertical,
                _ => this.ExecuteSelectScopeCommand(SelectToolType.NodesAlignVertical),
                _ => this.CanExecuteSelectScopeCommand(SelectToolType.NodesAlignVertical));

            this.editorContextMenu
                .SetupCommand(EditorContextMenuCommands.AddToReport, this.ExecuteAddToReportCommand, this.CanExecuteAddToReportCommand);
            this.editorContextMenu
                .SetupCommand(EditorContextMenuCommands.PrintExport, this.ExecutePrintExportCommand, this.CanExecutePrintExportCommand);

            this.editorContextMenu
                .SetupCommand(EditorContextMenuCommands.Redo, this.ExecuteRedoCommand, this.CanExecuteRedoCommand);
        }

        private void ExecuteSelectScopeCommand(SelectToolType tool)
        {
            this.EditorScopesManager.SelectScope.ActivateTool(tool);
        }

        private bool CanExecuteSelectScopeCommand(SelectToolType tool)
        {
            return EditorScopesManager.SelectScope.CanActivateTool(tool);
        }

        /// <summary>
        /// The report and print actions need the active viewport to be a model editor that has
        /// entities, excluding the case where its only entity is the placeholder one the editor
        /// reports.
        /// </summary>
        private bool CanExecuteAddToReportCommand(object obj)
        {
            return this.Services.Viewports.ActiveViewport is IModelEditorViewport viewport
                && viewport.Editor.Entities.Any()
                && !viewport.Editor.ViewportHasSingleFakeEntity();
        }

        /// <summary>
        /// Adds a snapshot of the active editor to the report. In Overlay display mode the data on
        /// screen is outdated, so the user gets a message and nothing is added. A null image aborts
        /// silently. Otherwise the screenshot is stored with the diagram text, the project name and
        /// an origin symbol built from the camera rotation, and a confirmation appears for one
        /// second.
        /// </summary>
        private void ExecuteAddToReportCommand(object obj)
        {
            if (!(this.Services.Viewports.ActiveViewport is IModelEditorViewport viewport))
            {
                return;
            }

            if (viewport.Host.DiplayMode == ViewportDisplayMode.Overlay)
            {
                this.Services.DialogService.Show(DialogService.ActiveWindow,
                        Strings.StringCouldNotAddToReporter.Dot(true) + Strings.StringTheDataIsOutdated.Dot(),
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                return;
            }

            try
            {
                var imageBytes = this.GetViewportImage(
                    DiagramParametersProvider.DrawingDiagramImageSize,
                    DiagramParametersProvider.LabelsCoefficient);

                if (imageBytes == null)
                {
                    return;
                }

                var diagramText = BackgroundDiagramsGenerator.GenerateDiagramInformation(viewport.EditorContext, viewport.ScopeSettings.ActiveScope.CreateTitle(viewport));
                // The title is the first line of the diagram text. For example, "Moments\r\nLC1"
                // splits into "Moments", "", "LC1", and the title is "Moments". A null diagram
                // text gives a null title.
                var title = diagramText?.Split('\r', '\n').FirstOrDefault();
                var cameraRotation = (Quaternion)viewport.EditorContext.Editor.Camera?.Rotation.Clone();
                this.reporterDataProvider.Screenshots.Add(new ReporterImageData(imageBytes, title)
                {
                    Diagram = diagramText,
                    Project = this.Project.Model.ProjectInfo.ProjectName,
                    OriginIndicatorData = BackgroundDiagramsGenerator.GenerateOriginSymbol(cameraRotation),

                });

                this.reporterRunner.UpdateOnlyReporter();

                var owner = this.View as Window;
                this.DialogService.Show(TimeSpan.FromSeconds(1), owner,
                    Strings.StringDiagramAddedToReport.Dot(),
                    this.Services.ApplicationInfo.ApplicationName,
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
            catch (Exception error)
            {
                this.Services.ErrorsHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), error, new OperationSourceInfo(this.Services.ApplicationInfo.ApplicationName));
            }
        }

        private bool CanExecutePrintExportCommand(object obj)
        {
            return this.Services.Viewports.ActiveViewport is IModelEditorViewport viewport
                && viewport.Editor.Entities.Any()
                && !viewport.Editor.ViewportHasSingleFakeEntity();
        }

        /// <summary>
        /// Renders the active model editor to PNG bytes at the given size, or returns null when the
        /// active viewport is not a model editor. The screenshot flag is raised only for
        /// multipliers above 1, and the finally always lowers it again.
        /// </summary>
        private byte[] GetViewportImage(
            System.Drawing.Size size,
            double labelSizeMultiplier = 1d)
        {
            if (!(this.Services.Viewports.ActiveViewport is IModelEditorViewport viewport))
            {
                return null;
            }

            try
            {
                if (labelSizeMultiplier > 1d)
                {
                    viewport.EditorContext.IsGeneratingScreenshot = true;
                }

                // The label size is enlarged to the reporter font size times the multiplier,
                // rounded up. For example, 9 × 1.25 = 11.25 becomes 12. The original size is put
                // back in the callback passed to ExportToPng as beforePngGeneration.
                var originalFontSize = this.Services.SettingsManager.GeneralSettings.LabelsSize;
                this.Services.SettingsManager.GeneralSettings.LabelsSize
                    = (int)Math.Ceiling(1d * this.Services.SettingsManager.ReporterSettings.LabelFontSize * labelSizeMultiplier);

                return viewport.Editor.ExportToPng(
                    new System.Drawing.Size(size.Width, size.Height),
                    beforePngGeneration: () =>
                    {
                        this.Services.SettingsManager.GeneralSettings.LabelsSize = originalFontSize;
                    },
                    fixRotation: true);
            }
            finally
            {
                viewport.EditorContext.IsGeneratingScreenshot = false;
            }
        }

        /// <summary>
        /// Opens the graphical reporter for the active editor, refusing in Overlay mode like
        /// AddToReport. The parameter is read as a nullable CommandExecutionMode, and null gives
        /// the enum's zero value. Only Async defers opening the window to the application thread.
        /// </summary>
        private void ExecutePrintExportCommand(object obj)
        {
            if (!(this.Services.Viewports.ActiveViewport is IModelEditorViewport viewport))
            {
                return;
            }

            if (viewport.Host.DiplayMode == ViewportDisplayMode.Overlay)
            {
                this.Services.DialogService.Show(DialogService.ActiveWindow,
                    Strings.StringCouldNotPrint.Dot(true) + Strings.StringTheDataIsOutdated.Dot(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }

            var executionMode = ((CommandExecutionMode?)obj).GetValueOrDefault();

            try
            {
                var size = DiagramParametersProvider.DrawingDiagramImageSize;
                var diagramText = BackgroundDiagramsGenerator.GenerateDiagramInformation(viewport.EditorContext, viewport.ScopeSettings.ActiveScope.CreateTitle(viewport));
                var title = diagramText?.Split('\r', '\n').FirstOrDefault();
                var cameraRotation = (Quaternion)viewport.EditorContext.Editor.Camera?.Rotation.Clone();
                // The image is not rendered here. The delegate calls GetViewportImage when the
                // reporter asks for it, and reads whichever viewport is active at that moment. The
                // camera rotation and the diagram text are captured now.
                var imageData = new DelegateReporterImageData(
                    this.Services.ErrorsHandler,
                    () => this.GetViewportImage(size, DiagramParametersProvider.LabelsCoefficient),
                    () => BackgroundDiagramsGenerator.GenerateOriginSymbol(cameraRotation))
                {
                    Project = this.Project.Model.ProjectInfo.ProjectName,
                    Diagram = diagramText,
                    Title = title,
                };

                var info = this.reporterDataProvider.GetGeneralInfo();

                // In context menu case we need to initialize window from other timer because we obtain a cross thread exception.
                if (executionMode == CommandExecutionMode.Async)
                {
                    LayoutHelper.BeginInvokeOnApplicationThread(() => this.ShowGraphicalReporter(imageData, info));
                }
                else
                {
                    this.ShowGraphicalReporter(imageData, info);
                }
            }
            catch (Exception error)
            {
                this.Services.ErrorsHandler.HandleUnexpectedException(Strings.StringCouldNotOpenSpResults.Dot(), error, new OperationSourceInfo(this.Services.ApplicationInfo.ApplicationName));
            }
        }

        /// <summary>
        /// Shows the graphical reporter modally with the project path, unit system, product and
        /// license text. A null result, or any action other than AddToReport, discards the image
        /// data. AddToReport keeps the chosen print options and stores the same lazy image data as
        /// a report screenshot.
        /// </summary>
        private void ShowGraphicalReporter(DelegateReporterImageData imageData, GeneralInfo info)
        {
            var parameters = new GraphicalReportArgs()
            {
                FilePath = this.projectChangesTracker.CurrentlyLoadedFilePath,
                WindowOwner = this.View,
                ImageData = imageData,
                UnitSystem = (ReporterUnitsSystem)this.Project.Model.ModelInfo.UnitSystem,
                ProductInfo = $"{Strings.StringMeldaZa_UPPER} - {info.ProductAndVersion}",
                LicenseInfo = string.Format(ReporterStrings.StringLicensedTo0LicenseID1, info.LicenseeName, info.LicenseId),
            };

            var result = this.reporterRunner.ShowGraphicalReporter(parameters);

            // Handle result
            if (result != null)
            {
                if (result.ResultAction == GraphicalReporterResultActionType.AddToReport)
                {
                    imageData.PrintOptions = result.PrintOptions;
                    this.reporterDataProvider.Screenshots.Add(imageData);

                    this.reporterRunner.UpdateOnlyReporter();
                }
            }
        }

        /// <summary>
        /// Commits or cancels any edit in progress before the model-wide consistency pass, so that
        /// undo, redo, the reporter and the results view all start from a settled model.
        /// </summary>
        private void EnsureDefinitionsConsistency()
        {
            this.Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();
            MatsModelHelper.EnsureDefinitionsConsistency(this.Project);
        }

        private bool CanExecuteOpenResults(object obj)
        {
            return true;
        }

        /// <summary>
        /// Consistency is ensured before the results view opens, and any failure is shown through
        /// the errors handler rather than thrown.
        /// </summary>
        private void ExecuteOpenResultsCommand(object obj)
        {
            try
            {
                this.EnsureDefinitionsConsistency();

                this.reporterRunner.ShowResults();
            }
            catch (Exception error)
            {
                this.Services.ErrorsHandler.HandleUnexpectedException("Could not open spResults".Dot(), error, new OperationSourceInfo(this.Services.ApplicationInfo.ApplicationName));
            }
        }

        private bool CanExecuteOpenSettings(object obj)
        {
            return true;
        }

        /// <summary>
        /// The command parameter is cast to ProjectDataType and passed to the settings window's
        /// Show.
        /// </summary>
        private void ExecuteOpenSettings(object obj)
        {
            var type = (ProjectDataType)obj;
            this.settingsWindowViewModel.Show(type);
        }

        /// <summary>
        /// Closing the view raises View_Closing, so the unsaved-changes handling applies to this
        /// command too.
        /// </summary>
        private void ExecuteCloseCommand(object obj)
        {
            this.View.Close();
        }

        /// <summary>
        /// Turns an execute delegate and an optional can-execute delegate into a routed
        /// CommandBinding registered on the view. Without a can-execute delegate the binding always
        /// reports CanExecute as true.
        /// </summary>
        private void GlobalBinding(ICommand command, Action<object> execute, Func<object, bool> canExecute = null)
        {
            CommandBinding binding = new CommandBinding(command, delegate(object sender, ExecutedRoutedEventArgs args)
            {
                execute(args.Parameter);
            }, delegate(object sender, CanExecuteRoutedEventArgs args)
            {
                args.CanExecute = canExecute == null || canExecute(args.Parameter);
            });

            this.View.RegisterGlobalCommand(binding);
        }

        /// <summary>
        /// Routes the standard WPF application commands and their default shortcuts, such as Ctrl+Z
        /// for Undo, to the same handlers as the ribbon and the context menu. The template-tab
        /// check on Save matches CanExecuteSave.
        /// </summary>
        private void RegisterCommandBindings()
        {
            this.GlobalBinding(ApplicationCommands.Undo, this.ExecuteUndoCommand, this.CanExecuteUndoCommand);
            this.GlobalBinding(ApplicationCommands.Redo, this.ExecuteRedoCommand, this.CanExecuteRedoCommand);
            this.GlobalBinding(ApplicationCommands.Save, _ => this.ExecuteSaveCommand(), _ => !this.Services.GuiController.IsTemplateTabVisible);
            this.GlobalBinding(ApplicationCommands.SaveAs, _ => this.ExecuteSaveAsCommand(), _ => this.CanExecuteSave());
            this.GlobalBinding(ApplicationCommands.New, this.ExecuteNewProjectCommand);
            this.GlobalBinding(ApplicationCommands.Open, this.ExecuteOpenCommand);
            this.GlobalBinding(ApplicationCommands.Close, this.ExecuteCloseCommand);
            this.GlobalBinding(ApplicationCommands.Print, this.ExecutePrintExportCommand, this.CanExecutePrintExportCommand);

            this.GlobalBinding(MeldaZa.Products.Mats.Core.MatsCommands.ActivateDynamicInput, this.ExecuteTryActivateDynamicInput);
            this.GlobalBinding(MeldaZa.Products.Mats.Core.MatsCommands.AddToReport, this.ExecuteAddToReportCommand, this.CanExecuteAddToReportCommand);
        }

        private void ExecuteTryActivateDynamicInput(object obj)
        {
            // First commit pending changes to input elements
            this.Services.MouseAndKeyboard.CommitEditionOfFocusedInputElementExt();
            // Runs after the focused input element's edit has been committed, so the value typed
            // there is not lost when dynamic input takes focus.
            this.Services.Viewports.TryActivateDynamicInput();
        }
        #endregion

        /// <summary>
        /// Accepts a drop only when it holds exactly one path whose extension, without the leading
        /// dot, matches the legacy or the current Mats extension, ignoring case. For any rejection
        /// the user gets an explanation and false is returned.
        /// </summary>
        private bool CheckIfFileIsCorrect(string[] files)
        {
            if (files.Length > 1)
            {
                this.DialogService.Show(
                    DialogService.ActiveWindow,
                    Strings.StringMultipleFileDropUnsupported.Dot(),
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            // GetExtension returns the extension with its dot, for example ".X"; the dot is
            // trimmed to "X" so it compares with the bare extension constants.
            var fileExtension = global::Alphaleonis.Win32.Filesystem.Path.GetExtension(files[0])?.TrimStart('.');
            if (
                !string.Equals(fileExtension, MatsFileExtensionsHelper.LegacyMats8Extension, StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(fileExtension, MatsFileExtensionsHelper.CurrentMatsExtension, StringComparison.OrdinalIgnoreCase))
            {
                this.DialogService.Show(
                    DialogService.ActiveWindow,
                    Strings.StringUnsupportedFileFormat.Dot(),
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }
    }
}
