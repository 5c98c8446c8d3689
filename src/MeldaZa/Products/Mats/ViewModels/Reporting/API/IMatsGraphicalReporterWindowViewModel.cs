using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;

namespace MeldaZa.Products.Mats.ViewModels.Reporting.API
{
	/// <summary>
	/// The graphical reporter window that builds one report with the given generator.
	/// </summary>
	internal interface IMatsGraphicalReporterWindowViewModel
	{
		GraphicalReportResult Execute(ReportGeneratorBase generator, GraphicalReportArgs parameters);
	}
}
