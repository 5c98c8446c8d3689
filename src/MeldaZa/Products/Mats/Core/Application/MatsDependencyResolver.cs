/*
 * Builds the application's object graph by registering mappings from interfaces to implementations
 * in the container inherited from DependencyResolverBase. The mappings are grouped into core
 * services, reporting, views, validators, view models, editor scopes and templates. RegisterAll is
 * the single entry point: it runs those groups in a fixed order, then resolves the reporting
 * application context and passes it to the software activator. A few objects are built directly in
 * CoreServices instead of being left to the container: a settings manager and a reporter settings
 * manager that share one settings provider, an undo manager that is also published through
 * UndoManagerProvider, and a file-based templates loader. The commandline flag given to the
 * constructor is copied into the settings manager's runtime settings.
 */
namespace MeldaZa.Products.Mats.Core.Application
{
    using System;

    using Alphaleonis.Win32.Filesystem;

    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
    using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
    using MeldaZa.CoreAssets.GUI.DesktopControls;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor;
    using MeldaZa.CoreAssets.GUI.Framework;
    using MeldaZa.CoreAssets.GUI.Framework.IO;
    using MeldaZa.CoreAssets.GUI.Framework.Services;
    using MeldaZa.CoreAssets.GUI.Framework.SystemCommands;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
    using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
    using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
    using MeldaZa.CoreAssets.GUI.Reporter.Core.Data.API;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using MeldaZa.CoreAssets.Logger;
    using MeldaZa.CoreAssets.Storage;
    using MeldaZa.CoreAssets.Storage.File;
    using MeldaZa.CoreAssets.Storage.File.Settings;
    using MeldaZa.CoreAssets.Storage.Settings;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Core.Diagnostics;
    using MeldaZa.Products.Mats.Core.Services;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Columns;
    using MeldaZa.Products.Mats.Editor.Columns.Tools;
    using MeldaZa.Products.Mats.Editor.Contours;
    using MeldaZa.Products.Mats.Editor.Contours.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.UI;
    using MeldaZa.Products.Mats.Editor.ExportCTI;
    using MeldaZa.Products.Mats.Editor.Execute;
    using MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow;
    using MeldaZa.Products.Mats.Editor.Execute.Tools;
    using MeldaZa.Products.Mats.Editor.Grid;
    using MeldaZa.Products.Mats.Editor.Grid.Generator;
    using MeldaZa.Products.Mats.Editor.Grid.Tools;
    using MeldaZa.Products.Mats.Editor.Loads;
    using MeldaZa.Products.Mats.Editor.Loads.Tools;
    using MeldaZa.Products.Mats.Editor.ModelDisplay;
    using MeldaZa.Products.Mats.Editor.ModelDisplay.Tools;
    using MeldaZa.Products.Mats.Editor.Nodes;
    using MeldaZa.Products.Mats.Editor.Nodes.Tools;
    using MeldaZa.Products.Mats.Editor.Piles;
    using MeldaZa.Products.Mats.Editor.Piles.Tools;
    using MeldaZa.Products.Mats.Editor.Project;
    using MeldaZa.Products.Mats.Editor.Project.Tools;
    using MeldaZa.Products.Mats.Editor.Restraints;
    using MeldaZa.Products.Mats.Editor.Restraints.Tools;
    using MeldaZa.Products.Mats.Editor.Select;
    using MeldaZa.Products.Mats.Editor.Select.Tools;
    using MeldaZa.Products.Mats.Editor.Slabs;
    using MeldaZa.Products.Mats.Editor.Slabs.Tools;
    using MeldaZa.Products.Mats.Editor.Templates;
    using MeldaZa.Products.Mats.ImportExport;
    using MeldaZa.Products.Mats.ImportExport.API;
    using MeldaZa.Products.Mats.Model.Localization;
    using MeldaZa.Products.Mats.Model.Validation;
    using MeldaZa.Products.Mats.Model.Validation.API;
    using MeldaZa.Products.Mats.Model.Validation.Core;
    using MeldaZa.Products.Mats.Model.Validation.Definitions;
    using MeldaZa.Products.Mats.Rendering;
    using MeldaZa.Products.Mats.Rendering.API;
    using MeldaZa.Products.Mats.Storage;
    using MeldaZa.Products.Mats.Storage.API;
    using MeldaZa.Products.Mats.ViewModels;
    using MeldaZa.Products.Mats.ViewModels.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;
    using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
    using MeldaZa.Products.Mats.ViewModels.DraftingSettings;
    using MeldaZa.Products.Mats.ViewModels.ExportCTI;
    using MeldaZa.Products.Mats.ViewModels.Misc;
    using MeldaZa.Products.Mats.ViewModels.ProjectData;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
    using MeldaZa.Products.Mats.ViewModels.ProjectData.Settings;
    using MeldaZa.Products.Mats.ViewModels.Reporting;
    using MeldaZa.Products.Mats.ViewModels.Reporting.API;
    using MeldaZa.Products.Mats.ViewModels.Settings;
    using MeldaZa.Products.Mats.ViewModels.Templates;
    using MeldaZa.Products.Mats.Viewports;
    using MeldaZa.Products.Mats.Viewports.API;
    using MeldaZa.Products.Mats.Views;
    using MeldaZa.Products.Mats.Views.API;
    using MeldaZa.Products.Mats.Views.DraftingSettings;
    using MeldaZa.Products.Mats.Views.ExportCTI;
    using MeldaZa.Products.Mats.Views.ProjectData;
    using MeldaZa.Products.Mats.Views.Settings;
    using MeldaZa.Products.Mats.Views.Templates;

