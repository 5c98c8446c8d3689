/*
 * Bundles twenty-nine read-only service references into one object, covering logging, dialogs,
 * files, undo, commands, settings, viewports, rendering, validation, storage conversion, editing
 * and localization. Every member is get-only on the interface.
 */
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
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model.Localization;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.ViewModels.Core.API
{
    /// <summary>
    /// Must stay internal: several member types, such as IModelValidators and
    /// IStorageModelConverter, are internal, so a public interface would not compile.
    /// </summary>
    interface IViewModelServices
    {       
        ILogger Logger { get; }
        IDialogService DialogService { get; }
        IFileSystemService FileSystemService { get; }
        IUndoManager UndoManager { get; }
        IErrorsHandlingService ErrorsHandler { get; }
        ICommandFactory CommandFactory { get; }
        ICommandsManager Commands { get; }
        ISystemCommandsProvider SystemCommands { get; }
        IApplicationInfoProvider ApplicationInfo { get; }
        INotificationService NotificationService { get; }
        ILayoutService LayoutService { get; }
        IApplicationGuiController GuiController { get; }
        IMessageBus MessageBus { get; }
        ISettingsManager SettingsManager { get; }
        IProjectContext ProjectContext { get; }
        IWindowLocator WindowLocator { get; }
        IViewportsRenderer Renderer { get; }
        IViewportsManager Viewports { get; }
        ISnappingProviderCache SnappingCache { get; }
        IModelValidators Validators { get; }
        IStorageModelConverter StorageModelConverter { get; }
        IModelRenderingContext RenderingContext { get; }
        IMouseAndKeyboardService MouseAndKeyboard { get; }
        IEditorService Editor { get; }
        IAnalyticalModelCalculator AnalyticalModelCalculator { get; }
        /// <summary>
        /// This partly qualified name resolves through the enclosing MeldaZa namespace, so it
        /// depends on the file staying inside that namespace.
        /// </summary>
        CoreAssets.AppManager.Mats.Facade.API.ILocalizationFacade Localization { get; }
        IDefaultDefinitionsProvider DefaultDefinitions { get; }
        IUndoManagerScopeService UndoManagerScopeService { get; }
        ISystemInfoService SystemInfo { get; }
    }
}
