/*
 * Holds the options for a run without a user interface: input and text output paths, optional
 * report paths each with a flag saying it was requested, reuse of existing solver results, help
 * and XML test mode.
 */
namespace MeldaZa.Products.Mats.Core.Application.Commandline {
  internal sealed class CommandLineParameters {
    public string InputPath { get; set; }
    public string OutputPath { get; set; }
    public bool UseExistingSolverResults { get; set; }
    public bool Help { get; set; }
    public string PdfReport { get; set; }
    public bool PdfReportRequested { get; set; }
    public string WordReport { get; set; }
    public bool WordReportRequested { get; set; }
    public string ExcelReport { get; set; }
    public bool ExcelReportRequested { get; set; }
    public string CsvReport { get; set; }
    public bool CsvReportRequested { get; set; }
    public bool XmlTestRequested { get; set; }
  }
}