    /// <summary>
    /// Populates its container once, through RegisterAll. A second RegisterAll call on the same
    /// instance throws, so each instance supports a single registration pass.
    /// </summary>
    internal sealed class MatsDependencyResolver : DependencyResolverBase, IMatsDependencyResolver
    {
        /// <summary>
        /// File name joined to the per-user settings folder in CreateSettingsProvider, giving a
        /// path of the form folder plus "settings.xml".
        /// </summary>
        private const string CnstSettingsFileName = "settings.xml";

        /// <summary>
        /// Set once in the constructor and read only by CoreServices, which copies it into the
        /// settings manager's RuntimeSettings.IsCommandline.
        /// </summary>
        private readonly bool isCommandline;

        /// <summary>
        /// Guard flag for RegisterAll. It is set before the registration groups run, so if one
        /// group throws partway through, a later call still fails with InvalidOperationException
        /// rather than running the groups again.
        /// </summary>
        private bool isRegistered;

        /// <summary>
        /// Only records the mode and sets container options. No registration happens until
        /// RegisterAll is called.
        /// </summary>
        public MatsDependencyResolver(bool isCommandline)
        {
            this.isCommandline = isCommandline;
            this.Container.Options.EnableAutoVerification = !isCommandline;
            this.Container.Options.EnableAutoVerification = false;
        }

        /// <summary>
        /// Runs every registration group in a fixed order and then resolves one service.
        /// CoreServices runs first and creates the settings provider, both settings managers, the
        /// undo manager and the templates loader, which it registers as existing objects. The final
        /// resolve comes after all groups, so everything the reporting context needs has been
        /// registered by then.
        /// </summary>
        public void RegisterAll()
        {
            // A second call on the same resolver instance throws InvalidOperationException instead
            // of repeating the registrations.
            if (this.isRegistered)
            {
                throw new InvalidOperationException("The dependencies are alredy registered".Dot());
            }

            // The static ValidatorProvider is handed this same container before any validator is
            // registered. Code that reaches validators through that provider and code that
            // resolves through this resolver therefore share one set of registrations.
            ValidatorProvider.Container = this.Container;
            this.isRegistered = true;

            this.CoreServices();

            this.Reporting();

            this.Views();

            this.Validators();

            this.ViewModels();

            this.Editor();

            this.Templates();

            // This is the only resolve in RegisterAll, and it runs only after every group has been
            // registered. The resolved reporting context is passed to AssignInfo on the static
            // activator field.
            SoftwareActivatorProxy.activator.AssignInfo(this.Resolve<IMatsReportingApplicationContext>());
        }

