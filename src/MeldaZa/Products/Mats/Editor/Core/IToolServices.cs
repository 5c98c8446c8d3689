namespace MeldaZa.Products.Mats.Editor.Core
{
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

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface IToolServices : System.ComponentModel.INotifyPropertyChanged
    {
        IViewportsManager Viewports { get; }
        ISnappingProviderCache SnappingCache { get; }
        IModelValidators Validators { get; }
        IStorageModelConverter StorageModelConverter { get; }
        IModelRenderingContext RenderingContext { get; }
        IMouseAndKeyboardService MouseAndKeyboard { get; }
        IEditorService Editor { get; }
        IAnalyticalModelCalculator AnalyticalModelCalculator { get; }
        ILocalizationFacade Localization { get; }
        IDefaultDefinitionsProvider DefaultDefinitions { get; }
        IUndoManagerScopeService UndoManagerScopeService { get; }
        ISystemInfoService SystemInfo { get; }
        ILogger Logger { get; }
        IDialogService DialogService { get; }
        IFileSystemService FileSystemService { get; }
        IUndoManager UndoManager { get; }
        IErrorsHandlingService ErrorsHandler { get; }
        ICommandsManager Commands { get; }
        ISystemCommandsProvider SystemCommands { get; }
        IApplicationInfoProvider ApplicationInfo { get; }
        INotificationService NotificationService { get; }
        IApplicationGuiController GuiController { get; }
        IMessageBus MessageBus { get; }
        ISettingsManager SettingsManager { get; }
        IProjectContext ProjectContext { get; }
        IWindowLocator WindowLocator { get; }
        IViewportsRenderer Renderer { get; }
        void UnsubscribeAllEvents();
    }
}
