/*
 * Drives a modal progress window for one solver run. Show saves the project if needed and then, on
 * the application thread, opens the dialog, which resets state and starts a new ModelSolver. Each
 * progress event updates the report text, state and title, then posts change notifications to the
 * application thread. When the solve is done, solver messages are shown; on success the window
 * closes, the contours scope is activated and the report refreshes. A non-blocking lock stops
 * overlapping Show calls from starting a second run.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using MeldaZa.CoreAssets.GUI.Framework.Tools;

namespace MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow
{
    internal sealed class SolverProcessingWindowViewModel : MatsViewModelBase<ISolverProcessingWindowView>,
        INotifyPropertyChanged, ISolverProcessingWindowViewModel
    {
        private readonly IProjectChangesTracker projectChangesTracker;
        private readonly IMatsInputFileStorageManager inputFileStorageManager;
        private readonly ISolverResultsService solverResultsService;
        private readonly IReporterRunner reporterRunner;

        /// <summary>
        /// Held from Show until the dialog closes or setup fails, so a Show during preparation or
        /// an open run returns at once.
        /// </summary>
        private readonly NonBlockingLock showLock = new NonBlockingLock();

        /// <summary>
        /// Replaced with a new solver on every open; the cancel commands act on whichever run was
        /// started last.
        /// </summary>
        private ModelSolver currentSolver;

        private string windowTitle;

        private bool processingCompleted;

        /// <summary>
        /// Null until a Done state arrives. False if there are no results or the state isn't
        /// SolveCompleted, true otherwise. Reset sets it back to null.
        /// </summary>
        private bool? wasSolveSuccessFull;

        public SolverProcessingWindowViewModel(Lazy<ISolverProcessingWindowView> view, IViewModelServices services,
            IProjectChangesTracker projectChangesTracker, IMatsInputFileStorageManager inputFileStorageManager,
            ISolverResultsService solverResultsService, IReporterRunner reporterRunner) : base(view, services)
        {
            this.projectChangesTracker = projectChangesTracker;
            this.inputFileStorageManager = inputFileStorageManager;
            this.solverResultsService = solverResultsService;
            this.reporterRunner = reporterRunner;
            ExecuteCloseCommand = new DelegateCommand(ExecuteCloseCommandImpl);
            HandleCloseButtonCommand = new DelegateCommand(ExecuteHandleCloseButtonCommand, CanExecuteHandleCloseButtonCommand);
            ExecuteCancelCommand = new DelegateCommand(ExecuteCancelCommandImpl);
        }

        public DelegateCommand HandleCloseButtonCommand { get; }

        public string AnalysisReport { get; private set; }

        public SolverProcessingState ProcessingState { get; private set; }

        public bool ProcessingCompleted
        {
            get => processingCompleted;
            // Raises no notification itself; OnSolverProgress raises it on the application thread.
            // Setting true retitles the window, and setting false leaves the title alone.
            private set
            {
                processingCompleted = value;
                if (value)
                {
                    WindowTitle = Strings.StringProcessingComplete.Dots();
                }
            }
        }

        public string ProcessingStateMsg => ProvideStateMessage(ProcessingState);

        /// <summary>
        /// Maps states to steps 1 to 5. Error and Cancelled map to 0, so the bar empties when a run
        /// stops early.
        /// </summary>
        public int Progress => ProvideProgress(ProcessingState);

        public DelegateCommand ExecuteCloseCommand { get; }

        public DelegateCommand ExecuteCancelCommand { get; }

        public string WindowTitle
        {
            get => windowTitle;
            private set
            {
                // The comparison avoids redundant change events when the same title is set twice.
                if (windowTitle != value)
                {
                    RaisePropertyChanging(nameof(WindowTitle));
                    windowTitle = value;
                    RaisePropertyChanged(nameof(WindowTitle));
                }
            }
        }

        public void Show()
        {
            // Another Show is still preparing or its dialog is open, so this call does nothing.
            if (!showLock.AcquireLock())
            {
                return;
            }
            try
            {
                WindowTitle = Strings.StringPleaseWaitWithDots;

                // Saving was declined or failed, so the lock is freed here and no window opens.
                if (!PrepareProject())
                {
                    showLock.ReleaseLock();
                    return;
                }

                View.SetOwner(Services.WindowLocator.FindMainWindow());
                // The dialog opens asynchronously, so Show returns before the run, and freeing the
                // lock moves to the queued delegate's finally block.
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    try
                    {
                        // A view already shown is skipped, but the finally still frees the lock. A
                        // closed view is only hidden (BaseWindow), so it is shown again.
                        if (View.Visibility != Visibility.Visible)
                        {
                            // OnOpen starts the solver before ShowDialog, which blocks until the
                            // window closes; OnClose then resets for the next opening.
                            OnOpen();
                            View.ShowDialog();
                            OnClose();
                        }
                    }
                    finally
                    {
                        showLock.ReleaseLock();
                    }
                });
            }
            catch (Exception e)
            {
                // Only failures in saving, owner lookup or queuing reach this catch, because the
                // queued delegate runs later.
                if (showLock.IsAcquired())
                {
                    showLock.ReleaseLock();
                }
                Services.ErrorsHandler
                    .HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), e, Services.ApplicationInfo.AppInfo());
            }
        }

        /// <summary>
        /// This method is connected with the red X in the right upper corner of the window.
        /// </summary>
        private void ExecuteHandleCloseButtonCommand(object parameter)
        {
            // Closing mid-run cancels the solver first; once the run has completed, the window
            // only closes.
            if (!ProcessingCompleted)
            {
                ExecuteCancelCommandImpl(parameter);
            }

            // The window can be already closed.
            Ignore.Exception<InvalidOperationException>(() => View.Close());
        }

        private bool CanExecuteHandleCloseButtonCommand(object parameter)
        {
            // Always true, so the close button is never disabled, even during a run.
            return true;
        }

        private void OnOpen()
        {
            // Resetting before starting makes a reopened window begin at the first step with an
            // empty report.
            Reset();
            StartProcessing();
        }

        private void OnClose()
        {
            Reset();
        }

        private void ExecuteCloseCommandImpl(object parameter)
        {
            View.Close();

            // Only a completed solve that reported failure refreshes the report here. Null means
            // no Done state arrived, and true means OnProcessingCompleted already refreshed it.
            if (wasSolveSuccessFull != false)
            {
                return;
            }

            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                reporterRunner.UpdateOnly();
            });
        }

        private void ExecuteCancelCommandImpl(object parameter)
        {
            // The outcome arrives later as a Cancelled progress event, which retitles the window
            // through OnCancelled.
            currentSolver.Cancel();
        }

        private string ProvideStateMessage(SolverProcessingState processingState)
        {
            switch (processingState)
            {
                case SolverProcessingState.CalculatingAnalyticalModel:
                    return Strings.StringGeneratingAnalysisModel.Dots();
                case SolverProcessingState.PreparingSolverInput:
                    return Strings.StringPreparingSolverInput.Dots();
                case SolverProcessingState.SolverProcessing:
                    return Strings.StringSolverProcessing.Dots();
                case SolverProcessingState.ProcessingSolverResults:
                    return Strings.StringProcessingResults.Dots();
                case SolverProcessingState.Done:
                    return Strings.StringProcessingCompleted.Dot();
                case SolverProcessingState.Error:
                    return Strings.StringErrorOccuredDuringProcessing.Dot();
                case SolverProcessingState.Cancelled:
                    return Strings.StringOperationCancelled.Dot();
                default:
                    // Unknown states show no text rather than a stale message.
                    return string.Empty;
            }
        }

        private int ProvideProgress(SolverProcessingState processingState)
        {
            switch (processingState)
            {
                case SolverProcessingState.CalculatingAnalyticalModel:
                    return 1;
                case SolverProcessingState.PreparingSolverInput:
                    return 2;
                case SolverProcessingState.SolverProcessing:
                    return 3;
                case SolverProcessingState.ProcessingSolverResults:
                    return 4;
                case SolverProcessingState.Done:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns true only when a saved file exists for the project. For a loaded, existing,
        /// unchanged file it returns true without saving. Otherwise it saves and checks again: for
        /// a new project with an empty path, a successful save gives it a path on disk and the
        /// result is true.
        /// </summary>
        private bool PrepareProject()
        {
            bool ProjectExists()
            {
                // Both checks are needed: a set path can point to a file that was moved or
                // deleted.
                return !string.IsNullOrWhiteSpace(projectChangesTracker.CurrentlyLoadedFilePath) &&
                       Services.FileSystemService.FileExists(projectChangesTracker.CurrentlyLoadedFilePath!);
            }
            if (ProjectExists() && !projectChangesTracker.HasChanges)
            {
                return true;
            }

            // A null result from SaveProject counts as not saved.
            return (inputFileStorageManager.SaveProject() ?? false) && ProjectExists();
        }

        private void StartProcessing()
        {
            var model = Services.ProjectContext.Model;
            currentSolver = new(model, Services, projectChangesTracker, solverResultsService);
            // Subscribing before Solve ensures the first progress event is not missed.
            currentSolver.SolverProgress += (sender, progress) =>
            {
                OnSolverProgress(progress);
            };
            currentSolver.Solve();
        }

        /// <summary>
        /// Sets the backing values without notifying, then posts all notifications at once to the
        /// application thread, whichever thread raised the event.
        /// </summary>
        private void OnSolverProgress(SolverProcessingProgress progress)
        {
            AnalysisReport = progress.AnalysisReport;
            ProcessingState = progress.ProcessingState;
            // Done, Error and Cancelled are the terminal states; each one sets the "processing
            // complete" title through the ProcessingCompleted setter.
            ProcessingCompleted = progress.ProcessingState == SolverProcessingState.Done ||
                                  progress.ProcessingState == SolverProcessingState.Error ||
                                  progress.ProcessingState == SolverProcessingState.Cancelled;

            if (progress.ProcessingState == SolverProcessingState.Done)
            {
                OnProcessingCompleted();
            }

            if (progress.ProcessingState == SolverProcessingState.Cancelled)
            {
                OnCancelled();
            }

            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                RaisePropertyChanged(nameof(AnalysisReport));
                RaisePropertyChanged(nameof(ProcessingState));
                RaisePropertyChanged(nameof(ProcessingStateMsg));
                RaisePropertyChanged(nameof(Progress));
                RaisePropertyChanged(nameof(ProcessingCompleted));
            });
        }

        private void OnProcessingCompleted()
        {
            // With no results there are no messages to show, so the flag is set to false and the
            // window stays open.
            if (solverResultsService.Results == null)
            {
                wasSolveSuccessFull = false;
                return;
            }
            var success = solverResultsService.State == SolverStateEnum.SolveCompleted;
            wasSolveSuccessFull = success;

            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                // Union keeps all warnings first, then post-solver messages, dropping entries
                // equal under the message type's default equality; each remaining one gets its own
                // modal box.
                var messages = solverResultsService.Results.FinalSolverWarnings.Union(solverResultsService.Results.PostSolverMessages).ToList();
                foreach (var message in messages)
                {
                    Services.DialogService.Show(View as Window, message.Message, Services.ApplicationInfo.ApplicationName,
                        MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK,
                        MessageBoxOptions.None);
                }
                if (success)
                {
                    // ProcessingCompleted is already true, so OnClosing's close handler won't
                    // cancel the finished solver.
                    View.Close();
                    Services.MessageBus.ActiveteScope(ScopeType.Contours);
                    reporterRunner.UpdateOnly();
                }
            });
        }

        private void OnCancelled()
        {
            // Runs after the ProcessingCompleted setter, so this title replaces "processing
            // complete" for cancelled runs.
            WindowTitle = Strings.StringProcessingCancelled.Dots();
        }

        private void Reset()
        {
            // WindowTitle isn't reset here; Show sets it to "please wait" before every opening.
            wasSolveSuccessFull = null;
            AnalysisReport = string.Empty;
            ProcessingCompleted = false;
            ProcessingState = SolverProcessingState.CalculatingAnalyticalModel;
            RefreshAllProperties();
        }
    }
}