        /// <summary>
        /// Registers the editor's shared parts (scopes manager, context menu, left panel) and then,
        /// for each editing area, its scope, panel view and view model, toolbar manager and tools.
        /// Areas that have no toolbar manager or scope here, such as the export and bar set
        /// windows, register only a view and view model pair.
        /// </summary>
        private void Editor()
        {
            // EditorScopesManager
            this.Register<IEditorScopesManager, EditorScopesManager>();

            // Context menu
            this.Register<IEditorContextMenu, EditorContextMenu>();

            // LeftPanel
            this.Register<IEditorLeftPanelViewModel, EditorLeftPanelViewModel>();
            // Views are registered through RegisterView, while view models, scopes, tools and
            // services go through Register. New entries should follow the same split as their
            // neighbours.
            this.RegisterView<IEditorLeftPanelView, EditorLeftPanelView>();

            // Grid
            this.Register<IGridEditorScope, GridEditorScope>();
            // The grid area follows the usual per-area pattern: a scope, a panel view model and
            // view, then a toolbar manager.
            this.Register<IGridEditorPanelViewModel, GridEditorPanelViewModel>();
            this.RegisterView<IGridEditorPanelView, GridEditorPanelView>();
            this.Register<IGridEditorScopeToolbarManager, GridEditorScopeToolbarManager>();

            // GridView Horizontal
            this.RegisterView<IGridLinesEditorHorizontalView, GridLinesEditorHorizontalView>();

            // GridView Vertical
            this.RegisterView<IGridLinesEditorVerticalView, GridLinesEditorVerticalView>();

            // ViewModels
            this.Register<IGridLinesEditorHorizontalViewModel, GridLinesEditorHorizontalViewModel>();
            // Horizontal and vertical grid lines each get their own view and view model pair,
            // registered separately.
            this.Register<IGridLinesEditorVerticalViewModel, GridLinesEditorVerticalViewModel>();

            // EditorScope tools
            this.Register<IAddGridLineTool, AddGridLineTool>();
            this.Register<IMoveGridLineTool, MoveGridLineTool>();
            // Grid-line tools cover adding, moving and selecting lines. Each tool has its own
            // interface, so each can be resolved independently.
            this.Register<ISelectGridLineTool, SelectGridLineTool>();

            // Generator
            this.RegisterView<IGridGeneratorView, GridGeneratorView>();
            // The grid generator is a separate view and view model pair inside the grid area.
            this.Register<IGridGeneratorViewModel, GridGeneratorViewModel>();

            // Toolbar
            this.RegisterView<IGridEditorScopeToolbarView, GridEditorScopeToolbarView>();

            // Slabs
            this.Register<ISlabsEditorScope, SlabsEditorScope>();
            // Slabs have six creation tools, one per shape input: rectangle, circle, circle by
            // radius, polygon, circle by diameter and circle by three points. The diameter tool's
            // interface is IAddSlabCircleDiameterTool, and its class is
            // AddSlabCircleByDiameterTool.
            this.Register<ISlabsEditorPanelViewModel, SlabsEditorPanelViewModel>();
            this.RegisterView<ISlabsEditorPanelView, SlabsEditorPanelView>();
            this.Register<ISlabsEditorScopeToolbarManager, SlabsEditorScopeToolbarManager>();
            this.Register<IAddRectangleSlabTool, AddRectangleSlabTool>();
            this.Register<IAddSlabCircleTool, AddSlabCircleTool>();
            this.Register<IAddSlabCircleByRadiusTool, AddSlabCircleByRadiusTool>();
            this.Register<IAddPolygonSlabTool, AddPolygonSlabTool>();
            this.Register<IAddSlabCircleDiameterTool, AddSlabCircleByDiameterTool>();
            this.Register<IAddSlabCircleByThreePointsTool, AddSlabCircleByThreePointsTool>();

            // Columns
            this.Register<IColumnsEditorScope, ColumnsEditorScope>();
            // Columns have a single creation tool.
            this.Register<IColumnsEditorPanelViewModel, ColumnsEditorPanelViewModel>();
            this.RegisterView<IColumnsEditorPanelView, ColumnsEditorPanelView>();
            this.Register<IColumnsEditorScopeToolbarManager, ColumnsEditorScopeToolbarManager>();
            this.Register<IAddColumnTool, AddColumnTool>();

            // Model Display
            this.Register<IModelDisplayEditorScope, ModelDisplayEditorScope>();
            // Model display registers no tools, only its scope, panel and toolbar manager.
            this.Register<IModelDisplayEditorPanelViewModel, ModelDisplayEditorPanelViewModel>();
            this.RegisterView<IModelDisplayEditorPanelView, ModelDisplayEditorPanelView>();
            this.Register<IModelDisplayEditorScopeToolbarManager, ModelDisplayEditorScopeToolbarManager>();

            // Loads
            this.Register<ILoadsEditorScope, LoadsEditorScope>();
            // Loads come in area and point variants. Each variant has a tool, a panel view model
            // and view, an editor context and an add-mode context, with one toolbar manager shared
            // by both.
            this.Register<ILoadsEditorPanelViewModel, LoadsEditorPanelViewModel>();
            this.RegisterView<ILoadsEditorPanelView, LoadsEditorPanelView>();
            this.Register<IAreaLoadTool, AreaLoadTool>();
            this.Register<IPointLoadTool, PointLoadTool>();
            this.Register<IPointLoadPanelViewModel, PointLoadPanelViewModel>();
            this.Register<IAreaLoadPanelViewModel, AreaLoadPanelViewModel>();
            this.RegisterView<IAreaLoadPanelView, AreaLoadPanelView>();
            this.RegisterView<IPointLoadPanelView, PointLoadPanelView>();
            this.Register<ILoadEditorScopeToolbarManager, LoadEditorScopeToolbarManager>();
            this.Register<IAreaLoadEditorContext, AreaLoadEditorContext>();
            this.Register<IAreaLoadEditorContextAddMode, AreaLoadEditorContextAddMode>();
            this.Register<IPointLoadEditorContext, PointLoadEditorContext>();
            this.Register<IPointLoadEditorContextAddMode, PointLoadEditorContextAddMode>();

            // SnappingPointsCache
            this.Register<ISnappingProviderCache, SnappingProviderCache>();

            // Piles
            this.RegisterView<IPilesEditorPanelView, PilesEditorPanelView>();
            // From piles onward, each area's panel view is registered before its view model and
            // scope.
            this.Register<IPilesEditorPanelViewModel, PilesEditorPanelViewModel>();
            this.Register<IPilesEditorScope, PilesEditorScope>();
            this.Register<IPilesEditorScopeToolbarManager, PilesEditorScopeToolbarManager>();
            this.Register<IAddPilesTool, AddPilesTool>();

            // Contours
            this.RegisterView<IContoursEditorPanelView, ContoursEditorPanelView>();
            // Contours use a pointing tool rather than creation tools.
            this.Register<IContoursEditorPanelViewModel, ContoursEditorPanelViewModel>();
            this.Register<IContoursEditorScope, ContoursEditorScope>();
            this.Register<IContoursEditorScopeToolbarManager, ContoursEditorScopeToolbarManager>();
            this.Register<IContoursPointingTool, ContoursPointingTool>();

            // Execute
            this.RegisterView<ISolverProcessingWindowView, SolverProcessingWindowView>();
            // Besides the execute panel, the execute area has its own solver processing window
            // view and view model.
            this.Register<ISolverProcessingWindowViewModel, SolverProcessingWindowViewModel>();
            this.RegisterView<IExecuteEditorPanelView, ExecuteEditorPanelView>();
            this.Register<IExecuteEditorPanelViewModel, ExecuteEditorPanelViewModel>();
            this.Register<IExecuteEditorScope, ExecuteEditorScope>();
            this.Register<IExecuteEditorScopeToolbarManager, ExecuteEditorScopeToolbarManager>();

            // ExportCTI
            this.RegisterView<IExportCTIWindowView, ExportCTIWindowView>();
            // The export window's view model interface is IExportCTIWindowViewModel, and its class
            // is ExportCtiWindowViewModel (note the different casing).
            this.Register<IExportCTIWindowViewModel, ExportCtiWindowViewModel>();

            // DefaultBarSetWindow
            this.RegisterView<IDefaultBarSetWindowView, DefaultBarSetWindowView>();
            // The default bar set window is another standalone view and view model pair, with no
            // scope.
            this.Register<IDefaultBarSetWindowViewModel, DefaultBarSetWindowViewModel>();

            // Nodes
            this.RegisterView<INodesEditorPanelView, NodesEditorPanelView>();
            // Nodes have five tools: three for adding nodes (single, multiple, circular) and two
            // for vertical and horizontal alignment.
            this.Register<INodesEditorPanelViewModel, NodesEditorPanelViewModel>();
            this.Register<INodesEditorScope, NodesEditorScope>();
            this.Register<INodesEditorScopeToolbarManager, NodesEditorScopeToolbarManager>();
            this.Register<IAddSingleNodeTool, AddSingleNodeTool>();
            this.Register<IAddMultipleNodesTool, AddMultipleNodesTool>();
            this.Register<IAddCircularNodesTool, AddCircularNodesTool>();
            this.Register<IVerticalNodesAlignmentTool, VerticalNodesAlignmentTool>();
            this.Register<IHorizontalNodesAlignmentTool, HorizontalNodesAlignmentTool>();

            // Restraints
            this.RegisterView<IRestraintsEditorPanelView, RestraintsEditorPanelView>();
            // Restraints repeat the pattern used by loads: an editor context, an add-mode context
            // and a single tool.
            this.Register<IRestraintsEditorPanelViewModel, RestraintsEditorPanelViewModel>();
            this.Register<IRestraintsEditorScope, RestraintsEditorScope>();
            this.Register<IRestraintsEditorContext, RestraintsEditorContext>();
            this.Register<IRestraintsEditorContextAddMode, RestraintsEditorContextAddMode>();
            this.Register<IRestraintTool, RestraintTool>();
            this.Register<IRestraintsEditorScopeToolbarManager, RestraintsEditorScopeToolbarManager>();

            // Project
            this.RegisterView<IProjectEditorPanelView, ProjectEditorPanelView>();
            // The project area registers only a panel, a scope and a toolbar manager.
            this.Register<IProjectEditorPanelViewModel, ProjectEditorPanelViewModel>();
            this.Register<IProjectEditorScope, ProjectEditorScope>();
            this.Register<IProjectEditorScopeToolbarManager, ProjectEditorScopeToolbarManager>();

            // Select 
            this.RegisterView<ISelectEditorScopePanelView, SelectEditorScopePanelView>();
            // The select area holds the operations on existing objects: selecting, merging,
            // splitting and offsetting slabs, and moving and copying the model. It also has its
            // own display options and toolbar view pairs.
            this.Register<ISelectEditorScopePanelViewModel, SelectEditorScopePanelViewModel>();
            this.Register<ISelectEditorScope, SelectEditorScope>();
            this.Register<ISelectObjectsTool, SelectObjectsTool>();
            this.Register<ISelectEditorScopeToolbarManager, SelectEditorScopeToolbarManager>();
            this.Register<IMergeSlabsTool, MergeSlabsTool>();
            this.Register<ISplitSlabsTool, SplitSlabsTool>();
            this.Register<IOffsetSlabsTool, OffsetSlabsTool>();
            this.Register<IMoveModelTool, MoveModelTool>();
            this.Register<ICopyModelTool, CopyModelTool>();
            this.Register<ISelectScopeDisplayOptionsViewModel, SelectScopeDisplayOptionsViewModel>();
            this.RegisterView<ISelectScopeDisplayOptionsView, SelectScopeDisplayOptionsView>();
            // The select-state invalidator and the clipboard service are written with their full
            // namespace, MeldaZa.Products.Mats.Editor.Select.Tools.Select, because that namespace
            // is not among the using directives.
            this.Register<MeldaZa.Products.Mats.Editor.Select.Tools.Select.IContextsSelectStateInvalidator, MeldaZa.Products.Mats.Editor.Select.Tools.Select.ContextsSelectStateInvalidator>();
            this.RegisterView<ISelectScopeToolbarView, SelectScopeToolbarView>();
            this.Register<MeldaZa.Products.Mats.Editor.Select.Tools.Select.IModelClipboardService, MeldaZa.Products.Mats.Editor.Select.Tools.Select.ModelClipboardService>();
        }

