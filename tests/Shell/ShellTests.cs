/*
 * Runs shell flows on files shipped beside the test assembly. These are legacy import progress
 * relayed over the message bus into the import window's step, a new project built from the default
 * template, the octagonal template built by the template engine, a shipped example opened, and a
 * save cancelled at the newer-version prompt. Each instance gets its own settings file under the
 * temp folder. Two nested classes take the place of the import window, which runs the import when
 * shown, and the notification service, which records warnings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App.Factories;
using DefinitionMapping;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.Templates;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.File.Input;
using MeldaZa.CoreAssets.Storage.File.Settings;
using MeldaZa.CoreAssets.Storage.Input;
using MeldaZa.CoreAssets.Storage.Settings;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.LegacyImport;
using MeldaZa.Products.Mats.ViewModels.Templates;
using MeldaZa.Products.Mats.Views.API.Core;
using ModelSupport;
using Program.Tests.ViewModels;
using StorageContracts;
using Xunit;

namespace Shell
{
    public class ShellTests
    {
        /// <summary>
        /// The folder of the test assembly, which holds Templates, Examples and ProjectData.
        /// </summary>
        private static readonly string Output = Path.GetDirectoryName(typeof(ShellTests).Assembly.Location);

        private static readonly string Templates = Path.Combine(Output, "Templates");

        private readonly ApplicationFacade facade = new ApplicationFacade();

        private readonly SettingsManager settings;

        public ShellTests()
        {
            // A unique file name for each instance, so settings written by one test are never read
            // by another.
            var provider = new XMLSettingsProvider(Path.Combine(Path.GetTempPath(), "shell-" + Guid.NewGuid().ToString("N") + ".xml"), new LocalCacheProvider());
            settings = new SettingsManager(Logger.Instance, provider, provider);
        }

        /// <summary>
        /// The import window's step, shown for the steps the reader reports on a legacy file and the
        /// loader relays (ending with its completion), only goes forward. The loader itself cannot run
        /// here: it hands the reader's steps to the application thread through a Dispatcher member
        /// that Mono's WindowsBase lacks.
        /// </summary>
        [Fact]
        public void LegacyImportProgressRunsForward()
        {
            var reported = new List<ImportProgress>();
            var reader = new LegacyModelReader();
            // Every step the reader reports while reading Small.ma8 is recorded in order, to be
            // replayed later.
            reader.ImportProgressUpdated += (s, e) => reported.Add(e.Progress);
            using (var stream = File.OpenRead(Path.Combine(Output, "ProjectData", "Data", "Small.ma8")))
            {
                reader.Read(stream, new LegacyModelImportOptions { MergeSimilarElements = true });
            }

            // Appended after reading so that the replay ends with ImportingCompleted, which the
            // assert on ImportingStatus expects.
            reported.Add(ImportProgress.ImportingCompleted);
            var services = new PanelServices { MessageBus = new MessageBus(), WindowLocator = new WindowLocator() };
            // Showing the window replays each recorded step onto the message bus as one message,
            // with the step's name as its text; the view model hears them through the same
            // services.MessageBus.
            var view = new ImportWindow(() => reported.ForEach(step => services.MessageBus.NotifyLegacyImportMessageReceived(new LegacyImportMessageEventArgs(step.ToString(), step))));
            var window = new LegacyImportWindowViewModel(new Lazy<ILegacyImportWindowView>(() => view), services);
            var steps = new List<int>();
            // Records the new step each time CurrentStep raises PropertyChanged.
            window.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(window.CurrentStep)) steps.Add(window.CurrentStep); };

            window.Show();

            Assert.Equal(ImportingStatus.Completed, window.ImportingStatus);
            // Equal counts mean each relayed message produced exactly one step change: for
            // example, 3 messages must give 3 steps.
            Assert.Equal(reported.Count, steps.Count);
            for (int i = 1; i < steps.Count; i++)
            {
                Assert.True(steps[i] > steps[i - 1], string.Join(", ", steps));
            }

            // The last step must lie between 1 and TotalSteps.
            Assert.InRange(steps[steps.Count - 1], 1, window.TotalSteps);
        }

        /// <summary>New starts from the shipped default project of the startup unit system and design code, without a warning.</summary>
        [Fact]
        public void NewProjectStartsFromTheShippedTemplate()
        {
            var undo = new DefaultUndoManager();
            var notifications = new Notifications();
            // The provider uses the real template loader over Templates and the recording
            // Notifications, so any warning raised during creation would show up in Warnings.
            var provider = new DefaultProjectProvider(undo, facade, new InputStorageProviderFactory(), new FileTemplatesLoader(Templates), settings,
                new StorageModelConverter(undo, facade), Logger.Instance, notifications, new AppInfoProvider(), new EmptyProjectProvider(undo, settings, facade),
                new UserDefaultUnitsHelper(settings));

            var model = provider.CreateProjectWithDefaultValues();

            Assert.Empty(notifications.Warnings);
            Assert.Equal(settings.StartupDefaultDesignCode, model.ModelInfo.DesignCode);
            Assert.Equal(settings.StartupDefaultUnitSystem, model.ModelInfo.UnitSystem);
        }

        /// <summary>The template selector's package lists the octagonal template, and the template engine builds its mat on the shipped base project.</summary>
        [Fact]
        public void ShippedTemplateBuildsAMat()
        {
            // Reading the package for en-US must give exactly one group with exactly one template.
            var group = Assert.Single(new TemplatePackageReader(Logger.Instance, new FileSystemService()).Read(Templates, "en-US"));
            var template = Assert.Single(group.TemplateDefinitions);
            Assert.Equal("Octagonal", template.Name);
            // Supplies the shipped base project for the unit system and design code the engine is
            // given.
            var baseModel = new BaseTemplateModelProvider(settings, new FileTemplatesLoader(Templates), new InputStorageProviderFactory(), facade.StorageFacade);

            // The base model is passed as a delegate, so it is created only when the engine calls
            // it.
            var engine = TemplateEngineFactory.Create(template.Definition, group.TemplatesGroup, UnitSystem.SIMetric, DesignCodeId.CSAA23314,
                () => baseModel.Create(UnitSystem.SIMetric, DesignCodeId.CSAA23314));
            engine.SetParameterValues();
            var model = engine.Execute();

            Assert.Single(model.Shapes);
            Assert.Single(model.Nodes);
            // The design code passed to the engine ends up on the built model.
            Assert.Equal(DesignCodeId.CSAA23314, model.ModelInfo.DesignCode);
        }

        [Fact]
        public void ShippedExampleOpens()
        {
            // Loads the stored form only; no conversion to the editable model takes place.
            var result = facade.StorageFacade.Load(new InputStorageProviderFactory().Create(Path.Combine(Output, "Examples", "Octagonal.mats")), new EmptyMatsStorageCallback());

            Assert.True(result.IsValid);
            Assert.NotEmpty(result.MainStorageModel.Shapes);
        }

        /// <summary>
        /// Saving over a file that a newer version wrote asks first; a save cancelled there writes
        /// nothing, so the edit stays unsaved (and the exit prompt still asks) and the save answers
        /// cancelled, not done.
        /// </summary>
        [Fact]
        public void ASaveCancelledAtTheNewerVersionPromptKeepsTheChangesUnsaved()
        {
            var path = Path.Combine(Path.GetTempPath(), "shell-" + Guid.NewGuid().ToString("N") + ".mats");
            using (var file = new FileInputStorageProvider(path))
            {
                // Version 99.0 is set on both the storage metadata and its one entry, which gives
                // the newer-version file this test needs.
                var storage = file.CreateStorage(new InputStorageMetadata("Mat", "99.0", DateTime.Now, DateTime.Now, EncryptionMethod.None));
                storage.CreateEntry("Model/Model.json", new Version(99, 0)).WriteData(new MemoryStream(new byte[] { 1 }));
                file.SaveData(storage, null);
            }

            // The bytes are kept so the test can show afterwards that the file was not touched.
            var written = File.ReadAllBytes(path);
            var project = new Program.Tests.ProductModel.ProductModelTests().Project();
            var tracker = new ProjectChangesTracker(project.UndoManager) { CurrentlyLoadedFilePath = path };
            var commands = new DefinitionPanelsTests.ServiceRecorder<ICommandsManager>();
            // Values here are keyed by member name, with the getter in its CLR get_ form.
            commands.Values["get_OpenTemplatesSelector"] = new DefinitionPanelsTests.ServiceRecorder<IDelegateCommandProxy>().Object;
            var dialogs = new DefinitionPanelsTests.ServiceRecorder<IDialogService>();
            // The dialog answers Cancel, which is the answer given at the newer-version prompt.
            dialogs.Values["Show"] = MessageBoxResult.Cancel;
            var services = new PanelServices
            {
                ProjectContext = project,
                UndoManager = project.UndoManager,
                MessageBus = new MessageBus(),
                Commands = commands.Object,
                WindowLocator = new DefinitionPanelsTests.ServiceRecorder<IWindowLocator>().Object,
                MouseAndKeyboard = new DefinitionPanelsTests.ServiceRecorder<IMouseAndKeyboardService>().Object,
                GuiController = new DefinitionPanelsTests.ServiceRecorder<IApplicationGuiController>().Object,
                ErrorsHandler = new DefinitionPanelsTests.ServiceRecorder<IErrorsHandlingService>().Object,
                DialogService = dialogs.Object,
                ApplicationInfo = new AppInfoProvider(),
            };
            var manager = new MatsInputFileStorageManager(services, new DefinitionPanelsTests.ServiceRecorder<IRecentProjectsManager>().Object, facade, new StorageModelConverter(project.UndoManager, facade),
                new InputStorageProviderFactory(), tracker, null, new DefinitionPanelsTests.ServiceRecorder<ITemplateActionsHandler>().Object, new UndoManagerScopeService(), null, null, null);
            // Opening and completing a composite action records an edit on the undo manager the
            // tracker follows, so the project has unsaved changes before the save.
            project.UndoManager.BeginCompositeMementoAction();
            project.UndoManager.CompleteCompositeMementoAction();

            // Null is the cancelled answer, as opposed to a completed save.
            Assert.Null(manager.SaveProject());
            Assert.True(tracker.HasChanges);
            // The file still holds exactly the bytes written above, so nothing was saved.
            Assert.Equal(written, File.ReadAllBytes(path));
            File.Delete(path);
        }

        /// <summary>The import window without its XAML: showing it runs the given import.</summary>
        private sealed class ImportWindow : ILegacyImportWindowView
        {
            /// <summary>
            /// Run inside ShowDialog, so the whole import happens while the view model's Show
            /// waits, the way a modal dialog blocks.
            /// </summary>
            private readonly Action import;

            public ImportWindow(Action import) => this.import = import;

            public event CancelEventHandler Closing;
            public event EventHandler Activated;
            public event MouseButtonEventHandler PreviewMouseDown;
            public event RoutedEventHandler Loaded;
            public event KeyEventHandler KeyDown;
            public event EventHandler<ValidationErrorEventArgs> BindingValidationOccurred;

            public bool? DialogResult { get; set; }
            public Visibility Visibility { get; set; }
            public bool IsActive => true;
            public bool CloseWithEscape { get; set; }
            public object DataContext { get; set; }
            public CommandBindingCollection CommandBindings => null;
            public InputBindingCollection InputBindings => null;

            public void Show()
            {
            }

            public bool? ShowDialog()
            {
                import();
                // Returns whatever the view model set on DialogResult, or null if it set nothing.
                return DialogResult;
            }

            public void Close()
            {
            }

            public void SetOwner(object owner)
            {
            }
        }

        /// <summary>
        /// Keeps warnings only: info and error messages are dropped, and no notification items are
        /// ever listed.
        /// </summary>
        private sealed class Notifications : INotificationService
        {
            public List<string> Warnings { get; } = new List<string>();
            public IEnumerable<NotificationItem> NotificationItems => Array.Empty<NotificationItem>();
            public ICommand ClearNotificationItemsCommand => null;

            public void PublishInfo(OperationSourceInfo source, string message)
            {
            }

            public void PublishWarning(OperationSourceInfo source, string message) => Warnings.Add(message);

            public void PublishWarning(OperationSourceInfo source, string message, Exception exception) => Warnings.Add(message);

            public void PublishError(OperationSourceInfo source, string message)
            {
            }

            public void PublishError(OperationSourceInfo source, string message, Exception exception)
            {
            }
        }
    }
}
