/*
 * Holds one report data object per kind (text, Word/PDF, Excel, CSV) and routes each file format
 * to it; Word and PDF share one object. IsReportAvailable fetches the format's data and, when it
 * is not valid, calls the derived class's generator for that format, then checks the same object
 * again. ResetGeneration clears all four, so the next availability check generates again. Derived
 * classes implement the four generators and Save.
 */
using System;
using System.IO;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Generation.API;
using ReportDocuments;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Generation
{
    /// <summary>
    /// The reports of one project in the reporter: each format is generated on demand and kept
    /// until the generation is reset.
    /// </summary>
    public abstract class ProjectReportsGeneratorCore
    {
        protected ReportDocumentContext TextReportImpl { get; } = new ReportDocumentContext();

        protected ReportDocumentContext WordPdfReportImpl { get; } = new ReportDocumentContext();

        /// <summary>The Word/PDF report, whose document is saved as Word.</summary>
        protected ReportDocumentContext WordPdfReport => WordPdfReportImpl;

        protected SheetReportData ExcelReportImpl { get; } = new SheetReportData();

        protected SheetReportData CsvReportImpl { get; } = new SheetReportData();

        public abstract void Save(ReportFileFormat format, Stream sink);

        /// <summary>Generates the format's report when it is not valid yet, and tells whether it has content.</summary>
        public bool IsReportAvailable(ReportFileFormat format)
        {
            // The cast requires GetReportData's result to derive from ReportDataBase, or it
            // throws.
            var data = (ReportDataBase)GetReportData(format);
            if (!data.IsValid)
            {
                // Availability relies on the generator marking this same object valid. If it does
                // not, the check below reports the format as unavailable.
                Generate(format);
            }

            // A report generated with nothing in it also counts as unavailable.
            return data.IsValid && !data.IsEmpty;
        }

        public IReportData GetReportData(ReportFileFormat format)
        {
            switch (format)
            {
                case ReportFileFormat.Word:
                case ReportFileFormat.Pdf:
                    return WordPdfReportImpl;
                case ReportFileFormat.Text:
                    return TextReportImpl;
                case ReportFileFormat.Excel:
                    return ExcelReportImpl;
                case ReportFileFormat.Csv:
                    return CsvReportImpl;
                default:
                    // Unknown formats throw here, whereas Generate passes over them silently.
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }
        }

        public void Generate(ReportFileFormat format)
        {
            switch (format)
            {
                case ReportFileFormat.Word:
                case ReportFileFormat.Pdf:
                    // Word and PDF share one generation, so asking for either one fills both.
                    GenerateWordPdfReport();
                    break;
                case ReportFileFormat.Text:
                    GenerateText();
                    break;
                case ReportFileFormat.Excel:
                    GenerateExcelReport();
                    break;
                case ReportFileFormat.Csv:
                    GenerateCsvReport();
                    break;
            }
        }

        /// <summary>Forgets all generated reports.</summary>
        public virtual void ResetGeneration()
        {
            TextReportImpl.Reset();
            WordPdfReportImpl.Reset();
            ExcelReportImpl.Reset();
            CsvReportImpl.Reset();
        }

        protected abstract void GenerateText();

        protected abstract void GenerateWordPdfReport();

        protected abstract void GenerateExcelReport();

        protected abstract void GenerateCsvReport();
    }
}
