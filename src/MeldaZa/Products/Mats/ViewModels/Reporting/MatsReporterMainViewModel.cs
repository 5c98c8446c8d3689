using System;
using System.IO;
using System.Windows;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Generation;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using ReporterState;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
	/// <summary>
	/// The reporter window: its explorer shows the report content of the current results; when
	/// the results change the report is marked outdated and the owner is asked to rebuild it.
	/// </summary>
	internal sealed class MatsReporterMainViewModel : BaseViewModel<ReporterMainWindow>, IMatsReporterMainViewModel
	{
		private readonly IMatsReportingApplicationContext applicationContext;
		private readonly IReportAvailabilityChecker availabilityChecker;
		private readonly IFileSystemService fileSystemService;
		private readonly IExceptionHandler exceptionHandler;
		private readonly MatsReportsGenerator generator;
		private readonly Func<PrintOptions> printOptions;
		private bool hasGeneratedReport;

		public MatsReporterMainViewModel(IDependencyResolver dependencyResolver, IReporterFeaturesDescriptor featuresDescriptor,
			ReporterMainWindow view, ILogger logger, IFileSystemService fileSystemService, IDialogService dialogService,
			IMatsReporterSettingsManager reporterSettings, IReporterSettingsViewModel settingsWindowViewModel,
			IReporterCommands commands, IMatsReportingApplicationContext applicationContext, OptionsPanelViewModel panelViewModel,
			IExceptionHandler exceptionHandler, IReportFontSizeInfoProvider fontSizeInfoProvider, IViewItemsFactory viewItemsFactory,
			IMouseAndKeyboardService mouseAndKeyboardService, IReportAvailabilityChecker availabilityChecker,
			ISolverResultsService solverResults)
			: base(dependencyResolver, view, logger)
		{
			this.applicationContext = applicationContext;
			this.SettingsWindowViewModel = settingsWindowViewModel;
			this.OptionsPanel = panelViewModel;
			this.Explorer = new MatsReportExplorerViewModel(featuresDescriptor, exceptionHandler, applicationContext, reporterSettings, viewItemsFactory);
			// The explorer sizes the report with the print options the report generator uses.
			this.Explorer.PrintOptionsFactory = () =>
			{
				var unitSystem = this.applicationContext.Model.Input.ModelInfo.UnitSystem;
				return reporterSettings.GetPrintOptions((ReporterUnitsSystem)unitSystem, PrintOptionsFlag.Word_Overhang)
					.SetPrintUSletters(unitSystem == UnitSystem.USCustomary);
			};
			this.Explorer.SubscribeLeftPanel();
			this.availabilityChecker = availabilityChecker;
			this.fileSystemService = fileSystemService;
			this.exceptionHandler = exceptionHandler;

			// The report of the explorer's choice, in the format of the options panel, laid out with
			// the explorer's print options and the reporter's font size.
			this.generator = new MatsReportsGenerator(reporterSettings);
			this.generator.Update(this.applicationContext.DocumentOptions);
			this.printOptions = () =>
			{
				var options = this.Explorer.PrintOptionsFactory();
				options.FontInfo = fontSizeInfoProvider.Get(reporterSettings.ReportFontSize);
				return options;
			};
			this.GenerateCommand = new DelegateCommand(_ => this.Generate());
			this.SaveCommand = new DelegateCommand(_ => this.Save());
			this.RebuildCommand = new DelegateCommand(_ => this.RequestRebuild());
			var printViewModel = new MatsPrintViewModel(new PrintWindow(), reporterSettings, logger, fontSizeInfoProvider, dialogService);
			this.PrintCommand = new DelegateCommand(_ => printViewModel.Show(null));

			// A report built from results that are no longer current is outdated.
			availabilityChecker.ReportSourceBecameInvalid += (s, e) => this.applicationContext.IsDirty = true;
		}

		public event EventHandler OutdatedReportRebuildRequested;

		public event EventHandler ReportGenerated;

		public MatsReportExplorerViewModel Explorer { get; }

		public IReporterSettingsViewModel SettingsWindowViewModel { get; }

		public OptionsPanelViewModel OptionsPanel { get; }

		/// <summary>Generates the report again from the explorer's current choice.</summary>
		public DelegateCommand GenerateCommand { get; }

		/// <summary>Writes the report into a file the user chooses.</summary>
		public DelegateCommand SaveCommand { get; }

		/// <summary>Opens the print dialog.</summary>
		public DelegateCommand PrintCommand { get; }

		/// <summary>Asks for the outdated report to be rebuilt from the current results.</summary>
		public DelegateCommand RebuildCommand { get; }

		/// <summary>
		/// The preview of the last generated report: its PDF for PDF and Word, its page preview for
		/// text; none for the spreadsheet formats.
		/// </summary>
		public PdfDocumentSource Preview { get; private set; }

		/// <summary>
		/// Fills the explorer with the current results and shows the window.
		/// </summary>
		public void Show()
		{
			// An update leaves a window that was never shown, or was closed, closed (as the results
			// window's CanShow does).
			if (this.applicationContext.DisplayOptions.UpdateOnly && this.View.Visibility == Visibility.Collapsed)
			{
				return;
			}

			this.View.SetViewModel(this);
			this.applicationContext.ClearCanceledFormats();
			this.Explorer.Refresh(this.applicationContext.Model);
			this.applicationContext.IsDirty = false;
			// Changes made after this point mark the report outdated.
			this.availabilityChecker.MarkCurrent();
			this.availabilityChecker.IsEnabled = true;
			this.Generate();
			this.View.Show();
		}

		public void BringToFront()
		{
			if (this.View.WindowState == WindowState.Minimized)
			{
				this.View.WindowState = WindowState.Normal;
			}

			this.View.BringToFront();
		}

		/// <summary>
		/// While a report is being generated the window is only brought forward.
		/// </summary>
		public bool TryBringReporterToFront()
		{
			if (!this.applicationContext.IsCurrentlyGeneratingReport || !this.View.IsVisible)
			{
				return false;
			}

			this.BringToFront();
			return true;
		}

		public bool HasGeneratedReport() => this.hasGeneratedReport && !this.applicationContext.IsDirty;

		/// <summary>
		/// Stops a running generation; forced, the report shown is given up too.
		/// </summary>
		public void CancelReportGeneration(bool force)
		{
			if (this.applicationContext.IsCurrentlyGeneratingReport || force)
			{
				this.applicationContext.AddCanceledFormat(ReportFileFormat.Pdf);
				this.applicationContext.IsCurrentlyGeneratingReport = false;
			}

			if (force)
			{
				this.hasGeneratedReport = false;
			}
		}

		/// <summary>
		/// Asks the owner to rebuild the outdated report.
		/// </summary>
		public void RequestRebuild() => this.OutdatedReportRebuildRequested?.Invoke(this, EventArgs.Empty);

		/// <summary>
		/// Generates the report of the selected format from the current model and explorer choice,
		/// and shows its preview.
		/// </summary>
		private void Generate()
		{
			var format = this.applicationContext.Options.SelectedFileFormat;
			try
			{
				var report = this.GenerateReport(format);
				var preview = format == ReportFileFormat.Text ? (report.IsDisplayContentAvailable ? report.DisplayContent : null)
					: format == ReportFileFormat.Pdf || format == ReportFileFormat.Word ? report.ReportContent : null;
				// The viewer reads its stream on demand, and a later generation (Save) rewrites the
				// generator's buffer, so the preview gets its own copy.
				var copy = preview == null ? null : new MemoryStream();
				if (copy != null)
				{
					preview.Position = 0;
					preview.CopyTo(copy);
					copy.Position = 0;
				}

				this.Preview = copy == null ? null : new PdfDocumentSource(copy);
				this.applicationContext.ShowNoPreviewAvailableMessage = preview == null;
				this.RaisePropertyChanged(nameof(this.Preview));
				this.hasGeneratedReport = true;
				this.ReportGenerated?.Invoke(this, EventArgs.Empty);
			}
			catch (Exception exception)
			{
				this.exceptionHandler.Handle(this.applicationContext.Model?.GeneralInfo?.FileName, exception);
			}
		}

		/// <summary>
		/// Writes the report of the selected format, generated anew, into a file the user chooses
		/// (offered beside the project, under its name).
		/// </summary>
		private void Save()
		{
			var format = this.applicationContext.Options.SelectedFileFormat;
			string project = this.applicationContext.Model?.GeneralInfo?.FileName;
			string path = this.fileSystemService.ExecuteFileSaveDialog(SaveDialogFactory.Create(
				string.IsNullOrWhiteSpace(project) ? null : Path.GetDirectoryName(project), Path.GetFileNameWithoutExtension(project), format));
			if (string.IsNullOrWhiteSpace(path))
			{
				return;
			}

			try
			{
				this.GenerateReport(format);
				using (var stream = this.fileSystemService.OpenWrite(path))
				{
					this.generator.Save(format, stream);
				}
			}
			catch (Exception exception)
			{
				this.exceptionHandler.Handle(path, exception);
			}
		}

		private ReportDataBase GenerateReport(ReportFileFormat format)
		{
			this.applicationContext.IsCurrentlyGeneratingReport = true;
			try
			{
				this.generator.Update(this.applicationContext.Model);
				this.generator.Update(this.printOptions());
				this.generator.ResetGeneration();
				this.generator.IsReportAvailable(format);
				return (ReportDataBase)this.generator.GetReportData(format);
			}
			finally
			{
				this.applicationContext.IsCurrentlyGeneratingReport = false;
			}
		}
	}
}