        /// <summary>
        /// The provider stores settings in the roaming application-data folder under a product
        /// subfolder, in the file named by the constant above. For example, it ends in
        /// "...\MeldaZa\telveVo\settings.xml".
        /// </summary>
        private ISettingsProvider CreateSettingsProvider()
        {
            // Only SettingsException is caught. Any other exception from the folder lookup,
            // directory creation or the provider constructors propagates out through CoreServices
            // and RegisterAll.
            try
            {
                // Path here is the Alphaleonis.Win32.Filesystem type, since System.IO is not
                // imported. Combine joins the roaming ApplicationData folder with two fixed
                // subfolder names.
                var appData = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "MeldaZa",
                    "telveVo");
                // A new cache provider is created on each call and handed only to the XML
                // provider.
                var cacheProvider = new LocalCacheProvider();

                // The folder is created before the XML provider is built on a path inside it.
                DirectoryHelper.CreateDirectory(appData);

                // The returned provider is the one object that CoreServices passes to both
                // settings managers.
                return new XMLSettingsProvider(
                    Path.Combine(appData, CnstSettingsFileName),
                    cacheProvider);
            }
            catch (SettingsException se)
            {
                // The failure is logged through LastChanceLogger, not through the Logger instance
                // that CoreServices registers.
                LastChanceLogger.Instance.Log(LoggingLevel.Error, se);

                // On a SettingsException, registration continues with an EmptyProvider, which then
                // fills every provider argument in CoreServices.
                return new EmptyProvider();
            }
        }

