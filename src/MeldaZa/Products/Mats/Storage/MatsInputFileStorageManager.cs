/*
 * Opens, creates and saves project files, and asks the user about unsaved or version-mismatched
 * files. Opening picks a loader by file extension (a merging loader for the legacy extension, a
 * default loader for the current one). LoadProjectInternal runs that loader with undo disabled,
 * converts the storage model and hands the result to the message bus as a loaded project. Saving
 * builds an input storage provider from the tracked path or a save dialog, converts the live model
 * and writes it through the storage facade. The shared projectChangesTracker holds the dirty flag,
 * the loaded and imported paths and the display name. Every open and new-project path first passes
 * the unsaved-changes prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using DefinitionMapping;
using StorageContracts;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.FileExtensions;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.Input;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Templates;
using ArgumentNullException = System.ArgumentNullException;

namespace MeldaZa.Products.Mats.Storage
{
    /// <summary>
    /// The class implements the storage callback interface and passes itself to the loaders and to
    /// StorageFacade.Save, so the Report/Inform/Confirm methods below are how those components
    /// reach the user.
    /// </summary>
    internal sealed class MatsInputFileStorageManager : NotifyPropertyChangedObjectBase, API.IMatsInputFileStorageManager, IMatsStorageCallback
    {
        #region Fields

        private readonly IRecentProjectsManager recentProjectsManager;
        private readonly IProjectContext matsProjectContext;
        private readonly IInputStorageProviderFactory inputStorageProviderFactory;

        private readonly IUndoManager undoManager;
        private readonly IStorageModelConverter storageModelConverter;
        private readonly IFileSystemService fileSystemService;
        private readonly IErrorsHandlingService errorsHandlingService;
        /// <summary>
        /// Shared state for the current project: dirty flag, loaded file path, imported legacy file
        /// path and display name; most methods here read or reset it.
        /// </summary>
        private readonly IProjectChangesTracker projectChangesTracker;
        private readonly IDialogService dialogService;
        private readonly IApplicationFacade applicationFacade;
        private readonly IDefaultProjectProvider defaultProjectProvider;
        private readonly IUndoManagerScopeService undoManagerScopeService;
        private readonly INotificationService notificationService;
        private readonly ILogger logger;
        private readonly IApplicationInfoProvider applicationInfoProvider;
        /// <summary>
        /// Only handed to the legacy merging loader in MyCreateProjectLoader.
        /// </summary>
        private readonly ILegacyImportWindowViewModel legacyImportWindow;
        /// <summary>
        /// Applied only to storage models produced by the legacy merging loader.
        /// </summary>
        private readonly IUserDefaultUnitsHelper userDefaultUnitsHelper;
        /// <summary>
        /// Cleared after a successful Save As.
        /// </summary>
        private readonly ISolverResultsService solverResultsService;

        #endregion

        /// <summary>
        /// Only services is null-checked; the other dependencies are stored as passed, and several
        /// fields are taken from the services bundle instead of their own parameters.
        /// </summary>
        public MatsInputFileStorageManager(IViewModelServices services,
            IRecentProjectsManager recentProjectsManager,
            IApplicationFacade applicationFacade,
            IStorageModelConverter storageModelConverter,
            IInputStorageProviderFactory inputStorageProviderFactory,
            IProjectChangesTracker projectChangesTracker,
            IDefaultProjectProvider defaultProjectProvider,
            ITemplateActionsHandler templateActionsHandler,
            IUndoManagerScopeService undoManagerScopeService,
            ILegacyImportWindowViewModel legacyImportWindow,
            IUserDefaultUnitsHelper userDefaultUnitsHelper,
            ISolverResultsService solverResultsService)
        {
            this.recentProjectsManager = recentProjectsManager;
            this.Services = services ?? throw new ArgumentNullException(nameof(services));
            this.matsProjectContext = Services.ProjectContext;
            this.inputStorageProviderFactory = inputStorageProviderFactory;
            this.undoManager = Services.UndoManager;
            this.storageModelConverter = storageModelConverter;
            this.fileSystemService = Services.FileSystemService;
            this.errorsHandlingService = Services.ErrorsHandler;
            this.projectChangesTracker = projectChangesTracker;
            this.dialogService = Services.DialogService;
            this.applicationFacade = applicationFacade;
            this.defaultProjectProvider = defaultProjectProvider;
            this.undoManagerScopeService = undoManagerScopeService;
            this.notificationService = Services.NotificationService;
            this.logger = Services.Logger;
            this.applicationInfoProvider = Services.ApplicationInfo;
            this.legacyImportWindow = legacyImportWindow;
            this.userDefaultUnitsHelper = userDefaultUnitsHelper;
            this.solverResultsService = solverResultsService;
            // Before anything is loaded, the tracker shows the untitled name.
            this.projectChangesTracker.CurrentProjectFileName = Strings.StringUntitled;

            // Open requests from the message bus, such as picks from the recent documents list,
            // come in here and go to LoadProject or ExecuteOpenProject.
            this.Services.MessageBus.LoadProjectRequested += RecentDocumentsListViewModel_ProjectOpenRequested;
            this.Services.Commands.OpenTemplatesSelector.SetCommand(templateActionsHandler.ShowSelector);
            // Other components can ask on the bus for the save-prompt outcome; the handler writes
            // it back into the event args.
            this.Services.MessageBus.AskForSaveIfChangesArePresentRequested += MessageBus_AskForSaveIfChangesArePresentRequested;
        }

        #region Events
        /// <summary>
        /// Raised after a project has been loaded or created, just before the project-loaded
        /// notification is handed to the application thread.
        /// </summary>
        public event EventHandler LoadingProject;
        #endregion

        #region Interface Implementations/Overrides

        public IViewModelServices Services { get; }
        /// <summary>
        /// Builds a new options object on each read, with StructuralGridOnlyForColumns set.
        /// </summary>
        public LegacyModelImportOptions LegacyImportOptions => new LegacyModelImportOptions() { StructuralGridOnlyForColumns = true };

        /// <summary>
        /// Resolved on each access, so dialogs are parented to whatever window is active at that
        /// moment.
        /// </summary>
        private Window OwnerWindow => Services.WindowLocator.GetActiveWindow();

        /// <summary>
        /// Returns true after a successful load and false when the file is missing or the loader
        /// reports failure. When the save prompt is not answered with success, its result (false or
        /// null) is returned unchanged. When an exception is caught, the value reached so far is
        /// returned.
        /// </summary>
        public bool? LoadProject(string path, bool checkForExistingChanges)
        {
            bool? retVal = null;

            var opSourceInfo = new OperationSourceInfo(Strings.StringStorage, path);
            var exceptionHappened = false;
            var treatAsNewProject = false;
            var cancelled = false;
            try
            {
                // A prompt answered with Cancel or a failed save sets cancelled, so the finally
                // block leaves the tracker exactly as it was.
                if (checkForExistingChanges)
                {
                    retVal = AskForSaveIfChangesArePresent();
                    if (retVal != true)
                    {
                        cancelled = true;
                        return retVal;
                    }
                }

                if (this.fileSystemService.FileExists(path))
                {
                    // Null for a missing or unrecognised extension, in which case no load runs.
                    IProjectLoader projectLoader = MyCreateProjectLoader(path);
                    if (projectLoader != null)
                    {
                        retVal = LoadProjectInternal(projectLoader, opSourceInfo, out cancelled);
                        // The local flag is true only when the load succeeded and the loader's own
                        // TreatAsNewProject is false. Downstream, this flag decides whether the
                        // path is recorded as the loaded file and used as the display name.
                        treatAsNewProject = retVal == true && !projectLoader.TreatAsNewProject;
                    }
                }
                else
                {
                    retVal = false;
                }

                // Only a successful load closes the backstage, leaves template editing and adds
                // the path to the recent list.
                if (retVal == true)
                {
                    Services.GuiController.IsBackstageOpen = false;
                    Services.GuiController.ExitTemplateEdition();
                    this.recentProjectsManager.AddNew(path);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // On access denied, the user sees an error naming the path, and the flag is
                // cleared so the path is not recorded as loaded.
                Services.Logger.Log(LoggingLevel.Warning, ex);
                Services.DialogService.Error(Services.WindowLocator.GetActiveWindow(), Strings.StringAccessToTheFileXIsDenied.FormatText(path).Dot());
                exceptionHappened = true;
                treatAsNewProject = false;
            }
            catch (Exception ex)
            {
                errorsHandlingService.HandleUnexpectedException(ex, "{C86B171A-1495-4DCB-BA99-40BEF0A34493}", opSourceInfo);
                exceptionHappened = true;
            }
            finally
            {
                // Runs after success, failure and caught exceptions, but not after a cancel (a
                // cancelled save prompt or a legacy loader that returned no result). Then
                // CurrentlyLoadedFilePath becomes the path when the flag is set, and null
                // otherwise, so a failed load also forgets the previous path.
                if (!cancelled)
                {
                    this.projectChangesTracker.CurrentlyLoadedFilePath = treatAsNewProject ? path : null;
                    // After an exception, only the loaded path above is updated; the display name
                    // and imported path keep their previous values.
                    if (!exceptionHappened)
                    {
                        if (treatAsNewProject)
                        {
                            projectChangesTracker.CurrentlyImportedFilePath = null;
                            // A blank path falls back to the untitled name; otherwise only the
                            // file name part is shown, for example "C:\p\beam.x" gives "beam.x".
                            this.projectChangesTracker.CurrentProjectFileName = string.IsNullOrWhiteSpace(path) ? Strings.StringUntitled : Alphaleonis.Win32.Filesystem.Path.GetFileName(path);
                        }
                        else
                        {
                            this.projectChangesTracker.CurrentProjectFileName = null;
                        }

                        // The leading dot is trimmed so the comparison uses a bare extension, as
                        // in MyCreateProjectLoader: ".x" becomes "x", compared case-insensitively.
                        var extension = Alphaleonis.Win32.Filesystem.Path.GetExtension(path) ?? string.Empty.Space();
                        extension = extension.TrimStart('.');
                        // Checked after the branch above, which may have cleared the imported
                        // path, so a legacy file always ends up recorded as imported, whether or
                        // not the load succeeded.
                        if (string.Equals(extension, MatsFileExtensionsHelper.LegacyMats8Extension, StringComparison.OrdinalIgnoreCase))
                        {
                            projectChangesTracker.CurrentlyImportedFilePath = path;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Prompts about unsaved changes once, then shows the open dialog and calls LoadProject
        /// with checkForExistingChanges false, so the user is not asked twice. Returns null when
        /// the dialog is dismissed and false when an exception is handled.
        /// </summary>
        public bool? ExecuteOpenProject(string initialDirectory)
        {
            var opSourceInfo = new OperationSourceInfo(Strings.StringStorage);
            try
            {
                var retVal = AskForSaveIfChangesArePresent();
                if (retVal != true)
                {
                    return retVal;
                }

                var fileFilters = new List<FileExtensionFilter>
                {
                    new FileExtensionFilter("All spMats Files", MatsFileExtensionsHelper.AllProjectExtensions),
                    new FileExtensionFilter(Strings.StringSpMatsInputFiles, MatsFileExtensionsHelper.CurrentMatsExtension),
                    new FileExtensionFilter("MA8", MatsFileExtensionsHelper.LegacyMats8Extension),
                };

                // Falls back to the first recent project whose directory still exists when the
                // given directory is empty or missing.
                var validInitialDirectory = MyTryGetValidInitialPathForOpenProject(initialDirectory);
                var filePath = fileSystemService.ExecuteOpenFileDialog(new OpenFileDialogOptions(fileFilters, MatsFileExtensionsHelper.CurrentMatsExtension, validInitialDirectory));
                // Attached so that any error report below names the chosen file.
                opSourceInfo.FilePath = filePath;
                if (!string.IsNullOrEmpty(filePath))
                {
                    return LoadProject(filePath, false);
                }
                return null;
            }
            catch (Exception ex)
            {
                // Access-denied errors get their own handling; anything else goes to the generic
                // unexpected-error handler.
                if (!errorsHandlingService.TryHandleUnauthorizedAccessException(Strings.StringCouldNotOpenTheFile.Dot(), ex, opSourceInfo))
                    errorsHandlingService.HandleUnexpectedException(Strings.StringAnErrorOccuredWhileExportingCtiFiles.Dot(), ex, opSourceInfo);
                return false;
            }
        }

        /// <summary>
        /// Writes to the tracked loaded path and shows a save dialog only when there is none.
        /// </summary>
        public bool? SaveProject()
        {
            return MyExecuteSaveProject(false);
        }

        /// <summary>
        /// Always shows the save dialog, even when a path is already tracked.
        /// </summary>
        public bool? SaveAsProject()
        {
            return MyExecuteSaveProject(true);
        }

        /// <summary>
        /// Uses the same unsaved-changes prompt as AskForSaveIfChangesArePresent, inline. Yes with
        /// a save that does not return true gives false, Cancel gives null, and No goes on to
        /// discard the changes.
        /// </summary>
        public bool? CreateNewProject()
        {
            if (projectChangesTracker.HasChanges)
            {
                var text = (Strings.StringTheProjectHasBeenModifiedAndNotSaved.Dot(true) + Strings.StringWouldYouLikeToSaveTheProjectFirst.Question());
                var messageImage = dialogService.ShowExt(OwnerWindow, MatsGlobalInfo.ShortName, text, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
                switch (messageImage)
                {
                    case MessageBoxResult.Yes:
                        if (SaveProject() != true)
                        {
                            return false;
                        }

                        break;

                    case MessageBoxResult.Cancel:
                        return null;
                }
            }

            // Change detection and undo are off while the default model is built, so creating it
            // is not recorded as user edits. The finally block turns undo back on, even on
            // failure.
            using (undoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false))
            {
                try
                {
                    undoManager.IsEnabled = false;
                    projectChangesTracker.CurrentProjectFileName = null;
                    projectChangesTracker.CurrentlyImportedFilePath = null;
                    projectChangesTracker.CurrentlyLoadedFilePath = null;
                    // Paths and name are cleared before Reset, so the new project starts untitled,
                    // unimported and unchanged.
                    projectChangesTracker.Reset();
                    var matsMainModel = defaultProjectProvider.CreateProjectWithDefaultValues();
                    OnLoadingProject();
                    // Passes isNewProject true, unlike the load path, which passes false.
                    MyRaiseProjectLoaded(matsMainModel, true);
                    return true;
                }
                catch (Exception ex)
                {
                    errorsHandlingService.HandleUnexpectedException(ex, "{7FF2ED60-313E-4D7B-8373-CD369FA94864}", new OperationSourceInfo(Strings.StringStorage));
                    return false;
                }
                finally
                {
                    undoManager.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Returns the prompt outcome: true when there are no changes, the user saved, or the user
        /// chose No; false when the save did not succeed; null on Cancel.
        /// </summary>
        public bool? HandleApplicationExit()
        {
            return AskForSaveIfChangesArePresent();
        }

        /// <summary>
        /// Each of these callback reports publishes to the notification service, tagged with the
        /// currently loaded file path, then shows the same text in a modal dialog.
        /// </summary>
        public void ReportUnsupportedInputProjectCreatedWithNewerMats()
        {
            var message = Strings.StringTheInputProjectIsNotSupported.Dot(true) + Environment.NewLine;
            message += Strings.StringTheInputProjectHasBeenCreatedWithANewerVersionOfSpMatsWithDisabledBackwardAndForwardCompatibilityMode.Dot();
            this.notificationService.PublishError(MyGetOperationSourceInfoWithFileName(), message);
            dialogService.Show(OwnerWindow, message, applicationInfoProvider.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
        }

        public void ReportUnsupportedInputFileNoDataFound()
        {
            var message = Strings.StringTheInputProjectIsNotSupported.Dot(true) + Environment.NewLine;
            message += Strings.StringNoValidInputDataFound.Dot();
            this.notificationService.PublishError(MyGetOperationSourceInfoWithFileName(), message);
            dialogService.Show(OwnerWindow, message, applicationInfoProvider.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
        }

        public void InformOpenInputFileWithNewerFileVersions()
        {
            var message = Strings.StringTheInputProjectHasBeenCreatedWithANewerVersionOfSpMatsAndMayContainFeaturesNotAvailableInThisVersionOfSpMats.Dot();
            this.notificationService.PublishInfo(MyGetOperationSourceInfoWithFileName(), message);
            dialogService.Show(OwnerWindow, message, applicationInfoProvider.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
        }

        /// <summary>
        /// The default button is No. No opens a save dialog for a different file, Yes keeps the
        /// current provider with the flag false, and Cancel returns no provider. Any other dialog
        /// result returns null.
        /// </summary>
        public OverwriteConfirmation ConfirmOverwriteOfInputProjectCreatedWithNewerMatsVersion(IInputStorageProvider currentInputStorageProvider)
        {
            var message = Strings.StringTheSelectedInputProjectHasBeenCreatedWithANewerVersionOfSpMats.Dot(true);
            message += Strings.StringWouldYouLikeToOverwriteTheExistingFile.Question();

            var proceed = this.dialogService.Show(OwnerWindow, message, applicationInfoProvider.ApplicationName, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.No);
            switch (proceed)
            {
                case MessageBoxResult.No:
                    var fileFilters = new List<FileExtensionFilter>
                    {
                        new FileExtensionFilter(Strings.StringSpMatsInputFiles, MatsFileExtensionsHelper.CurrentMatsExtension),
                    };

                    // The dialog starts in the directory of the currently loaded file, or in a
                    // recent project directory when that one no longer exists.
                    var newFilePath = this.fileSystemService.ExecuteFileSaveDialog(new SaveFileDialogOptions(fileFilters,
                        MatsFileExtensionsHelper.CurrentMatsExtension,
                        MyTryGetValidInitialPathForSaveProject(this.projectChangesTracker.CurrentlyLoadedFilePath)));

                    IInputStorageProvider inputStorageProvider = null;
                    if (!string.IsNullOrEmpty(newFilePath))
                    {
                        inputStorageProvider = this.inputStorageProviderFactory.Create(newFilePath);
                    }

                    // The flag is true only when a new path was chosen and a provider was created
                    // for it.
                    return new OverwriteConfirmation(inputStorageProvider, inputStorageProvider != null, newFilePath);
                case MessageBoxResult.Yes:
                    return new OverwriteConfirmation(currentInputStorageProvider, false, null);
                case MessageBoxResult.Cancel:
                    return new OverwriteConfirmation(null, false, null);
            }
            return null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when the loader yields a valid result; it never returns null. The
        /// loader is disposed in the finally block on every path, so callers must not use it
        /// afterwards. cancelled is set only when the legacy merging loader returns no result at
        /// all.
        /// </summary>
        internal bool? LoadProjectInternal(IProjectLoader projectLoader, OperationSourceInfo operationSourceInfo, out bool cancelled)
        {
            bool retVal = false;
            cancelled = false;

            using (this.undoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false))
            {
                try
                {
                    // Undo stays off for the whole load, so loading the model does not create undo
                    // history.
                    undoManager.IsEnabled = false;
                    LoadResult loadResult = projectLoader.Load();

                    // A null or invalid result leaves retVal false without showing a message here.
                    if (loadResult != null && loadResult.IsValid)
                    {
                        OnLoadingProject();
                        MainStorageModel storageModel = loadResult.MainStorageModel;
                        if (projectLoader is MergingLegacyProjectLoader)
                        {
                            // Legacy merges are switched to the user's default units before
                            // conversion to the application model.
                            storageModel = this.userDefaultUnitsHelper.ChangeToDefaultUnits(storageModel);
                        }

                        // The tracker is reset right after the loaded model is handed off, so the
                        // loaded state counts as unchanged.
                        MyRaiseProjectLoaded(this.storageModelConverter.Convert(storageModel), false);
                        this.projectChangesTracker.Reset();
                        if (projectLoader.TreatAsNewProject)
                        {
                            // For loaders flagged TreatAsNewProject, a composite memento action is
                            // begun and completed with nothing in between, while undo is still
                            // disabled.
                            undoManager.BeginCompositeMementoAction();
                            undoManager.CompleteCompositeMementoAction();
                        }
                        retVal = true;
                    }

                    // A null result from the legacy loader counts as a user cancel, which tells
                    // LoadProject to leave the tracker untouched.
                    if (projectLoader is MergingLegacyProjectLoader && loadResult == null)
                    {
                        cancelled = true;
                    }
                }
                catch (ValidationFailureException ex)
                {
                    // Validation failures are shown as "older version" errors followed by the
                    // exception's message, both in notifications and in a dialog.
                    logger.Log(LoggingLevel.Error, ex);
                    string message = Strings.StringCouldNotOpenAProjectWrittenByAnOlderVersionOfSpMats.Dot() + Environment.NewLine;
                    message += ExceptionHelper.GetExceptionMessage(ex);
                    this.notificationService.PublishError(operationSourceInfo, message);
                    dialogService.Show(OwnerWindow, message, applicationInfoProvider.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }
                catch (StorageException ex)
                {
                    string message = Strings.StringAnErrorOccurredWhileOpeningTheFile.Dot(true) + ExceptionHelper.GetCustomExceptionMessage(ex);
                    logger.Log(LoggingLevel.Error, ex);
                    this.notificationService.PublishError(operationSourceInfo, message);
                    dialogService.Show(OwnerWindow, message, applicationInfoProvider.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }
                catch (Exception ex)
                {
                    errorsHandlingService.HandleUnexpectedException(ex, "{39037D78-CBD0-4300-80AE-A20D146AA8E9}", operationSourceInfo);
                }
                finally
                {
                    // Undo is re-enabled and the loader disposed even when an exception was caught
                    // above.
                    undoManager.IsEnabled = true;
                    if (projectLoader != null)
                    {
                        projectLoader.Dispose();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Raises LoadingProject, with no effect when nothing is subscribed.
        /// </summary>
        protected void OnLoadingProject()
        {
            this.LoadingProject?.Invoke(this, EventArgs.Empty);
        }

        private void MessageBus_AskForSaveIfChangesArePresentRequested(object sender, AskForSaveIfChangesArePresentEventArgs e)
        {
            // The result is written back into the args, so the sender reads it right after raising
            // the event.
            e.Result = AskForSaveIfChangesArePresent();
        }

        private void RecentDocumentsListViewModel_ProjectOpenRequested(object sender, LoadProjectRequestedEventArgs e)
        {
            // A file path is checked for existence and then loaded with the unsaved-changes
            // prompt. Otherwise the path is used as the starting directory of the open dialog.
            if (e.IsFilePath)
            {
                if (this.fileSystemService.FileExists(e.Path))
                {
                    LoadProject(e.Path, true);
                }
                else
                {
                    this.dialogService.Show(OwnerWindow, Strings.StringSorryWeCouldntFindYourFile.Dot(true) + Strings.StringItIsPossibleItWasMovedRenamedOrDeleted.Dot(), this.applicationInfoProvider.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                }
            }
            else
            {
                ExecuteOpenProject(e.Path);
            }
        }

        private OperationSourceInfo MyGetOperationSourceInfoWithFileName()
            => new OperationSourceInfo(Strings.StringStorage, this.projectChangesTracker.CurrentlyLoadedFilePath);

        /// <summary>
        /// Returns null when the path has no extension or an unrecognised one. The legacy loader
        /// gets a read stream opened here, while the current-format loader gets a storage provider.
        /// </summary>
        private IProjectLoader MyCreateProjectLoader(string path)
        {
            var extension = Alphaleonis.Win32.Filesystem.Path.GetExtension(path);
            if (string.IsNullOrWhiteSpace(extension))
            {
                return null;
            }
            // Drops the leading dot that GetExtension includes: "m.a.x" gives ".x" and then "x".
            extension = extension.Substring(1);

            if (string.Equals(extension, MatsFileExtensionsHelper.LegacyMats8Extension, StringComparison.OrdinalIgnoreCase))
            {
                return new MergingLegacyProjectLoader(applicationFacade.StorageFacade, this, this.fileSystemService.OpenRead(path), Services.MessageBus, legacyImportWindow);
            }

            if (string.Equals(extension, MatsFileExtensionsHelper.CurrentMatsExtension, StringComparison.OrdinalIgnoreCase))
            {
                return new DefaultProjectLoader(applicationFacade.StorageFacade, this, inputStorageProviderFactory.Create(path));
            }
            return null;
        }

        /// <summary>
        /// Returns true when saved, null when the user cancels the file dialog or the storage
        /// facade reports a cancelled write, and false on a failed write or any caught exception.
        /// ActionAbortException is swallowed and also yields false.
        /// </summary>
        private bool? MyExecuteSaveProject(bool saveAs)
        {
            IInputStorageProvider inputStorageProvider = null;
            var operationSourceInfo = MyGetOperationSourceInfoWithFileName();
            var success = false;
            // Change detection and undo are both off for the whole save, so the commit and
            // timestamp steps below create no undo entries.
            using (undoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false))
            using (undoManager.Disable())
            {
                try
                {
                    // The set removes the duplicate when the main window is also the active one,
                    // so pending edits are committed once per distinct window before anything is
                    // read.
                    var editFinalizingSources = new HashSet<object>
                    {
                        this.Services.WindowLocator.FindMainWindow(),
                        this.Services.WindowLocator.GetActiveWindow(),
                    };
                    editFinalizingSources.ForEachItem(item => Services.MouseAndKeyboard.CommitOrCancelEdition(item, true));

                    var path = projectChangesTracker.CurrentlyLoadedFilePath;
                    if (!string.IsNullOrEmpty(path))
                    {
                        inputStorageProvider = this.inputStorageProviderFactory.Create(projectChangesTracker.CurrentlyLoadedFilePath);
                    }

                    // A provider built from the tracked path is discarded for Save As. The dialog
                    // starts from GetFileNameForSave.
                    if (inputStorageProvider == null || saveAs)
                    {
                        inputStorageProvider?.Dispose();
                        inputStorageProvider = null;
                        path = projectChangesTracker.GetFileNameForSave();
                        MyExecuteProjectSaveDialog(ref path, out inputStorageProvider);
                    }

                    // No provider means the dialog was dismissed, so nothing is written.
                    if (inputStorageProvider == null)
                    {
                        return null;
                    }

                    // Edits are committed app-wide, definitions made consistent and the
                    // modification time stamped in UTC before conversion, so the saved file
                    // carries all three.
                    Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();
                    MatsModelHelper.EnsureDefinitionsConsistency(matsProjectContext);
                    matsProjectContext.Model.ProjectInfo.ModificationTime = DateTime.UtcNow;
                    var matsModel = this.storageModelConverter.Convert(matsProjectContext.Model);

                    // This instance is passed as the callback, so an overwrite confirmation for a
                    // newer-version file comes back through
                    // ConfirmOverwriteOfInputProjectCreatedWithNewerMatsVersion.
                    var result = applicationFacade.StorageFacade.Save(inputStorageProvider, this, matsModel, new WriteOptions(true));
                    if (result != null && result.Success)
                    {
                        // The storage facade may report a different final path through
                        // ProviderData, and that path is the one recorded.
                        if (result.ProviderData != null)
                        {
                            path = result.ProviderData as string;
                        }
                    }
                    else
                    {
                        // Nothing was written (a cancelled overwrite prompt, or a failed write), so
                        // the changes stay unsaved: null for a cancel, false for a failure.
                        return result != null && result.WriteCanceled ? (bool?)null : false;
                    }

                    // Only after a successful write: the project is marked clean and the written
                    // path recorded. The imported path is cleared, so a legacy import becomes an
                    // ordinary project file.
                    projectChangesTracker.MarkNoChanges();
                    projectChangesTracker.CurrentlyLoadedFilePath = path;
                    projectChangesTracker.CurrentlyImportedFilePath = null;
                    Services.GuiController.IsBackstageOpen = false;
                    Services.GuiController.ExitTemplateEdition();
                    recentProjectsManager.AddNew(path);
                    if (saveAs)
                    {
                        // Solver results are dropped after Save As only.
                        this.solverResultsService.Clear();
                    }
                    success = true;
                }
                catch (ActionAbortException)
                {
                }
                catch (Exception ex)
                {
                    if (!errorsHandlingService.TryHandleUnauthorizedAccessException(Strings.StringCouldNotSaveTheFile.Dot(), ex, operationSourceInfo))
                    {
                        errorsHandlingService.HandleUnexpectedException(ex, operationSourceInfo);
                    }
                }
                finally
                {
                    // Runs on every exit, including the early returns, so the provider is always
                    // disposed.
                    inputStorageProvider?.Dispose();
                }
            }
            return success;
        }

        /// <summary>
        /// fileName goes in as the suggested path and comes out as the chosen path, which is empty
        /// or null when cancelled. The provider is created only for a chosen path.
        /// </summary>
        private void MyExecuteProjectSaveDialog(ref string fileName, out IInputStorageProvider inputStorageProvider)
        {
            inputStorageProvider = null;

            var fileFilters = new List<FileExtensionFilter>
            {
                new FileExtensionFilter(Strings.StringSpMatsInputFiles, MatsFileExtensionsHelper.CurrentMatsExtension),
            };

            var initialDirectory = MyTryGetValidInitialPathForSaveProject(fileName);
            var saveFileDialogOptions =  new SaveFileDialogOptions(fileFilters, MatsFileExtensionsHelper.CurrentMatsExtension, initialDirectory);
            // The suggestion becomes the initial file name without its extension, for example
            // "C:\p\beam.x" gives "beam" in the directory "C:\p" when that directory exists.
            if (!string.IsNullOrEmpty(fileName))
                saveFileDialogOptions.InitialFileName = Alphaleonis.Win32.Filesystem.Path.GetFileNameWithoutExtension(fileName);

            fileName = fileSystemService.ExecuteFileSaveDialog(saveFileDialogOptions);
            if (!string.IsNullOrEmpty(fileName))
            {
                inputStorageProvider = inputStorageProviderFactory.Create(fileName);
            }
        }

        /// <summary>
        /// True when there are no changes, when the user chose No, or when a chosen save succeeded.
        /// A save that returns null or false, including a cancelled save dialog, gives false.
        /// Cancel gives null.
        /// </summary>
        private bool? AskForSaveIfChangesArePresent()
        {
            if (projectChangesTracker.HasChanges)
            {
                var text = (Strings.StringTheProjectHasBeenModifiedAndNotSaved.Dot(true) + Strings.StringWouldYouLikeToSaveTheProjectFirst.Question());
                var messageImage = dialogService.ShowExt(OwnerWindow, MatsGlobalInfo.ShortName, text, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
                switch (messageImage)
                {
                    case MessageBoxResult.Yes:
                        if (SaveProject() != true)
                            return false;
                        break;

                    case MessageBoxResult.Cancel:
                        return null;
                }
            }

            return true;
        }

        private void MyRaiseProjectLoaded(MatsModel matsMainModel, bool isNewProject)
        {
            // The project-loaded notification is handed to
            // LayoutHelper.BeginInvokeOnApplicationThread, so bus listeners run on the application
            // thread.
            LayoutHelper.BeginInvokeOnApplicationThread(() => Services.MessageBus.NotifyProjectLoaded(matsMainModel, isNewProject, false));
        }

        /// <summary>
        /// Keeps the given directory if it exists. Otherwise returns the first recent project
        /// directory that exists, or null when none does, which leaves the dialog's default.
        /// </summary>
        private string MyTryGetValidInitialPathForOpenProject(string selectedPath)
        {
            if (string.IsNullOrEmpty(selectedPath) || !this.fileSystemService.DirectoryExists(selectedPath))
            {
                var recentEntry = this.recentProjectsManager.RecentProjects.FirstOrDefault(item => this.fileSystemService.DirectoryExists(item.DirectoryPath));
                selectedPath = recentEntry?.DirectoryPath;
            }
            return selectedPath;
        }

        /// <summary>
        /// Uses the directory part of a full path, for example "C:\p\m.x" gives "C:\p", then
        /// applies the same existence fallback as for opening.
        /// </summary>
        private string MyTryGetValidInitialPathForSaveProject(string selectedProjectFullPath)
        {
            string selectedProjectDirectory = null;
            if (!string.IsNullOrEmpty(selectedProjectFullPath))
            {
                selectedProjectDirectory = Alphaleonis.Win32.Filesystem.Path.GetDirectoryName(selectedProjectFullPath);
            }
            return MyTryGetValidInitialPathForOpenProject(selectedProjectDirectory);
        }
        #endregion
    }
}
