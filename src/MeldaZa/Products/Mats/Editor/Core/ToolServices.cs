/*
 * Bundles the services an editor tool needs into one object. Every shared dependency is passed
 * straight to the ViewModelServices base, and the editor context menu is the only addition held
 * here.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.SystemCommands;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model.Localization;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.ViewModels.Core;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// Tools written against IToolServices reach the same inherited service members as view models
    /// using ViewModelServices, plus the context menu.
    /// </summary>
    internal sealed class ToolServices : ViewModelServices, IToolServices
    {
        /// <summary>
        /// Parameters go to the base in the same order, except menu, which the base does not take;
        /// menu is stored as given, with no null check.
        /// </summary>
        public ToolServices(ILogger logger, IDialogService dialogService, IFileSystemService fileSystemService,
            IUndoManager undoManager, IErrorsHandlingService errorsHandler, ICommandFactory commandFactory,
            ICommandsManager commandsManager, ISystemCommandsProvider systemCommandsProvider,
            IApplicationInfoProvider applicationInfo, INotificationService notificationService,
            ILayoutService layoutService, IApplicationGuiController guiController, IMessageBus messageBus,
            ISettingsManager settingsManager, IProjectContext projectContext, IWindowLocator windowLocator,
            IViewportsManager viewports, ISnappingProviderCache snappingCache, IModelValidators validators,
            IStorageModelConverter converter, IModelRenderingContext renderingContext,
            IMouseAndKeyboardService mouseAndKeyboard, IEditorService editorService,
            IAnalyticalModelCalculator analyticalModelCalculator, ILocalizationFacade localization,
            IDefaultDefinitionsProvider defaultDefinitions, IUndoManagerScopeService undoManagerScopeService,
            IEditorContextMenu menu, ISystemInfoService systemInfo) : base(logger, dialogService, fileSystemService,
            undoManager, errorsHandler, commandFactory, commandsManager, systemCommandsProvider, applicationInfo,
            notificationService, layoutService, guiController, messageBus, settingsManager, projectContext,
            windowLocator, viewports, snappingCache, validators, converter, renderingContext,
            mouseAndKeyboard, editorService, analyticalModelCalculator, localization, defaultDefinitions,
            undoManagerScopeService, systemInfo)
        {
            EditorContextMenu = menu;
        }

        /// <summary>
        /// Set once in the constructor and read-only afterwards, so every tool using these services
        /// shares the same injected menu instance.
        /// </summary>
        public IEditorContextMenu EditorContextMenu { get; }
    }
}