        /// <summary>
        /// Registers one validator per model definition kind (column, design parameters, soil,
        /// concrete, reinforcement, grid line, nodal spring, slaved node, slab, load case, load
        /// combination, pile), then IModelValidators. All of them go into the container that
        /// ValidatorProvider received in RegisterAll.
        /// </summary>
        private void Validators()
        {
            this.Register<IColumnValidator, ColumnValidator>();
            this.Register<IDesignParametersValidator, DesignParametersValidator>();
            this.Register<ISoilValidator, SoilValidator>();
            this.Register<IConcreteValidator, ConcreteValidator>();
            this.Register<IReinforcementValidator, ReinforcementValidator>();
            this.Register<IGridLineValidator, GridLineValidator>();
            this.Register<INodalSpringValidator, NodalSpringValidator>();
            this.Register<ISlavedNodeValidator, SlavedNodeValidator>();
            this.Register<ISlabValidator, SlabValidator>();
            this.Register<ILoadCaseValidator, LoadCaseValidator>();
            this.Register<ILoadCombinationValidator, LoadCombinationValidator>();
            this.Register<IPileValidator, PileValidator>();
            this.Register<IModelValidators, ModelValidators>();
        }

        /// <summary>
        /// Builds the settings and undo objects by hand, wires the static helpers to them, and then
        /// registers those objects as instances alongside ordinary type mappings for services,
        /// storage, rendering, templates, import/export, limits and diagnostics.
        /// </summary>
        private void CoreServices()
        {
            // One provider object serves as both provider arguments of SettingsManager and both
            // provider arguments of the reporter settings manager.
            var settingsProvider = this.CreateSettingsProvider();
            var settingsManager = new SettingsManager(Logger.Instance, settingsProvider, settingsProvider);
            // This is the only place the commandline flag reaches the settings.
            settingsManager.RuntimeSettings.IsCommandline = this.isCommandline;

            // Each lambda captures settingsManager and reads its property every time the helper
            // invokes it. A later change to either acceleration setting is therefore picked up on
            // the next call instead of being fixed at startup.
            EditorHardwareAccelerationHelper.TopViewport.IsHardwareAccelerationEnabledProvider =
                () => settingsManager.EnableViewportHardwareAcceleration;
            EditorHardwareAccelerationHelper.BackgroundViewport.IsHardwareAccelerationEnabledProvider =
                () => settingsManager.EnableBackgroundViewportHardwareAcceleration;

            // The same undoMgr object is assigned to the static UndoManagerProvider here and
            // registered as IUndoManager below, so static and injected access reach one object.
            var undoMgr = new DefaultUndoManager();
            UndoManagerProvider.UndoManager = undoMgr;

            // ReportHelpers is reached from the global namespace root. InitializeAllSettings runs
            // before the object is registered as IMatsReporterSettingsManager.
            var reportSettingsManager = new global::ReportHelpers.MatsReporterSettings(Logger.Instance, settingsProvider, settingsProvider);
            reportSettingsManager.InitializeAllSettings();

            // Logger.Instance, the settings manager, the reporter settings manager and, below, the
            // undo manager and templates loader are registered as the objects already built. Every
            // other entry is a type mapping left to the container.
            this.RegisterInstance<ILogger>(Logger.Instance);
            this.RegisterInstance<MeldaZa.Products.Mats.Core.API.ISettingsManager>(settingsManager);
            this.RegisterInstance<IMatsReporterSettingsManager>(reportSettingsManager);
            this.Register<IDialogService, DialogService>();
            this.Register<IFileSystemService, FileSystemService>();
            this.Register<IViewModelServices, ViewModelServices>();
            this.Register<IToolServices, ToolServices>();
            this.RegisterInstance<IUndoManager>(undoMgr);
            this.Register<INotificationService, NotificationService>();
            this.Register<IErrorsHandlingService, ErrorsHandlingService>();
            this.Register<ICommandFactory, DefaultCommandFactory>();
            this.Register<ICommandsManager, CommandsManager>();
            this.Register<ILayoutService, LayoutService>();
            this.Register<ISystemCommandsProvider, SystemCommandsProvider>();
            this.Register<IApplicationInfoProvider, AppInfoProvider>();
            this.Register<IMessageBus, MessageBus>();
            this.Register<IApplicationGuiController, ApplicationGuiController>();
            this.Register<IProjectContext, ProjectContext>();
            this.Register<IRecentProjectsManager, RecentProjectsManager>();
            this.Register<IStorageModelConverter, StorageModelConverter>();
            this.Register<IProjectChangesTracker, ProjectChangesTracker>();
            this.Register<IDefaultProjectProvider, DefaultProjectProvider>();
            // The application, localization and storage facades map to classes in the root
            // App.Factories namespace.
            this.Register<IApplicationFacade, global::App.Factories.ApplicationFacade>();
            this.Register<ILocalizationFacade, global::App.Factories.LocalizationFacadeImpl>();
            this.Register<IStorageFacade, global::App.Factories.StorageFacadeImpl>();
            this.Register<IMatsInputFileStorageManager, MatsInputFileStorageManager>();
            this.Register<IInputStorageProviderFactory, InputStorageProviderFactory>();
            this.Register<IEmptyProjectProvider, EmptyProjectProvider>();
            this.Register<IWindowLocator, WindowLocator>();
            this.Register<IProjectDataEditionContext, ProjectDataEditionContext>();
            this.Register<IUnitsChangeHelper, UnitsChangeHelper>();
            this.Register<IUserDefaultUnitsHelper, UserDefaultUnitsHelper>();
            this.Register<IViewportsManager, MeldaZa.Products.Mats.Viewports.ViewportsManager>();
            this.Register<IGeometryRenderingContext, GeometryRenderingContext>();
            this.Register<IModelRenderingContext, ModelRenderingContext>();
            this.Register<IMouseAndKeyboardService, MouseAndKeyboardService>();
            this.Register<IEditorService, EditorService>();
            this.Register<IAnalyticalModelCalculator, AnalyticalModelCalculator>();
            this.Register<IDefaultDefinitionsProvider, DefaultDefinitionsProvider>();
            this.Register<IUndoManagerScopeService, UndoManagerScopeService>();
            this.Register<IViewItemsFactory, ViewItemsFactory>();
            this.Register<IReportAvailabilityChecker, MatsReportAvailabilityChecker>();
            this.Register<ILoadCasesContext, LoadCasesContext>();

            // Templates
            var templatesPath = Path.Combine(ApplicationHelper.GetApplicationFileDirectoryPath(), ".\\Templates");
            // templatesPath joins the application file directory with ".\\Templates", for example
            // giving appdir\.\Templates. The "." segment stays in the string and refers to the
            // same folder. The loader is built once with that path and registered as an instance.
            this.RegisterInstance<ITemplatesLoader>(new FileTemplatesLoader(templatesPath));

            // SolverResultsService
            this.Register<ISolverResultsService, SolverResultsService>();

            // Commandline
            this.Register<Commandline.ICommandlineExecutor, Commandline.CommandlineExecutor>();

            // Import / Export
            this.Register<IImportExportFactory, ImportExportFactory>();
            // Import/export registers both a factory and a service.
            this.Register<IImportExportService, ImportExportService>();

            // MatsLimits
            this.Register<IMatsLimits, MatsLimits>();
            // Limits register both the limits type and a service over it.
            this.Register<IMatsLimitsService, MatsLimitsService>();

            //MatsLoggerExtension
            this.Register<Core.Diagnostics.IMatsLoggerExtension, Core.Diagnostics.MatsLoggerExtension>();
            // The logger extension is written with the Core.Diagnostics prefix, and the system
            // info service follows it.
            this.Register<ISystemInfoService, SystemInfoService>();
        }

