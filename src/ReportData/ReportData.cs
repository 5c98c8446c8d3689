/*
 * Declares report contracts: sheet options with a naming switch and a bookmark map, a factory for
 * report generators, and a document type that joins layout, data and outlines.
 */
using ReportDocuments;
using ReportLayout;
using ReporterState;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Generation.API;

namespace ReportData
{
	public interface IReportSheetOptions : IReportData
	{
		bool UseSimpleSheetName
		{
			get;
			set;
		}

		BookmarkMap DocumentMap
		{
			get;
			set;
		}
	}

	internal interface IReportBuilderFactory
	{
		ReportsGeneratorBase Create();
	}

	public interface IReportDocument : LayoutDocument, IReportData, DocumentGenerator
	{
		BookmarkMap DocumentMap
		{
			get;
		}
	}
}
