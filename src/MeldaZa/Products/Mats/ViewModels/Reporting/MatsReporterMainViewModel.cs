using System;
using System.Windows;
using ch;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;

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
		private bool hasGeneratedReport;

		public MatsReporterMainViewModel(IDependencyResolver dependencyResolver, IReporterFeaturesDescriptor featuresDescriptor,
			ReporterMainWindow view, ILogger logger, IFileSystemService fileSystemService, IDialogService dialogService,
			IMatsReporterSettingsManager reporterSettings, IReporterSettingsViewModel settingsWindowViewModel,
			IReporterCommands commands, IMatsReportingApplicationContext applicationContext, OptionsPanelViewModel2 panelViewModel,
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

			// A report built from results that are no longer current is outdated.
			availabilityChecker.ReportSourceBecameInvalid += (s, e) => this.applicationContext.IsDirty = true;
		}

		public event EventHandler OutdatedReportRebuildRequested;

		public event EventHandler ReportGenerated;

		public MatsReportExplorerViewModel Explorer { get; }

		public IReporterSettingsViewModel SettingsWindowViewModel { get; }

		public OptionsPanelViewModel2 OptionsPanel { get; }

		/// <summary>
		/// Fills the explorer with the current results and shows the window.
		/// </summary>
		public void Show()
		{
			this.View.SetViewModel(this);
			this.applicationContext.ClearCanceledFormats();
			this.Explorer.Refresh(this.applicationContext.Model);
			this.applicationContext.IsDirty = false;
			// Changes made after this point mark the report outdated.
			this.availabilityChecker.MarkCurrent();
			this.availabilityChecker.IsEnabled = true;
			this.hasGeneratedReport = true;
			this.View.Show();
			this.ReportGenerated?.Invoke(this, EventArgs.Empty);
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
	}
}
