#region Using Directives

using System;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.SystemCommands;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Localization;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Viewports.API;
#endregion

namespace MeldaZa.Products.Mats.ViewModels.Core
{
	/// <summary>
	/// The view model services.
	/// </summary>
	class ViewModelServices : NotifyPropertyChangedObjectBase, IViewModelServices
	{
		#region Public Properties

		/// <summary>
		/// The viewports manager.
		/// </summary>
		public IViewportsManager Viewports { get; }

		/// <summary>
		/// The snapping cache.
		/// </summary>
		public ISnappingProviderCache SnappingCache { get; }

		/// <summary>
		/// Gets the model validators.
		/// </summary>
		/// <value>
		/// The validators.
		/// </value>
		public IModelValidators Validators { get; }

		/// <summary>
		/// The storage model converter.
		/// </summary>
		public IStorageModelConverter StorageModelConverter { get; }

		/// <summary>
		/// the model rendering context.
		/// </summary>
		public IModelRenderingContext RenderingContext { get; }

		/// <summary>
		/// The IMouseAndKeyboardService.
		/// </summary>
		public IMouseAndKeyboardService MouseAndKeyboard { get; }

		/// <summary>
		/// The editor service.
		/// </summary>
		public IEditorService Editor { get; }

		/// <summary>
		/// The calculator service.
		/// </summary>
		public IAnalyticalModelCalculator AnalyticalModelCalculator { get; }

		/// <summary>
		/// The localization Facade.
		/// </summary>
		public ILocalizationFacade Localization { get; }

		/// <summary>
		/// The default definitions provider.
		/// </summary>
		public IDefaultDefinitionsProvider DefaultDefinitions { get; }

		/// <summary>
		/// Gets the Undo manager scope service.
		/// </summary>
		public IUndoManagerScopeService UndoManagerScopeService { get; }

		/// <summary>
		/// Gets the System info service.
		/// </summary>
		/// <value>
		/// The system info service.
		/// </value>
		public ISystemInfoService SystemInfo { get; }

		/// <summary>
		/// The logger.
		/// </summary>
		public ILogger Logger { get; }

		/// <summary>
		/// The dialog service.
		/// </summary>
		public IDialogService DialogService { get; }

		/// <summary>
		/// The file system service.
		/// </summary>
		public IFileSystemService FileSystemService { get; }

		/// <summary>
		/// The UndoRedo manager.
		/// </summary>
		public IUndoManager UndoManager { get; }

		/// <summary>
		/// The errors handling service.
		/// </summary>
		public IErrorsHandlingService ErrorsHandler { get; }

		/// <summary>
		/// The command factory.
		/// </summary>
		public ICommandFactory CommandFactory { get; }

		/// <summary>
		/// The commands manager.
		/// </summary>
		public ICommandsManager Commands { get; }

		/// <summary>
		/// The system commands provider.
		/// </summary>
		public ISystemCommandsProvider SystemCommands { get; }

		/// <summary>
		/// The application info provider.
		/// </summary>
		public IApplicationInfoProvider ApplicationInfo { get; }

		/// <summary>
		/// The notification service.
		/// </summary>
		public INotificationService NotificationService { get; }

		/// <summary>
		/// The layout service.
		/// </summary>
		public ILayoutService LayoutService { get; }

		/// <summary>
		/// The application GUI controller.
		/// </summary>
		public IApplicationGuiController GuiController { get; }

		/// <summary>
		/// The message bus.
		/// </summary>
		public IMessageBus MessageBus { get; }

		/// <summary>
		/// The settings manager.
		/// </summary>
		public ISettingsManager SettingsManager { get; }

		/// <summary>
		/// The project context.
		/// </summary>
		public IProjectContext ProjectContext { get; }

		/// <summary>
		/// The window locator.
		/// </summary>
		public IWindowLocator WindowLocator { get; }

