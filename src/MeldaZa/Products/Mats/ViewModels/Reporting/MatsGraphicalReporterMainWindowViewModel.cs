/*
 * Sets up print options for a graphical report window on top of a shared reporter window base,
 * which receives most of the services. The class keeps the project, the reporter settings manager
 * and the dialog service for its own use. InitializePrintOptions fetches graphical print options
 * for the model's unit system and picks the unit label from that system. It then hides page range
 * choices and hands the options to the view's print options control with a one-page setup.
 */
using System.Windows;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views;
using ReportPrinting.ViewModels;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Units;
using Strings = MeldaZa.CoreAssets.Localizer.Strings;
using Localization = MeldaZa.CoreAssets.GUI.Reporter.Core.Resources.Localization;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
	internal sealed class MatsGraphicalReporterMainWindowViewModel : ReporterWindowViewModelBase, IMatsGraphicalReporterWindowViewModel
	{
		private readonly IProjectContext project;
		private readonly IMatsReporterSettingsManager reporterSettingsManager;
		private readonly IDialogService dialogService;

		/// <summary>
		/// Replaces the base's busy text with the diagram-generating string, shown while the report
		/// is being generated.
		/// </summary>
		protected override string GeneratingBusyMessage { get; set; } = Strings.StringGeneratingDiagram.Dots();

		public MatsGraphicalReporterMainWindowViewModel(
			IDependencyResolver dependencyResolver,
			IReporterWindowView view,
			ILogger logger,
			IProjectContext project,
			IMatsReporterSettingsManager reporterSettingsManager,
			IFileSystemService fileSystem,
			IExceptionHandler exceptionHandler,
			IDialogService dialogService,
			IApplicationInfoProvider applicationInfoProvider)
			: base(dependencyResolver, view, logger, reporterSettingsManager, fileSystem, exceptionHandler, dialogService, applicationInfoProvider)
		{
			this.project = project;
			this.reporterSettingsManager = reporterSettingsManager;
			this.dialogService = dialogService;
		}

		protected override void InitializePrintOptions()
		{
			var pOpt = reporterSettingsManager.GetPrintOptions((ReporterUnitsSystem)project.Model.ModelInfo.UnitSystem, PrintOptionsFlag.Graphical);
			// Only SIMetric gets millimetres; every other unit system falls through to inches.
			pOpt.UnitString = project.Model.ModelInfo.UnitSystem == UnitSystem.SIMetric ? Localization.StringMillimeters : Localization.StringInches;
			pOpt.PageRangeOptionsVisibility = Visibility.Collapsed;
			pOpt.DialogService = dialogService;

			// Initialize must run before Update so the control has its options before it receives
			// the page setup.
			View.PrintOptionsControl.Initialize(pOpt);
			// A page count of one matches the page range options hidden above.
			View.PrintOptionsControl.Update(new PrintOptionsSetup { PagesCount = 1 });
		}
	}
}
