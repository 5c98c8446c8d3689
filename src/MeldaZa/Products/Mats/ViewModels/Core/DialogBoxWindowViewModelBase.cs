/*
 * Runs a modal settings dialog whose panels edit the project model inside one undoable composite
 * action, keeping the edits on OK and rolling them back on Cancel. OpenDialog builds the tree once
 * and snapshots the serialized model. It then opens scopes, turns off outdated checks, starts the
 * composite action, initializes the panels, selects the requested tree item and posts ShowDialog
 * to the application thread. OK pushes pending UI edits, validates and commits each panel, and
 * HandleCommitResults finishes the undo action and closes. Cancel, or a close by the window
 * chrome, undoes or discards the action. OpenDialog works only when its non-blocking lock is
 * acquired, and that lock is released once ShowDialog returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using MeldaZa.CoreAssets;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.Model;
using System.Windows.Input;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Core.Services;

namespace MeldaZa.Products.Mats.ViewModels.Core
{
	internal abstract class DialogBoxWindowViewModelBase<TView> : MatsViewModelBase<TView> where TView : class, IApplicationWindow
	{
		/// <summary>
		/// Root items of the tree; ForEach, Find and the expand and collapse commands walk from
		/// here.
		/// </summary>
		public RadObservableCollection<ProjectDataTreeItem> Items { get; } = new RadObservableCollection<ProjectDataTreeItem>();
		/// <summary>
		/// Flat list filled by BuildTree with every item reachable from Items.
		/// </summary>
		public RadObservableCollection<ProjectDataTreeItem> AllItems { get; } = new RadObservableCollection<ProjectDataTreeItem>();

		/// <summary>
		/// When false no snapshot, scopes, outdated-check switch or composite action is made at
		/// open, and OK and Cancel skip the undo steps.
		/// </summary>
		protected bool UseUndoManager { get; set; } = true;
		/// <summary>
		/// When true, preview input is marked handled while the active panel reports errors.
		/// </summary>
		protected bool BlockInteractionWhenInError { get; set; } = true;

		private ProjectDataTreeItem activeTreeItem;
		private ProjectDataTreeItem selectedTreeItem;
		/// <summary>
		/// Grid item read from the selected definition panel after OK; the next OpenDialog scrolls
		/// to it when no definition is passed.
		/// </summary>
		private object lastSelectedPanelGridItem;
		private ProjectDataType lastSelectedItem;

		private List<IProjectDataPanel> panels = new List<IProjectDataPanel>();
		private bool isClosing;

		/// <summary>
		/// Serialized model taken at open; CheckHasChanges compares the current model against it.
		/// </summary>
		private string modelStateOnDialogOpen;

		private readonly IStorageModelConverter storageModelConverter;
		private readonly IReportAvailabilityChecker availabilityChecker;
		private readonly ISolverResultsService solverResults;

		/// <summary>
		/// True while a close through the window chrome must be treated as Cancel.
		/// </summary>
		private bool handleViewClosing = true;
		/// <summary>
		/// Set after the first BuildTree so reopening the dialog does not add the items to AllItems
		/// again.
		/// </summary>
		private bool treeIsBuilt;
		private readonly NonBlockingLock locker = new NonBlockingLock();

		/// <summary>
		/// Scopes opened by OpenDialog; every end path disposes and clears them through
		/// CleanDisposables.
		/// </summary>
		private readonly List<IDisposable> disposables = new List<IDisposable>();

		protected DialogBoxWindowViewModelBase(
			Lazy<TView> view,
			IViewModelServices services,
			IStorageModelConverter storageModelConverter,
			IReportAvailabilityChecker availabilityChecker,
			ISolverResultsService solverResults)
			: base(view, services)
		{
			this.storageModelConverter = storageModelConverter ?? throw new ArgumentNullException(nameof(storageModelConverter));
			this.availabilityChecker = availabilityChecker;
			this.solverResults = solverResults;

			CollapseTreeCommand = new DelegateCommand(ExecuteCollapseTreeCommand);
			ExpandTreeCommand = new DelegateCommand(ExecuteExpandTreeCommand);
			OkCommand = new DelegateCommand(ExecuteOkCommand, CanExecuteOkCommand);
			CancelCommand = new DelegateCommand(ExecuteCancelCommand);
			HandlePreviewInteractionCommand = new DelegateCommand(ExecuteHandlePreviewInteractionCommand);
		}

		public ProjectDataTreeItem ActiveTreeItem
		{
			get => activeTreeItem;
			set
			{
				// The old panel is deactivated before the field changes, so two panels are never
				// active at once.
				if (activeTreeItem != value)
				{
					try
					{
						activeTreeItem?.Panel?.OnPanelDeactivated();
						activeTreeItem = value;

						// A panel whose view object does not exist yet becomes active without
						// OnPanelActivated being called.
						if (value?.Panel?.ViewObject != null)
						{
							value.Panel?.OnPanelActivated();
						}

						InvalidateCommands();
						RaisePropertyChanged(nameof(ActiveTreeItem));
					}
					catch (Exception exception)
					{
						// The error is reported and not rethrown; if it happened after the
						// assignment, the field keeps the new item.
						Services.ErrorsHandler.HandleUnexpectedException("Could not navigate to selected section".Dot(), exception, "Project Data");
					}
				}
			}
		}

		public ProjectDataTreeItem SelectedTreeItem
		{
			get => selectedTreeItem;
			set
			{
				if (selectedTreeItem != value)
				{
					selectedTreeItem = value;

					// Headers can be selected but do not change the active panel or
					// LastSelectedItem.
					if (value != null && !value.IsHeader)
					{
						ActiveTreeItem = value;
						LastSelectedItem = value.ProjectDataType;
					}

					InvalidateCommands();
					RaisePropertyChanged(nameof(SelectedTreeItem));
				}
			}
		}

		public ProjectDataType LastSelectedItem
		{
			get => lastSelectedItem;
			set
			{
				if (lastSelectedItem != value)
				{
					lastSelectedItem = value;

					InvalidateCommands();
					RaisePropertyChanged(nameof(LastSelectedItem));
				}
			}
		}

		public DelegateCommand CancelCommand { get; }
		public DelegateCommand OkCommand { get; }
		public DelegateCommand ExpandTreeCommand { get; }
		public DelegateCommand CollapseTreeCommand { get; }
		public bool? DialogResult { get; private set; }
		public DelegateCommand HandlePreviewInteractionCommand { get; }

		protected List<IProjectDataPanel> Panels
		{
			get => panels;
			set => SetProperty(ref panels, value);
		}

		protected bool IsClosing
		{
			get => isClosing;
			set => SetProperty(ref isClosing, value);
		}

		/// <summary>
		/// Sets up the undo session and posts the modal show; the caller returns before the dialog
		/// closes, and the lock stays held until ShowDialog returns in the posted callback.
		/// </summary>
		public virtual void OpenDialog(ProjectDataType projectDataType, object definition = null)
		{
			try
			{
				if (locker.AcquireLock())
				{
					if (!treeIsBuilt)
					{
						BuildTree();
						treeIsBuilt = true;
					}

					DialogResult = null;
					handleViewClosing = true;

					if (UseUndoManager)
					{
						// Snapshot taken before the composite action starts, so Cancel can tell
						// whether anything really changed.
						modelStateOnDialogOpen = MatsModelHelper.GetSerializedModel(storageModelConverter, Project.Model);

						disposables.Add(Services.UndoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false));
						disposables.Add(availabilityChecker.Disable());

						DisableIsOutDatedChecks();

						UndoManager.BeginCompositeMementoAction();
					}

					InitializeData();

					// Find visits the whole tree and returns the last match it meets.
					var dataTreeItem = Find(projectDataType);

					if (dataTreeItem?.Panel is IDefinitionPanelViewModel panelViewModel)
					{
						panelViewModel.ScrollTo(definition ?? lastSelectedPanelGridItem);
					}

					if (dataTreeItem != null)
					{
						// Reselecting the same item would not run the setter, so the panel is
						// activated directly, as after an earlier OK.
						if (SelectedTreeItem == dataTreeItem)
						{
							dataTreeItem.Panel?.OnPanelActivated();
						}
						else
						{
							SelectedTreeItem = dataTreeItem;
						}
					}

					View.SetOwner(Services.WindowLocator.FindMainWindow());

					// Posted rather than run inline; after ShowDialog returns the active panel is
					// deactivated and OnDialogEnded runs before the lock is released.
					LayoutHelper.BeginInvokeOnApplicationThread(() =>
					{
						try
						{
							View.ShowDialog();
							ActiveTreeItem?.Panel?.OnPanelDeactivated();
							OnDialogEnded();
						}
						finally
						{
							locker.ReleaseLock();
						}
					});
				}
			}
			catch (Exception exception)
			{
				// Cleanup after a failed setup; TransactionDepth shows whether the composite
				// action was already begun.
				locker.ReleaseLock();
				if (UseUndoManager)
				{
					// A setup that fails once the composite action has begun ends it as Cancel does.
					// The scopes taken so far are disposed and the outdated checks turned back on.
					if (UndoManager.TransactionDepth > 0)
					{
						if (CheckHasChanges())
						{
							UndoManager.Undo(UndoManagerFlags.ImmediateUndo);
						}
						else
						{
							UndoManager.DiscardLastCompositeUndoAction();
						}

						UndoManager.CompleteCompositeMementoAction();
					}

					EnableIsOutDatedChecks();
					CleanDisposables();
				}
				Services.ErrorsHandler.HandleUnexpectedException("Failed to open definitions.", exception, Strings.StringDefinitions);
			}
		}

		protected virtual void HandleViewClosing(object sender, CancelEventArgs e)
		{
			// A window closed by its own chrome counts as Cancel. Paths that close the view
			// themselves clear the flag first. Clearing it here too keeps the closing of the
			// application, which closes the hidden dialog again, from cancelling twice.
			if (handleViewClosing)
			{
				handleViewClosing = false;
				DoCancel();
			}
		}

		/// <summary>
		/// The base tree is the flattened content of Items; derived classes can build it another
		/// way.
		/// </summary>
		protected virtual void BuildTree()
		{
			ForEach(AllItems.Add);
		}

		protected bool PanelsHaveErrors()
		{
			return panels.Any(item => item.CheckHasErrors());
		}

		/// <summary>
		/// One result per panel, in panel order; HandleCommitResults decides from these whether to
		/// close.
		/// </summary>
		protected virtual IList<SettingsCommitResult> CommitChanges() =>
			panels.Select(loopSettingsPanel => loopSettingsPanel.CommitChanges()).ToList();

		protected virtual void OnDialogEnded()
		{
		}

		protected override void InvalidateCommands()
		{
			base.InvalidateCommands();

			CancelCommand.InvalidateCanExecute();
			OkCommand.InvalidateCanExecute();
			CollapseTreeCommand.InvalidateCanExecute();
			ExpandTreeCommand.InvalidateCanExecute();
		}

		protected virtual void OnBeforeCommitChanges()
		{
		}

		protected virtual void OnAfterCommitChanges()
		{
		}

		/// <summary>
		/// Any exception is reported under the settings source and the dialog stays open; the
		/// status bar is refreshed in every case.
		/// </summary>
		protected virtual void ExecuteOkCommand(object parameter)
		{
			try
			{
				if (!PrepareToExecuteCommitCommand(parameter))
				{
					return;
				}

				OnBeforeCommitChanges();

				var results = CommitChanges();
				HandleCommitResults(results);

				OnAfterCommitChanges();

				// Runs whether or not the dialog closed, so the grid position survives to the next
				// open.
				if (SelectedTreeItem?.Panel is IDefinitionPanelViewModel definitionPanel)
				{
					lastSelectedPanelGridItem = definitionPanel.GetLastSelectedItem();
				}
			}
			catch (Exception exception)
			{
				Services.ErrorsHandler.HandleUnexpectedException(exception,
					"{F268367B-36F7-4322-A7D5-C1CFAC10F3AC}",
					new OperationSourceInfo(Strings.StringSettings));
			}
			finally
			{
				Services.GuiController.UpdateStatusBar();
			}
		}

		protected virtual void ExecuteCancelCommand(object parameter)
		{
			// For example, Escape passed as a KeyEventArgs returns here, while Space or Return
			// cancels; a null or other parameter always cancels.
			if (parameter is KeyEventArgs keyEventArgs &&
				keyEventArgs.Key != Key.Space && keyEventArgs.Key != Key.Return)
			{
				return;
			}

			if (parameter is MouseButtonEventArgs && ((MouseButtonEventArgs)parameter).ChangedButton != MouseButton.Left)
			{
				return;
			}

			DoCancel();
			CloseView();
		}

		/// <summary>
		/// If any result failed, the errors are shown and the dialog stays open. An empty list
		/// counts as all successful and closes the dialog.
		/// </summary>
		protected void HandleCommitResults(IList<SettingsCommitResult> commitResults)
		{
			if (!MyHandleUnsuccessfulCommits(commitResults))
			{
				if (commitResults.Any(commitResult => commitResult.RequiresApplicationRestart))
				{
					var shutdownMessage = Strings.StringTheApplicationNeedsToBeRestartedToApplyTheChanges.Dot(true) +
					                      Strings.StringWouldYouLikeToRestartTheApplicationNow.Question();

					var result = DialogService.Show(DialogService.ActiveWindow, shutdownMessage, Services.ApplicationInfo.ApplicationName,
						MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes,
						MessageBoxOptions.None);

					if (result == MessageBoxResult.Yes)
					{
						// On Yes the method returns without finishing the undo action or closing
						// the view.
						Services.SystemCommands.RestartApplication();
						return;
					}

					DialogResult = true;
					if (UseUndoManager)
					{
						FinishUndoableEdition();
					}

					CloseView();
					return;
				}
			}
			if (commitResults.All(item => item.IsSuccessful))
			{
				DialogResult = true;

				if (UseUndoManager)
				{
					FinishUndoableEdition();
				}

				CloseView();
			}
		}

		protected void FinishUndoableEdition()
		{
			// The assignment inside the condition keeps the result for OnFinishedUndoableEdition.
			var hasChanges = false;

			if (hasChanges = CheckHasChanges())
			{
				// With changes, scopes are disposed and checks turned back on before
				// VerifyIsCurrent, so the calculator and solver results are checked against the
				// edited model; the composite action stays as one undo step.
				CleanDisposables();

				EnableIsOutDatedChecks();
				Services.AnalyticalModelCalculator.VerifyIsCurrent();
				solverResults.VerifyIsCurrent();

				UndoManager.CompleteCompositeMementoAction();
			}
			else
			{
				// Without changes the empty composite action is dropped so it leaves no entry in
				// the undo history.
				UndoManager.DiscardLastCompositeUndoAction();
				UndoManager.CompleteCompositeMementoAction();

				CleanDisposables();
				EnableIsOutDatedChecks();
			}

			OnFinishedUndoableEdition(hasChanges);
		}

		protected virtual void OnFinishedUndoableEdition(bool hasChanges)
		{
		}

		protected virtual bool CanExecuteOkCommand(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Only the first panel with errors is named in the message; returns true when no panel has
		/// errors.
		/// </summary>
		protected bool HandleErrorsBeforeCommit()
		{
			var activePanels = panels.Where(panel => panel.CheckHasErrors()).ToList();

			if (!activePanels.Any())
			{
				return true;
			}

			var errorMessage =
				Strings.StringFoundSomeErrorsInTheXPanelPleaseFixThem.FormatText(Find(activePanels[0]).Name).Dot();

			DialogService.Show((Window)(object)View, errorMessage, Services.ApplicationInfo.ApplicationName, MessageBoxButton.OK,
				MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);

			return false;
		}

		/// <summary>
		/// Ordinal string comparison of two full serializations; any difference at all counts as a
		/// change.
		/// </summary>
		private bool CheckHasChanges()
		{
			var newModelState = MatsModelHelper.GetSerializedModel(storageModelConverter, Project.Model);

			return !string.Equals(newModelState, modelStateOnDialogOpen, StringComparison.Ordinal);
		}

		private void ExecuteHandlePreviewInteractionCommand(object parameter)
		{
			if (BlockInteractionWhenInError)
			{
				if (parameter is RoutedEventArgs handleablePreviewArgs)
				{
					// Handled is true only while the active panel reports errors; with no active
					// item it is false.
					handleablePreviewArgs.Handled = ActiveTreeItem?.Panel.CheckHasErrors() ?? false;
				}
			}
		}

		/// <summary>
		/// The window is cancelled with its flag set to true and each panel view with false.
		/// </summary>
		private void CancelEditionInUI()
		{
			Services.MouseAndKeyboard.CancelEdition(View, true);

			foreach (var panel in panels)
			{
				Services.MouseAndKeyboard.CancelEdition(panel.ViewObject, false);
			}
		}

		private void CommitEditionInUI()
		{
			// OK taken by Enter leaves the focus in the box typed last: its value is pushed first.
			Services.MouseAndKeyboard.CommitEditionOfFocusedInputElement();
			foreach (var panel in panels)
			{
				Services.MouseAndKeyboard.CommitEdition(panel.ViewObject, false);
			}
		}

		/// <summary>
		/// Clearing ActiveTreeItem first deactivates the current panel. UI edits are cancelled
		/// before the model is compared with the snapshot. A change is undone at once; otherwise
		/// the empty composite action is discarded.
		/// </summary>
		private void DoCancel()
		{
			ActiveTreeItem = null;
			SelectedTreeItem = null;

			DialogResult = false;

			CancelEditionInUI();

			if (UseUndoManager)
			{
				if (CheckHasChanges())
				{
					UndoManager.Undo(UndoManagerFlags.ImmediateUndo);
				}
				else
				{
					UndoManager.DiscardLastCompositeUndoAction();
				}

				UndoManager.CompleteCompositeMementoAction();
			}

			EnableIsOutDatedChecks();

			CleanDisposables();
		}

		/// <summary>
		/// Clearing the flag first keeps the resulting Closing event from running DoCancel;
		/// View.Close is skipped while IsClosing is set.
		/// </summary>
		private void CloseView()
		{
			handleViewClosing = false;

			if (!IsClosing)
			{
				View.Close();
			}
		}

		private void ExecuteExpandTreeCommand(object parameter) =>
			ForEach(item => item.IsExpanded = true);

		private void ExecuteCollapseTreeCommand(object parameter) =>
			ForEach(item => item.IsExpanded = false);

		/// <summary>
		/// UI edits are committed before validation so panels check the values just typed; a
		/// refused CanExecuteOkCommand refreshes the OK button state.
		/// </summary>
		private bool PrepareToExecuteCommitCommand(object parameter)
		{
			CommitEditionInUI();

			if (!CanExecuteOkCommand(parameter))
			{
				OkCommand.InvalidateCanExecute();
				return false;
			}
			if (!HandleErrorsBeforeCommit())
			{
				return false;
			}
			return true;
		}

		private bool MyHandleUnsuccessfulCommits(IList<SettingsCommitResult> commitResults)
		{
			if (commitResults.Any(commitResult => !commitResult.IsSuccessful))
			{
				// Only failures with a non-blank error message add a line, one per failure.
				var message = string.Join(Environment.NewLine,
					commitResults.Where(item => !item.IsSuccessful && !string.IsNullOrWhiteSpace(item.ErrorMessage))
						.Select(item => item.ErrorMessage));

				Services.NotificationService.PublishError(new OperationSourceInfo(Strings.StringSettings), message);

				DialogService.Show((Window)(object)View, message, Services.ApplicationInfo.ApplicationName, MessageBoxButton.OK,
					MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);

				return true;
			}

			return false;
		}

		private void DisableIsOutDatedChecks()
		{
			Services.AnalyticalModelCalculator.DisableIsOutdatedCompletely = true;
			solverResults.DisableIsOutdatedCompletely = true;
		}

		private void EnableIsOutDatedChecks()
		{
			Services.AnalyticalModelCalculator.DisableIsOutdatedCompletely = false;
			solverResults.DisableIsOutdatedCompletely = false;
		}

		/// <summary>
		/// Disposes in the order added and empties the list, so a second call does nothing.
		/// </summary>
		private void CleanDisposables()
		{
			disposables.ForEach(item => item.Dispose());
			disposables.Clear();
		}

		private ProjectDataTreeItem Find(IProjectDataPanel panel)
		{
			ProjectDataTreeItem result = null;

			ForEach(data =>
			{
				if (data.Panel == panel)
				{
					result = data;
				}
			});

			return result;
		}

		/// <summary>
		/// The whole tree is walked even after a hit, so with duplicate types the last item visited
		/// wins.
		/// </summary>
		private ProjectDataTreeItem Find(ProjectDataType projectDataType)
		{
			ProjectDataTreeItem result = null;

			ForEach(data =>
			{
				if (data.ProjectDataType == projectDataType)
				{
					result = data;
				}
			});

			return result;
		}

		/// <summary>
		/// Depth-first walk with an explicit stack: each popped item gets the action, then its
		/// children are pushed.
		/// </summary>
		private void ForEach(Action<ProjectDataTreeItem> action)
		{
			var stack = new Stack<ProjectDataTreeItem>();

			TreeHelper.Push(stack, Items);

			while (stack.Count > 0)
			{
				var currentItem = stack.Pop();

				action.Invoke(currentItem);

				TreeHelper.Push(stack, currentItem.Children);
			}
		}

		/// <summary>
		/// Panels are initialized on each open, after the undo session starts, so changes they make
		/// fall inside the composite action.
		/// </summary>
		private void InitializeData()
		{
			foreach (var panel in panels)
			{
				panel.InitializeData();
			}
		}
	}
}