        /// <summary>
        /// Registers the reporter integration. The IMatsReportingApplicationContext mapping made
        /// here is the one RegisterAll resolves at its end.
        /// </summary>
        private void Reporting()
        {
            this.Register<IMatsReportingApplicationContext, MatsReportingApplicationContext>();
            // The reporter commands and the logging exception handler are classes from the shared
            // CoreAssets reporter, written from the global root.
            this.Register<IReporterCommands, global::MeldaZa.CoreAssets.GUI.Reporter.Core.Application.ReporterCommands>();
            this.Register<IExceptionHandler, global::MeldaZa.CoreAssets.GUI.Reporter.Core.Application.LoggingExceptionHandler>();
            this.Register<IReporterFeaturesDescriptor, MatsReporterFeatureDescriptor>();
            this.Register<IReportFontSizeInfoProvider, ReportFontSizeInfoProvider>();
            this.Register<IReporterDataProvider, ReporterDataProvider>();
            this.Register<IReporterRunner, ReporterRunner>();
        }

        /// <summary>
        /// Registers the main window, ribbon, start page, definitions window and status bar, then
        /// every settings and drafting panel view, the about window and the legacy import window.
        /// </summary>
        private void Views()
        {
            // The main window is the only registration in this resolver that uses
            // RegisterViewResolve. Every other view goes through RegisterView.
            this.RegisterViewResolve<IMainWindow, MainWindow>();
            this.RegisterView<IRibbonView, RibbonView>();
            this.RegisterView<IStartPageView, StartPageView>();
            this.RegisterView<IDefinitionsMainWindow, DefinitionsMainWindow>();
            this.RegisterView<IStatusBarView, StatusBarView>();

            // Settings
            this.RegisterView<IUnitsSettingsPanelView, UnitsSettingsPanelView>();
            // Each settings panel view here has its view model registered in ViewModels under the
            // matching interface.
            this.RegisterView<IDefineSoilPanelView, DefineSoilPanelView>();
            this.RegisterView<IDefineColumnPanelView, DefineColumnPanelView>();
            this.RegisterView<IDefineDesignParametersPanelView, DefineDesignParametersPanelView>();
            this.RegisterView<IStartupDefaultsSettingsPanelView, StartupDefaultsSettingsPanelView>();
            this.RegisterView<IDefineConcretePanelView, DefineConcretePanelView>();
            this.RegisterView<IDefineReinforcementPanelView, DefineReinforcementPanelView>();
            this.RegisterView<IDefineNodalSpringPanelView, DefineNodalSpringPanelView>();
            this.RegisterView<IDefineSlavedNodePanelView, DefineSlavedNodePanelView>();
            this.RegisterView<IDefineSlabPanelView, DefineSlabPanelView>();
            this.RegisterView<IDefineLoadCasePanelView, DefineLoadCasePanelView>();
            this.RegisterView<IDefineServiceLoadCombinationPanelView, DefineServiceLoadCombinationPanelView>();
            this.RegisterView<IDefineUltimateLoadCombinationPanelView, DefineUltimateLoadCombinationPanelView>();
            this.RegisterView<IDefinePilePanelView, DefinePilePanelView>();
            this.RegisterView<ISettingsWindow, SettingsWindow>();
            this.RegisterView<IGeneralSettingsPanelView, GeneralSettingsPanelView>();
            this.RegisterView<IGeneralGridsSettingsPanelView, GeneralGridsSettingsPanelView>();
            this.RegisterView<IGridSettingsPanelView, GridSettingsPanelView>();
            this.RegisterView<IObjectsSettingsPanelView, ObjectsSettingsPanelView>();
            // The reports panel view is written with its full namespace,
            // MeldaZa.Products.Mats.Views.Settings.
            this.RegisterView<MeldaZa.Products.Mats.Views.Settings.IReportsSettingsPanelView, MeldaZa.Products.Mats.Views.Settings.ReportsSettingsPanelView>();

            // Drafting Settings
            this.RegisterView<IDraftingSettingsCoordinatesView, DraftingSettingsCoordinatesView>();
            // The drafting settings panels (coordinates, drawing grid, dynamic input, object snap,
            // snap) mirror the five drafting view models.
            this.RegisterView<IDraftingSettingsDrawingGridView, DraftingSettingsDrawingGridView>();
            this.RegisterView<IDraftingSettingsDynamicInputView, DraftingSettingsDynamicInputView>();
            this.RegisterView<IDraftingSettingsObjectSnapView, DraftingSettingsObjectSnapView>();
            this.RegisterView<IDraftingSettingsSnapView, DraftingSettingsSnapView>();
            this.RegisterView<IAboutWindow, AboutWindow>();

            // Legacy Import
            this.RegisterView<Mats.Views.API.Core.ILegacyImportWindowView, Mats.Views.LegacyImport.LegacyImportWindowView>();
        }

