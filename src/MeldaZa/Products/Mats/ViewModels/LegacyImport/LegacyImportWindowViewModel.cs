#region Using Directives

using System;
using System.Windows;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.CoreAssets.Localizer;
using Telerik.Windows.Controls;

#endregion

namespace MeldaZa.Products.Mats.ViewModels.LegacyImport
{
	/// <summary>
	/// The view model of the legacy import window. 
	/// </summary>
	sealed class LegacyImportWindowViewModel : MatsViewModelBase<ILegacyImportWindowView>, ILegacyImportWindowViewModel
	{
		#region Public Properties

		/// <summary>
		/// The total legacy import steps.
		/// </summary>
		public int TotalSteps { get { return Enum.GetValues(typeof(ImportProgress)).Length - 2; } }

		/// <summary>
		/// The current import step.
		/// </summary>
		public int CurrentStep { get; private set; }

		/// <summary>
		/// Whether to merge similar elements while importing.
		/// </summary>
		public bool MergeSimilarElements { get; set; }

		/// <summary>
		/// Whether to add structural grid at the columns.
		/// </summary>
		public bool AddStructuralGridAtColumns { get; set; }

		/// <summary>
		/// Whether the Import button should be enabled.
		/// </summary>
		public bool ImportButtonEnabled { get { return ImportingStatus == ImportingStatus.NotAsked; } }

		/// <summary>
		/// Whether the Cancel button should be enabled.
		/// </summary>
		public bool CancelButtonEnabled { get { return ImportingStatus == ImportingStatus.Importing; } }

		/// <summary>
		/// Whether the Close button should be enabled.
		/// </summary>
		public bool CloseButtonEnabled { get { return ImportingStatus == ImportingStatus.NotAsked || ImportingStatus == ImportingStatus.Error; } }

		/// <summary>
		/// The import report.
		/// </summary>
		public string ImportingReport { get; private set; }

		/// <summary>
		/// Gets the importing status.
		/// </summary>
		public ImportingStatus ImportingStatus { get; private set; }

		/// <summary>
		/// Execute Import command.
		/// </summary>
		public DelegateCommand ExecuteImportCommand { get; }

		/// <summary>
		/// Execute Cancel command.
		/// </summary>
		public DelegateCommand ExecuteCancelCommand { get; }

