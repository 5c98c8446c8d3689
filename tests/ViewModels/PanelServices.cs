/*
 * Holds every service that IViewModelServices exposes as a plain settable property, so a test can
 * build a view model and give it only what it uses. No property has an initial value: each is null
 * until a test assigns it. The tests share one instance and replace DialogService, WindowLocator
 * and Viewports on it before building the view models that should see them.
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
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Viewports.API;

namespace Program.Tests.ViewModels
{
    /// <summary>The services a definition panel uses; the ones it does not reach stay empty.</summary>
    internal sealed class PanelServices : IViewModelServices
    {
        public ILogger Logger { get; set; }
        /// <summary>
        /// Replaced by AnsweringCombinationDialogs with a recording dialog service before building
        /// panels whose messages a test checks.
        /// </summary>
        public IDialogService DialogService { get; set; }
        public IFileSystemService FileSystemService { get; set; }
        public IUndoManager UndoManager { get; set; }
        public IErrorsHandlingService ErrorsHandler { get; set; }
        public ICommandFactory CommandFactory { get; set; }
        public ICommandsManager Commands { get; set; }
        public ISystemCommandsProvider SystemCommands { get; set; }
        public IApplicationInfoProvider ApplicationInfo { get; set; }
        public INotificationService NotificationService { get; set; }
        public ILayoutService LayoutService { get; set; }
        public IApplicationGuiController GuiController { get; set; }
        public IMessageBus MessageBus { get; set; }
        public ISettingsManager SettingsManager { get; set; }
        public IProjectContext ProjectContext { get; set; }
        /// <summary>
        /// Set to a fresh recorder each time a load combination panel is built.
        /// </summary>
        public IWindowLocator WindowLocator { get; set; }
        public IViewportsRenderer Renderer { get; set; }
        /// <summary>
        /// Set by the template section tests, either to a manager whose active viewport is a
        /// template editor or to one with no configured answers.
        /// </summary>
        public IViewportsManager Viewports { get; set; }
        public ISnappingProviderCache SnappingCache { get; set; }
        public IModelValidators Validators { get; set; }
        public IStorageModelConverter StorageModelConverter { get; set; }
        public IModelRenderingContext RenderingContext { get; set; }
        public IMouseAndKeyboardService MouseAndKeyboard { get; set; }
        public IEditorService Editor { get; set; }
        public IAnalyticalModelCalculator AnalyticalModelCalculator { get; set; }
        /// <summary>
        /// Fully qualified, as no using directive here brings in its namespace.
        /// </summary>
        public MeldaZa.CoreAssets.AppManager.Mats.Facade.API.ILocalizationFacade Localization { get; set; }
        public IDefaultDefinitionsProvider DefaultDefinitions { get; set; }
        public IUndoManagerScopeService UndoManagerScopeService { get; set; }
        public ISystemInfoService SystemInfo { get; set; }
    }
}