		/// <summary>
		/// The viewports renderer.
		/// </summary>
		public IViewportsRenderer Renderer
		{
			// Forwarded on every read rather than cached, so it always returns whatever renderer
			// the viewports manager holds at that moment. Reading it before the constructor has
			// run cannot happen, because Viewports is assigned first there.
			get { return Viewports.Renderer; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewModelServices"/> class.
		/// </summary>
		/// <param name="logger">the logger.</param>
		/// <param name="dialogService">the dialog service.</param>
		/// <param name="fileSystemService">the file system service.</param>
		/// <param name="undoManager">the undo manager instance.</param>
		/// <param name="errorsHandler">the errors handling service.</param>
		/// <param name="commandFactory">the command factory.</param>
		/// <param name="commandsManager">the commands manager.</param>
		/// <param name="systemCommandsProvider">the system commands provider.</param>
		/// <param name="applicationInfo">the application info provider.</param>
		/// <param name="notificationService">the notification service.</param>
		/// <param name="layoutService">the layout service.</param>
		/// <param name="guiController">the application GUI controller.</param>
		/// <param name="messageBus">the message bus.</param>
		/// <param name="settingsManager">the settings manager.</param>
		/// <param name="projectContext">the project context.</param>
		/// <param name="windowLocator">the window locator.</param>
		/// <param name="viewports">the viewports manager.</param>
		/// <param name="mouseAndKeyboard">The mouse and keyboard service.</param>
		/// <param name="editorService">the Editor Communicator.</param>
		/// <param name="analyticalModelCalculator">The analytical model calculator service.</param>
		/// <param name="localization">the localization Facade.</param>
		/// <param name="defaultDefinitions">the default definitions provider.</param>
		/// <param name="undoManagerScopeService">Undo manager scope service.</param>
		/// <param name="systemInfo">The system info service.</param>
		/// <param name="snappingCache">the snapping cache.</param>
		/// <param name="validators">The model validators.</param>
		/// <param name="converter">The storage model converter.</param>
		/// <param name="renderingContext">The rendering context.</param>
		/// <exception cref="ArgumentNullException">
		/// Any of the arguments is null.
		/// </exception>
		public ViewModelServices(ILogger logger, IDialogService dialogService, IFileSystemService fileSystemService,
			IUndoManager undoManager, IErrorsHandlingService errorsHandler, ICommandFactory commandFactory, ICommandsManager commandsManager,
			ISystemCommandsProvider systemCommandsProvider, IApplicationInfoProvider applicationInfo, INotificationService notificationService,
			ILayoutService layoutService, IApplicationGuiController guiController, IMessageBus messageBus, ISettingsManager settingsManager,
			IProjectContext projectContext, IWindowLocator windowLocator, IViewportsManager viewports, ISnappingProviderCache snappingCache, IModelValidators validators,
			IStorageModelConverter converter, IModelRenderingContext renderingContext, IMouseAndKeyboardService mouseAndKeyboard, IEditorService editorService,
			IAnalyticalModelCalculator analyticalModelCalculator, ILocalizationFacade localization, IDefaultDefinitionsProvider defaultDefinitions,
			IUndoManagerScopeService undoManagerScopeService, ISystemInfoService systemInfo)
		{
			// Every dependency is checked and assigned here, so each get-only property is non-null
			// for the whole life of the instance. Consumers can therefore use any service without
			// a null check. Passing null for any argument fails construction at once with an
			// ArgumentNullException naming that parameter, rather than failing later at first use.
			Viewports = viewports ?? throw new ArgumentNullException(nameof(viewports));
			// The order of these assignments does not match the parameter list. It also has no
			// effect on behaviour, since the assignments are independent of each other. A failing
			// check stops at the first null in this order, so the reported parameter name is the
			// first null encountered here, not the first null in the signature.
			SnappingCache = snappingCache ?? throw new ArgumentNullException(nameof(snappingCache));
			Validators = validators ?? throw new ArgumentNullException(nameof(validators));
			Logger = logger ?? throw new ArgumentNullException(nameof(logger));
			DialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
			FileSystemService = fileSystemService ?? throw new ArgumentNullException(nameof(fileSystemService));
			UndoManager = undoManager ?? throw new ArgumentNullException(nameof(undoManager));
			ErrorsHandler = errorsHandler ?? throw new ArgumentNullException(nameof(errorsHandler));
			CommandFactory = commandFactory ?? throw new ArgumentNullException(nameof(commandFactory));
			Commands = commandsManager ?? throw new ArgumentNullException(nameof(commandsManager));
			SystemCommands = systemCommandsProvider ?? throw new ArgumentNullException(nameof(systemCommandsProvider));
			ApplicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
			NotificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
			LayoutService = layoutService ?? throw new ArgumentNullException(nameof(layoutService));
			GuiController = guiController ?? throw new ArgumentNullException(nameof(guiController));
			MessageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));
			SettingsManager = settingsManager ?? throw new ArgumentNullException(nameof(settingsManager));
			ProjectContext = projectContext ?? throw new ArgumentNullException(nameof(projectContext));
			WindowLocator = windowLocator ?? throw new ArgumentNullException(nameof(windowLocator));
			// The parameter is named converter but it backs StorageModelConverter. The exception
			// therefore reports "converter", which matters when matching error messages to the
			// container registration.
			StorageModelConverter = converter ?? throw new ArgumentNullException(nameof(converter));
			RenderingContext = renderingContext ?? throw new ArgumentNullException(nameof(renderingContext));
			MouseAndKeyboard = mouseAndKeyboard ?? throw new ArgumentNullException(nameof(mouseAndKeyboard));
			// The editorService parameter is exposed as Editor, and commandsManager as Commands,
			// so the property names and the parameter names differ for these services.
			Editor = editorService ?? throw new ArgumentNullException(nameof(editorService));
			AnalyticalModelCalculator = analyticalModelCalculator ?? throw new ArgumentNullException(nameof(analyticalModelCalculator));
			Localization = localization ?? throw new ArgumentNullException(nameof(localization));
			DefaultDefinitions = defaultDefinitions ?? throw new ArgumentNullException(nameof(defaultDefinitions));
			UndoManagerScopeService = undoManagerScopeService ?? throw new ArgumentNullException(nameof(undoManagerScopeService));
			// Adding a new service requires three matching changes: a get-only property, a
			// constructor parameter and a guarded assignment here. Leaving out the assignment
			// leaves the property null despite the guarantee above.
			SystemInfo = systemInfo ?? throw new ArgumentNullException(nameof(systemInfo));
		}

		#endregion
	}
}
