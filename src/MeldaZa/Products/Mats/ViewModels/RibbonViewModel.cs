/*
 * Backs the ribbon and backstage: it exposes commands for the start page, the definitions dialog,
 * the settings window, viewport layouts, editor scopes, template save or discard, import and
 * export, and hands most of the work to injected services. The commands read state from Services.
 * The handlers for GUI controller, active viewport, model and solver changes therefore call
 * InvalidateCommands so the UI re-queries can-execute. Import and export are queued onto the
 * application thread, and their failures go to the errors handler instead of propagating. A
 * one-second dispatcher timer re-runs the save-and-exit check, which asks the message bus to
 * validate template parameters.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Threading;
using App.LoadCombinationExport;
using FluentValidation;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Misc;
using MeldaZa.Products.Mats.ViewModels.Templates;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels
{
	internal sealed class RibbonViewModel : MatsViewModelBase<IRibbonView>, IRibbonViewModel
	{
		private readonly ISettingsWindowViewModel settingsWindowViewModel;
		private readonly ITemplateActionsHandler templateActionsHandler;
		private readonly IImportExportService importExportService;
		private readonly IProjectChangesTracker changesTracker;
		/// <summary>
		/// Ticks every second on the dispatcher that was current at construction and only
		/// re-queries SaveAndExitCommand, so that button's enabled state follows template parameter
		/// validation by polling rather than through an event.
		/// </summary>
		private readonly DispatcherTimer templateParametersValidationTimer;
		private string undoManagerInfo;

		public RibbonViewModel(Lazy<IRibbonView> view, IViewModelServices services, IStartPageViewModel startPage, IDefinitionsMainViewModel definitions,
			IEditorScopesManager editorScopesManager, ISettingsWindowViewModel settingsWindowViewModel,
			ITemplateActionsHandler templateActionsHandler, ISolverResultsService solverResultsService, IImportExportService importExportService,
			IProjectChangesTracker changesTracker)
			: base(view, services)
		{
			// settingsWindowViewModel and importExportService are null-checked, while
			// templateActionsHandler and changesTracker are stored as given; a null handler or
			// tracker only fails once save/discard-and-exit or an all-combinations export runs.
			this.settingsWindowViewModel = settingsWindowViewModel ?? throw new ArgumentNullException(nameof(settingsWindowViewModel));
			this.templateActionsHandler = templateActionsHandler;
			this.importExportService = importExportService ?? throw new ArgumentNullException(nameof(importExportService));
			this.changesTracker = changesTracker;

			StartPage = startPage ?? throw new ArgumentNullException(nameof(startPage));
			Definitions = definitions ?? throw new ArgumentNullException(nameof(definitions));
			EditorScopesManager = editorScopesManager ?? throw new ArgumentNullException(nameof(editorScopesManager));

			this.RibbonMinimized = new DelegateCommand(this.MyExecuteRibbonMinimized);
			this.OpenDefinitionsCommand = new DelegateCommand(this.MyExecuteOpenDefinitionsCommand);
			this.GoBackCommand = new DelegateCommand(this.MyExecuteGoBackCommand);
			this.ActivateEditorScopeCommand = new DelegateCommand(MyExecuteActivateEditorScopeCommand, MyCanExecuteActivateEditorScopeCommand);
			this.OpenSettingsCommand = new DelegateCommand(MyExecuteOpenSettingsCommand);
			this.OpenDoubleViewportCommand = new DelegateCommand(MyExecuteOpenDoubleViewportCommand);
			this.OpenQuadViewportsCommand = new DelegateCommand(MyExecuteOpenQuadViewportsCommand);
			this.OpenNewViewportCommand = new DelegateCommand(MyExecuteOpenNewViewportCommand);
			this.NewPatternCommand = new DelegateCommand(this.ExecuteNewPatternCommand);
			// Save-and-exit is enabled only while template parameter validation passes; see
			// CanExecuteSaveAndExitCommand.
			this.SaveAndExitCommand = new DelegateCommand(this.ExecuteSaveAndExitCommand, this.CanExecuteSaveAndExitCommand);
			this.DiscardAndExitCommand = new DelegateCommand(this.ExecuteDiscardAndExitCommand);
			this.ImportCommand = new DelegateCommand(MyExecuteImportCommand);
			this.ExportCommand = new DelegateCommand(MyExecuteExportCommand);
			this.ReporterDropDownOpeningCommand = new DelegateCommand(this.ExecuteReporterDropDownOpeningCommand);

			// Through these subscriptions, any GUI controller, active viewport or model change
			// re-queries command availability through InvalidateCommands.
			this.Services.GuiController.PropertyChanged += this.GuiController_PropertyChanged;
			this.Services.Viewports.ActiveViewportChanged += this.Viewports_ActiveViewportChanged;
			this.Services.ProjectContext.ModelChanged += this.ProjectContext_PropertyChanged;
			this.Services.UndoManager.PropertyChanged += this.UndoManager_PropertyChanged;

			// This DispatcherTimer constructor overload starts the timer immediately, so no Start
			// call follows.
			this.templateParametersValidationTimer = new DispatcherTimer(
				TimeSpan.FromSeconds(1),
				DispatcherPriority.Normal,
				(sender, args) => this.SaveAndExitCommand.InvalidateCanExecute(),
				Dispatcher.CurrentDispatcher);

			// Unlike the other handlers, the solver handler does not call InvalidateCommands
			// directly; it queues the call onto the application thread through LayoutHelper.
			solverResultsService.StateChanged += this.SolverResultsService_StateChanged;
			// Routes the shared Export command proxy to the same handler as ExportCommand, so both
			// expect an ExportType parameter and behave alike.
			this.Services.Commands.Export.SetCommand(this.MyExecuteExportCommand);
		}

		/// <summary>
		/// Plain auto-property; MyExecuteRibbonMinimized raises its change notification by hand.
		/// </summary>
		public bool IsRibbonMinimized { get; set; }

		public DelegateCommand RibbonMinimized { get; }

		public DelegateCommand DiscardAndExitCommand { get; }

		public DelegateCommand SaveAndExitCommand { get; }

		public DelegateCommand NewPatternCommand { get; }

		public IStartPageViewModel StartPage { get; }

		public IDefinitionsMainViewModel Definitions { get; }

		public IEditorScopesManager EditorScopesManager { get; }

		public DelegateCommand OpenDefinitionsCommand { get; }

		public DelegateCommand GoBackCommand { get; }

		/// <summary>
		/// These five pass through to shared proxies in Services.Commands, so their execution and
		/// enabled state are owned there, not by this view model.
		/// </summary>
		public IDelegateCommandProxy NewCommand => this.Services.Commands.New;

		public IDelegateCommandProxy OpenCommand => this.Services.Commands.Open;

		public IDelegateCommandProxy SaveCommand => this.Services.Commands.Save;

		public IDelegateCommandProxy SaveAsCommand => this.Services.Commands.SaveAs;

		public IDelegateCommandProxy CloseCommand => this.Services.Commands.Close;

		public DelegateCommand ActivateEditorScopeCommand { get; }

		public DelegateCommand OpenSettingsCommand { get; }

		public DelegateCommand OpenNewViewportCommand { get; }

		public DelegateCommand OpenQuadViewportsCommand { get; }

		public DelegateCommand OpenDoubleViewportCommand { get; }

		public DelegateCommand ImportCommand { get; }

		public DelegateCommand ExportCommand { get; }

		public string UndoManagerInfo
		{
			get => undoManagerInfo;
			private set
			{
				if (undoManagerInfo != value)
				{
					undoManagerInfo = value;
					RaisePropertyChanged(nameof(UndoManagerInfo));
				}
			}
		}

		public DelegateCommand ReporterDropDownOpeningCommand { get; }

		/// <summary>
		/// Adds the two ribbon commands that have can-execute logic tied to project, viewport or
		/// scope state to the base invalidation.
		/// </summary>
		protected override void InvalidateCommands()
		{
			base.InvalidateCommands();
			OpenDefinitionsCommand.InvalidateCanExecute();
			ActivateEditorScopeCommand.InvalidateCanExecute();
		}

		private void SolverResultsService_StateChanged(object sender, EventArgs e)
		{
			LayoutHelper.BeginInvokeOnApplicationThread(InvalidateCommands);
		}

		private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		private void Viewports_ActiveViewportChanged(object sender, ActiveViewportChangedEventArgs e)
		{
			InvalidateCommands();
		}

		private void GuiController_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			InvalidateCommands();
		}

		private void ProjectContext_PropertyChanged(object sender, ModelChangedEventArgs e)
		{
			InvalidateCommands();
		}
		#region Export

		/// <summary>
		/// Refreshes availability just before the reporter drop-down shows, so the add-to-report
		/// and print-export items reflect the current state when the menu opens.
		/// </summary>
		private void ExecuteReporterDropDownOpeningCommand(object parameter)
		{
			InvalidateCommands();

			this.Services.Commands.AddToReport.InvalidateCanExecute();
			this.Services.Commands.PrintExport.InvalidateCanExecute();
		}
		#endregion
		#region Template
		private void ExecuteDiscardAndExitCommand(object parameter)
		{
			this.templateActionsHandler.DiscardAndExit();
		}

		private void ExecuteSaveAndExitCommand(object parameter)
		{
			this.templateActionsHandler.SaveAndExit();
		}

		/// <summary>
		/// Returns true only when the template tab is visible and validation reports IsValid equal
		/// to true; a hidden tab or an exception during validation gives false. For example, with
		/// the tab open and one parameter failing, IsValid is false and the button stays disabled
		/// until a later timer tick finds it valid.
		/// </summary>
		private bool CanExecuteSaveAndExitCommand(object parameter)
		{
			const bool isValid = true;
			if (Services.GuiController.IsTemplateTabVisible)
			{
				try
				{
					// CommitEdition is false, so the check runs without committing pending edits,
					// which matters because the timer triggers it every second.
					var validationArgs = new RequestValidationEventArgs{ CommitEdition = false };
					Services.MessageBus.RequestTemplateParametersValidation(validationArgs);
					return validationArgs.IsValid == isValid;
				}
				catch (Exception ex)
				{
					// The exception is logged, not rethrown, because this is a polled can-execute;
					// control falls through to return false.
					Services.Logger.Log(MeldaZa.CoreAssets.Logger.LoggingLevel.Error, ex);
				}
			}

			return false;
		}
		#endregion
		private void ExecuteNewPatternCommand(object parameter)
		{
			this.Services.Commands.OpenTemplatesSelector.Execute();
		}

		private void MyExecuteOpenNewViewportCommand(object parameter)
		{
			LayoutHelper.BeginInvokeOnApplicationThread(() => Services.Viewports.AddNewViewport());
		}

		private void MyExecuteOpenQuadViewportsCommand(object parameter)
		{
			LayoutHelper.BeginInvokeOnApplicationThread(() => Services.Viewports.CreateQuadEditorView());
		}

		private void MyExecuteOpenDoubleViewportCommand(object parameter)
		{
			// The parameter must be an Orientation; a null or non-Orientation parameter throws on
			// this cast before anything is queued.
			Orientation orientation = (Orientation) parameter;
			LayoutHelper.BeginInvokeOnApplicationThread(() => Services.Viewports.CreateDoubleEditorView(orientation));
		}

		private void MyExecuteOpenSettingsCommand(object parameter)
		{
			// Pending edits are committed or cancelled and definitions made consistent before the
			// settings window opens, so it works on the current model.
			Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();
			MatsModelHelper.EnsureDefinitionsConsistency(Project);
			this.settingsWindowViewModel.Show(ProjectDataType.ApplicationSettingsGeneral);
		}

		private bool MyCanExecuteActivateEditorScopeCommand(object parameter)
		{
			// A parameter that is not an IEditorScope disables the command, and executing with one
			// is a no-op.
			var scopeKey = parameter as IEditorScope;
			return (scopeKey != null) && (this.EditorScopesManager.CanActivateScope(scopeKey));
		}

		private void MyExecuteActivateEditorScopeCommand(object parameter)
		{
			var scopeKey = parameter as IEditorScope;
			if (scopeKey != null)
			{
				EditorScopesManager.ActivateScope(scopeKey);
			}
		}

		private void MyExecuteOpenDefinitionsCommand(object parameter)
		{
			// Same preparation as the settings command; then the dialog is given the main window
			// as owner before it opens.
			Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();
			MatsModelHelper.EnsureDefinitionsConsistency(Project);
			this.Definitions.View.SetOwner(this.Services.WindowLocator.FindMainWindow() as System.Windows.Window);
			this.Definitions.OpenDialog();
		}

		private void MyExecuteGoBackCommand(object parameter)
		{
			this.Services.GuiController.IsBackstageOpen = false;
		}

		private void MyExecuteRibbonMinimized(object parameter)
		{
			// The property has no notifying setter, so the change is raised explicitly after
			// toggling.
			IsRibbonMinimized = !IsRibbonMinimized;
			RaisePropertyChanged(nameof(IsRibbonMinimized));
		}

		private void MyExecuteImportCommand(object parameter)
		{
			// Parameters that are not an ImportType are ignored; because the work is queued,
			// exceptions surface inside the lambda and are caught there rather than reaching the
			// caller.
			if (parameter is ImportType importType)
			{
				LayoutHelper.BeginInvokeOnApplicationThread(() =>
				{
					try
					{
						// A true result from Import closes the backstage through GoBackCommand;
						// false leaves it open.
						if (this.importExportService.Import(importType))
						{
							this.GoBackCommand.Execute(null);
						}
					}
					catch (Exception ex)
					{
						// Access-denied errors get a could-not-open message; anything that handler
						// does not take is reported as unexpected.
						if (!this.Services.ErrorsHandler.TryHandleUnauthorizedAccessException(Strings.StringCouldNotOpenTheFile.Dot(), ex,
							Strings.StringImport))
						{
							this.Services.ErrorsHandler.HandleUnexpectedException(ex, Strings.StringImport);
						}
					}
				});
			}
		}

		private void MyExecuteExportCommand(object parameter)
		{
			if (parameter is ExportType exportType)
			{
				LayoutHelper.BeginInvokeOnApplicationThread(() =>
				{
					try
					{
						// CTI export goes straight to the service with the main window as owner
						// and never closes the backstage.
						if (exportType == ExportType.CTI)
						{
							this.importExportService.ExportCti(this.Services.WindowLocator.FindMainWindow() as System.Windows.Window);
							return;
						}
						else if (exportType == ExportType.AllCombinations)
						{
							// Starts the save dialog in the folder of the loaded project file,
							// e.g. a file at C:\Work\plan gives C:\Work; if
							// FileSystem.DirectoryExists reports that folder missing, the user's
							// Personal folder is used instead.
							var initialFolderPathFull = changesTracker.CurrentlyLoadedFilePath;
							if (!String.IsNullOrWhiteSpace(initialFolderPathFull))
								initialFolderPathFull = Alphaleonis.Win32.Filesystem.Path.GetDirectoryName(initialFolderPathFull);

							if (!FileSystem.DirectoryExists(initialFolderPathFull))
								initialFolderPathFull = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

							string completePath = FileSystem.ExecuteFileSaveDialog(new SaveFileDialogOptions(new[] { new FileExtensionFilter("TXT Files", "txt") }, "txt", initialFolderPathFull) { InitialFileName = "All combinations" });
							// An empty or whitespace path skips writing; otherwise the generator
							// writes all combinations to the chosen file, and the stream is
							// disposed even if generation throws.
							if (!String.IsNullOrWhiteSpace(completePath))
							{
								var generator = new LoadCombinationFileGenerator();
								using (var sw = FileSystem.OpenWrite(completePath))
								{
									generator.Generate(sw);
								}
							}
						}
						else if (this.importExportService.Export(exportType))
						{
							// Other export types go to the service, and only a true result closes
							// the backstage; the all-combinations branch always leaves it open.
							this.GoBackCommand.Execute(null);
						}
					}
					catch (Exception ex)
					{
						// Mirrors the import error path, with a could-not-save message.
						if (!this.Services.ErrorsHandler.TryHandleUnauthorizedAccessException(Strings.StringCouldNotSaveTheFile.Dot(), ex,
							Strings.StringExport))
						{
							this.Services.ErrorsHandler.HandleUnexpectedException(ex, Strings.StringExport);
						}
					}
				});
			}
		}
	}
}