		/// <summary>
		/// Execute Close command.
		/// </summary>
		public DelegateCommand ExecuteCloseCommand { get; }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LegacyImportWindowViewModel" /> class.
		/// </summary>
		/// <param name="view">The legacy import window view.</param>
		/// <param name="services">The model view services.</param>
		public LegacyImportWindowViewModel(Lazy<ILegacyImportWindowView> view, IViewModelServices services)
			: base(view, services)
		{
			ExecuteImportCommand = new DelegateCommand(ExecuteImportCommandImpl);
			ExecuteCancelCommand = new DelegateCommand(ExecuteCancelCommandImpl);
			ExecuteCloseCommand = new DelegateCommand(ExecuteCloseCommandImpl);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Initiates the input of this loading. 
		/// </summary>
		public void Show()
		{
			View.SetOwner(Services.WindowLocator.FindMainWindow());
			OnOpen();
			View.ShowDialog();
			OnClose();
		}

		#endregion

		#region Private Methods

		private void MessageBus_LegacyImportMessageReceived(object sender, LegacyImportMessageEventArgs message)
		{
			// The large-model notice is informational only. It returns before the report and
			// progress updates, so it neither adds a line to the report nor moves CurrentStep.
			if (message.ImportProgress == ImportProgress.ExceededComponentLimitSuggestion)
			{
                // The message states the default threshold, not the options value sent with the
                // request. The two agree only because RequestImport always passes
                // DefaultLargeElementThreshold.
                Services.DialogService.Show( DialogService.ActiveWindow, Strings.StringTheModelContainsALargeNumberOfElementsOver0.FormatText(LegacyModelImportOptions.DefaultLargeElementThreshold).Dot(true) + Strings.StringSimilarElementsWillBeAutomaticallyMerged.Dot()
                                                                    , MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}

			AppendMessageToReport(message);
			CalculateProgress(message);

			switch (message.ImportProgress)
			{
				case ImportProgress.ImportCompleted:
					OnImportingCompleted();
					break;
				case ImportProgress.Error:
					OnImportingError();
					break;
				case ImportProgress.CancelCompleted:
					OnImportingCancelled();
					break;
			}
		}

		/// <summary>
		/// On this window open.
		/// </summary>
		private void OnOpen()
		{
			// Reset runs before the listeners are attached. Because of this, a reopened dialog
			// starts from step 0 with an empty report and both options set to true before any
			// message can arrive.
			Reset();
			AttachListeners();
		}

		/// <summary>
		/// On this window close.
		/// </summary>
		private void OnClose()
		{
			// Runs only after ShowDialog returns. Messages from an import that is still in
			// progress after closing are then ignored.
			DetachListeners();
		}

		/// <summary>
		/// Resets this instance.
		/// Usually, when open or cancel the window.
		/// </summary>
		private void Reset()
		{
			CurrentStep = 0;
			ImportingReport = string.Empty;
			MergeSimilarElements = true;
			AddStructuralGridAtColumns = true;
			UpdateImportingStatus(ImportingStatus.NotAsked);
			RefreshAllProperties();
		}

		/// <summary>
		/// Attaches the listeners.
		/// </summary>
		private void AttachListeners()
		{
			// Detaching first makes attaching idempotent. Without it, reopening the dialog would
			// subscribe the handler twice and every message would be reported and counted twice.
			DetachListeners();

			Services.MessageBus.LegacyImportMessageReceived += MessageBus_LegacyImportMessageReceived;
		}

		/// <summary>
		/// Detaches the listeners.
		/// </summary>
		private void DetachListeners()
		{
			Services.MessageBus.LegacyImportMessageReceived -= MessageBus_LegacyImportMessageReceived;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Executes the import command implementation.
		/// </summary>
		private void ExecuteImportCommandImpl(object parameter)
		{
			RequestImport();
		}

		/// <summary>
		/// Executes the cancel button command implementation.
		/// </summary>
		private void ExecuteCancelCommandImpl(object parameter)
		{
			CancelImport();
		}

		/// <summary>
		/// Executes the close command implementation.
		/// </summary>
		private void ExecuteCloseCommandImpl(object parameter)
		{
			View.Close();
		}

		#endregion


		private void RequestImport()
		{
			var importOptions = new LegacyModelImportOptions
			{
				MergeSimilarElements = MergeSimilarElements,
				StructuralGridOnlyForColumns = AddStructuralGridAtColumns,
				LargeNumberOfElementsThreshold = LegacyModelImportOptions.DefaultLargeElementThreshold
			};

			// The status is set before the request is sent. If the bus raises messages
			// synchronously, the handler then sees the Importing state and the buttons have
			// already been disabled.
			UpdateImportingStatus(ImportingStatus.Importing);

			Services.MessageBus.RequestLegacyImport(importOptions);
		}

		private void CancelImport()
		{
			Services.MessageBus.RequestCancelLegacyImport();
		}

		private void OnImportingCompleted()
		{
			UpdateImportingStatus(ImportingStatus.Completed);
			View.Close();
		}

		private void OnImportingError()
		{
			UpdateImportingStatus(ImportingStatus.Error);
		}

		private void OnImportingCancelled()
		{
			// A finished cancel returns the dialog to its fresh state, which clears the report and
			// restores both options to true, so the user can import again.
			Reset();
		}

		private void UpdateImportingStatus(ImportingStatus status)
		{
			ImportingStatus = status;
			RefreshAllProperties();
		}

		private void AppendMessageToReport(LegacyImportMessageEventArgs message)
		{
			var endOfLine = Environment.NewLine;
			var indent = "\t";
			var isError = message.ImportProgress == ImportProgress.Error;
			// This relies on the enum's declared order. Any value after ImportStart counts as a
			// detail line and is indented, while ImportStart and the values before it print flush
			// left.
			var isDetailsMesage = isError || message.ImportProgress > ImportProgress.ImportStart;

			var messageString = message.Message;
            var errorMessageHeader = endOfLine + Strings.StringImportingError + endOfLine;
            var errorMessageFooter = endOfLine + Strings.StringImportingMa8FileHasTerminated;
			// Each embedded line break also gets the tab indent, so multi-line messages stay
			// aligned. For example, "a\r\nb" becomes "\ta\r\n\tb".
			var importMessage = isDetailsMesage ? indent + messageString.Replace(endOfLine, endOfLine + indent) : messageString;
			importMessage = isError ? errorMessageHeader + importMessage + endOfLine + errorMessageFooter : importMessage;

			ImportingReport += importMessage + endOfLine;
			RaisePropertyChanged(nameof(ImportingReport));
		}

		private void CalculateProgress(LegacyImportMessageEventArgs message)
		{
			// The enum value is used directly as the step index plus one. Reordering or inserting
			// ImportProgress values changes the progress shown. TotalSteps is the enum count minus
			// two, so terminal values such as Error can push CurrentStep past TotalSteps.
			CurrentStep = (int)message.ImportProgress + 1;
			RaisePropertyChanged(nameof(CurrentStep));
		}
	}
}
