/*
 * Mats-specific print view model that hands its view, settings manager, logger, font-size provider
 * and dialog service unchanged to ReportPrintViewModel and supplies its own GenerateReport
 * override for the Aspose document.
 */
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views;
using ReportPrinting.ViewModels;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.Logger;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
	public sealed class MatsPrintViewModel : ReportPrintViewModel
	{
		#region Constructors

		public MatsPrintViewModel(IPrintView view, IMatsReporterSettingsManager settingsManager, ILogger logger, IReportFontSizeInfoProvider fontSizeInfoProvider, IDialogService dialogService) : 
			base(view, settingsManager, logger, fontSizeInfoProvider, dialogService)
		{
		}

		#endregion

		#region Override Methods

		/// <summary>
		/// Takes the print options from the base class and returns null instead of building an
		/// Aspose document.
		/// </summary>
		protected override Aspose.Words.Document GenerateReport(PrintOptions printOptions)
		{
			return null;
		}

		#endregion
	}
}