        /// <summary>
        /// Mirrors Views: each main, settings and drafting view has its view model registered here
        /// under the matching interface. The group also registers display options, viewport overlay
        /// and custom prompt factories.
        /// </summary>
        private void ViewModels()
        {
            this.Register<IMainWindowViewModel, MainWindowViewModel>();
            this.Register<IRibbonViewModel, RibbonViewModel>();
            this.Register<IStartPageViewModel, StartPageViewModel>();
            this.Register<IDefinitionsMainViewModel, DefinitionsMainViewModel>();
            this.Register<IStatusBarViewModel, StatusBarViewModel>();

            // Settings
            this.Register<IUnitsSettingsPanelViewModel, UnitsSettingsPanelViewModel>();
            this.Register<IStartupDefaultsSettingsPanelViewModel, StartupDefaultsSettingsPanelViewModel>();
            this.Register<IDefineSoilPanelViewModel, DefineSoilPanelViewModel>();
            this.Register<IDefineColumnPanelViewModel, DefineColumnPanelViewModel>();
            this.Register<IDefineDesignParametersPanelViewModel, DefineDesignParametersPanelViewModel>();
            this.Register<IDefineConcretePanelViewModel, DefineConcretePanelViewModel>();
            this.Register<IDefineReinforcementPanelViewModel, DefineReinforcementPanelViewModel>();
            this.Register<IDefineNodalSpringPanelViewModel, DefineNodalSpringPanelViewModel>();
            this.Register<IDefineSlavedNodePanelViewModel, DefineSlavedNodePanelViewModel>();
            this.Register<IDefineSlabPanelViewModel, DefineSlabPanelViewModel>();
            this.Register<IDefineLoadCasePanelViewModel, DefineLoadCasePanelViewModel>();
            this.Register<IDefineServiceLoadCombinationPanelViewModel, DefineServiceLoadCombinationPanelViewModel>();
            this.Register<IDefineUltimateLoadCombinationPanelViewModel, DefineUltimateLoadCombinationPanelViewModel>();
            this.Register<IDefinePilePanelViewModel, DefinePilePanelViewModel>();
            this.Register<ISettingsWindowViewModel, SettingsWindowViewModel>();
            this.Register<IGeneralSettingsPanelViewModel, GeneralSettingsPanelViewModel>();
            this.Register<IGeneralGridsSettingsPanelViewModel, GeneralGridsSettingsPanelViewModel>();
            this.Register<IGridSettingsPanelViewModel, GridSettingsPanelViewModel>();
            this.Register<IObjectsSettingsPanelViewModel, ObjectsSettingsPanelViewModel>();
            // The reports panel view model is written with its full namespace, matching the view
            // registered in Views.
            this.Register<MeldaZa.Products.Mats.ViewModels.Settings.IReportsSettingsPanelViewModel, MeldaZa.Products.Mats.ViewModels.Settings.ReportsSettingsPanelViewModel>();

            // Drafting Settings
            this.Register<IDraftingSettingsCoordinatesViewModel, DraftingSettingsCoordinatesViewModel>();
            this.Register<IDraftingSettingsDrawingGridViewModel, DraftingSettingsDrawingGridViewModel>();
            this.Register<IDraftingSettingsDynamicInputViewModel, DraftingSettingsDynamicInputViewModel>();
            this.Register<IDraftingSettingsObjectSnapViewModel, DraftingSettingsObjectSnapViewModel>();
            this.Register<IDraftingSettingsSnapViewModel, DraftingSettingsSnapViewModel>();

            // Factories for display options view models and viewport overlays are registered with
            // the view models rather than with the core services.
            this.Register<IDisplayOptionsViewModelFactory, DisplayOptionsViewModelFactory>();
            this.Register<IViewportOverlayFactory, ViewportOverlayFactory>();
            this.Register<IAboutViewModel, AboutViewModel>();

            // Legacy Import
            this.Register<ILegacyImportWindowViewModel, Mats.ViewModels.LegacyImport.LegacyImportWindowViewModel>();
            // The custom prompt factory is registered next to the legacy import view model, at the
            // end of this group.
            this.Register<ICustomPromptFactory, CustomPromptFactory>();
        }

        /// <summary>
        /// Runs last. It registers the template selector window, a templates service, the templates
        /// editor scope and its panel, an actions handler and a base template model provider. The
        /// file templates loader is registered separately, in CoreServices.
        /// </summary>
        private void Templates()
        {
            this.RegisterView<ITemplateSelectorWindow, TemplateSelectorWindow>();
            this.Register<ITemplateSelectorViewModel, TemplateSelectorViewModel>();
            this.Register<ITemplatesService, TemplatesService>();

            // TemplatesEditorPanel
            this.RegisterView<ITemplatesEditorPanelView, TemplatesEditorPanelView>();
            // The templates editor panel follows the same view, view model and scope pattern as
            // the areas registered in Editor, but without a toolbar manager.
            this.Register<ITemplatesEditorPanelViewModel, TemplatesEditorPanelViewModel>();
            this.Register<ITemplatesEditorScope, TemplatesEditorScope>();

            // Other
            this.Register<ITemplateActionsHandler, TemplateActionsHandler>();
            // The actions handler and the base model provider are plain type mappings with no view
            // of their own.
            this.Register<IBaseTemplateModelProvider, BaseTemplateModelProvider>();
        }
    }
}
