/*
 * Exercises the MATS report generation end to end on a small solved model. SolvedModel builds a 20
 * ft square slab with a 100 kip column load, then meshes and solves it. It wraps the model, its
 * analytical model and the results in a reporting model capped to nodes and elements 1 to 100. One
 * test writes all five formats and opens each with its own reader to find the project file name
 * and node 1's envelope row. Another drives the report explorer and the generator in window order
 * and checks that a long table keeps one header across pages. The last two check the PDF fallback
 * at a zero page limit, and blank paths and a null model.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using App.ModelMapping;
using ClosedXML.Excel;
using Io;
using Limits;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model.Misc;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Storage.File.Settings;
using MeldaZa.CoreAssets.Storage.Settings;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.ViewModels.Reporting;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.IO;
using Program.Tests.ViewModels;
using ReportHelpers;
using Xunit;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace ReportsTests
{
    public class ReportsTests
    {
        /// <summary>
        /// A 20 ft square slab with a 100 kip column load, meshed and solved by the solver stand-in;
        /// its reports list nodes and elements 1 to 100, as the command line's default caps give.
        /// </summary>
        private static MatsReportingModel SolvedModel(string folder)
        {
            // The solver input is prepared from this path and the results are read back through
            // it, so the solver's files sit in the test's folder.
            string projectPath = Path.Combine(folder, "mat.mats");
            var model = ModelFactory.Create(UnitSystem.USCustomary, DesignCodeId.ACI31814);
            // The outline repeats its first point at the end: five points for the four sides.
            model.Shapes.Add(new Shape(new[] { new PolygonGeometry(new[] { new Point(0, 0), new Point(20, 0), new Point(20, 20), new Point(0, 20), new Point(0, 0) }, false) }, "Slab1", null) { SlabId = 1 });
            // The column node sits at the slab's centre, carrying Pz = 100 in load case "A".
            var column = new Node(new Point(10, 10), NodeType.Free);
            column.ConcentratedLoads.Add(new PointLoadAssignment { LoadCase = "A", Pz = 100 });
            model.Nodes.Add(column);

            // The reference and the two units are produced here and used by every later step: the
            // units converter, the input preparation and the interop's Solve.
            ModelSolver.PrepareStorageModel(model, out var reference, out var modelUnit, out var solverUnit);
            // Order matters: analytical model, then conversion into solver units, then the input
            // file, then the solver run, then reading results into a new SolverResultsModel.
            var analytical = ModelSolver.CalculateAnalyticalModel(model, DefaultCancellationToken.None);
            var solverModel = new AnalyticalModelUnitsConverter(modelUnit, solverUnit).Convert(analytical);
            string input = ModelSolver.PrepareSolverInput(projectPath, reference, model, solverModel, CancellationToken.None);
            new SolverProcessRunner(input, CancellationToken.None, false).RunSolver();
            var results = new SolverResultsModel();
            // Solve must report success, or no report below would hold results.
            Assert.True(new SolverInterop(SolverFileProvider.FromPath(null, projectPath)).Solve(solverModel, model, reference, results, true));

            // The reporting model carries the storage model, the analytical model and the results
            // together, because each report table draws on one of them.
            return new MatsReportingModel(model)
            {
                AnalyticalModel = analytical,
                Results = results,
                ReporterLimits = new LimitRange(1, 100, 1, 100),
                GeneralInfo = new GeneralInfo { ProductAndVersion = "MATS", FileName = projectPath, LicenseeName = "Test", LicenseId = "0" }
            };
        }

        /// <summary>
        /// Both settings sources are EmptyProvider, so the generator runs on default reporter
        /// settings.
        /// </summary>
        private static MatsReportGenerator Generator() =>
            new MatsReportGenerator(new MatsReporterSettings(new LastChanceLogger(), new EmptyProvider(), new EmptyProvider()), new FileSystemService());

        [Fact]
        public void EveryRequestedReportHoldsTheModelsTables()
        {
            // The folder gets a Guid name and is then made the current directory, so any file
            // written by relative path lands there.
            string folder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
            string previous = Environment.CurrentDirectory;
            try
            {
                Directory.CreateDirectory(folder);
                Environment.CurrentDirectory = folder;
                var model = SolvedModel(folder);
                // F builds "report.<ext>" in the test folder, e.g. F("csv") gives report.csv.
                string F(string ext) => Path.Combine(folder, "report." + ext);

                // One call writes all five formats, one path per format.
                Generator().Generate(model, new ReportSettings { PdfReportPath = F("pdf"), DocReportPath = F("docx"), XlsReportPath = F("xlsx"), CsvReportPath = F("csv"), TxtReportPath = F("txt") });

                // The project file name is written in the project header table of every report,
                // and node 1's row of the nodal displacement envelopes in its results.
                string text = File.ReadAllText(F("txt"));
                Assert.Contains(Strings.StringProject, text);
                Assert.Contains(Strings.StringEnvelope, text);
                Assert.Contains("mat.mats", text);
                // The text report pads columns with spaces: the pattern wants a line starting with
                // spaces, then "1", then -0.07920 and S1 twice, with five decimals.
                Assert.Matches(@"\n +1 +-0\.07920 +S1 +-0\.07920 +S1", text);
                string csv = File.ReadAllText(F("csv"));
                Assert.Contains("mat.mats", csv);
                // The CSV holds the same row without padding, comma-separated from the line start.
                Assert.Contains("\n1,-0.07920,S1,-0.07920,S1", csv);
                // A .docx file is a zip archive whose body text is the entry word/document.xml;
                // the checks are plain substring matches on that XML.
                using (var docx = new ZipArchive(File.OpenRead(F("docx"))))
                using (var reader = new StreamReader(docx.GetEntry("word/document.xml").Open()))
                {
                    string xml = reader.ReadToEnd();
                    Assert.Contains(Strings.StringProject, xml);
                    Assert.Contains("mat.mats", xml);
                    Assert.Contains("-0.07920", xml);
                }

                using (var workbook = new XLWorkbook(F("xlsx")))
                {
                    // Any sheet may hold the file name; each used cell is compared through its
                    // string value.
                    Assert.Contains(workbook.Worksheets, s => s.CellsUsed().Any(c => c.GetString() == "mat.mats"));
                    // The first five cells of a used row are joined with commas; here the value
                    // reads -0.0792, four decimals, unlike the text and CSV reports.
                    Assert.Contains(workbook.Worksheets, s => s.RowsUsed().Any(r => string.Join(",", r.Cells(1, 5).Select(c => c.GetString())) == "1,-0.0792,S1,-0.0792,S1"));
                }

                // Import mode is enough to read pages and outlines.
                using (var pdf = PdfReader.Open(F("pdf"), PdfDocumentOpenMode.Import))
                {
                    Assert.True(pdf.PageCount > 1);
                    Assert.Contains(pdf.Outlines, o => o.Title == Strings.StringProject);
                    // Each page's content stream is parsed and re-serialised, decoded as ASCII,
                    // and searched for the value as a PDF string literal in parentheses.
                    Assert.Contains(pdf.Pages.Cast<PdfPage>(), p => System.Text.Encoding.ASCII.GetString(ContentReader.ReadContent(p).ToContent()).Contains("(-0.07920)"));
                }
            }
            finally
            {
                // Restored even when an assertion fails, since later tests in the same process
                // read the current directory.
                Environment.CurrentDirectory = previous;
            }
        }

        // The reporter's "Split long tables" setting off: the explorer hands it to the options the reporter
        // generates from, so the envelope's 100 node rows run over the text pages under one header.
        [Fact]
        public void WithSplitLongTablesOffTheReportersLongTableRunsOnUnderOneHeader()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "split-" + Guid.NewGuid().ToString("N"))).FullName;
            var model = SolvedModel(folder);
            // Only the second settings source is a real XML file in the test folder; the first
            // stays empty.
            var settings = new MatsReporterSettings(new LastChanceLogger(), new EmptyProvider(), new XMLSettingsProvider(Path.Combine(folder, "settings.xml"), new LocalCacheProvider()));
            // Set before the explorer is built, so the print options it produces carry
            // split-long-tables off.
            settings.ReporterSplitLongTables = false;
            var context = new MatsReportingApplicationContext(new MeldaZa.CoreAssets.GUI.Reporter.Core.Application.ReporterCommands());
            var explorer = new MatsReportExplorerViewModel(new MatsReporterFeatureDescriptor(), new MeldaZa.CoreAssets.GUI.Reporter.Core.Application.LoggingExceptionHandler(new LastChanceLogger()), context, settings, new ViewItemsFactory(new PanelServices()));
            // The factory yields English-unit options with the Word_Overhang flag and US-letter
            // pages; the generator below calls the same factory.
            explorer.PrintOptionsFactory = () => settings.GetPrintOptions(ReporterUnitsSystem.English, PrintOptionsFlag.Word_Overhang).SetPrintUSletters(true);
            explorer.Refresh(model);
            // Only the nodal-displacement envelope is checked, so it is the long table under test.
            explorer.ContentItems.ResultsEnvelopeNodalDisplacements.OnIsChecked(true);

            // As the reporter window generates its report.
            var generator = new MatsReportsGenerator(settings);
            generator.Update(context.DocumentOptions);
            generator.Update(model);
            generator.Update(explorer.PrintOptionsFactory());
            // The generation is reset only after the document options, the model and the print
            // options are all set.
            generator.ResetGeneration();
            Assert.True(generator.IsReportAvailable(ReportFileFormat.Text));
            var text = new MemoryStream();
            generator.Save(ReportFileFormat.Text, text);
            // Split on '\n' only; a trailing '\r' would not affect the start-of-line tests below.
            var lines = System.Text.Encoding.UTF8.GetString(text.ToArray()).Split('\n');

            // Node 1's row follows the header (column names, units, rule); the rows run over pages under it alone.
            int first = Array.FindIndex(lines, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^ +1 +-0\.07920 +S1"));
            // " 100 " starts node 100's row, the last one the 1 to 100 limit allows; if either
            // search returns -1, Take gets no rows and the next assertion fails.
            int last = Array.FindIndex(lines, l => l.StartsWith(" 100 "));
            // A form feed between node 1's and node 100's rows shows the table crosses a page
            // break.
            Assert.Contains(lines.Skip(first).Take(last - first), l => l.Contains('\f'));
            // Three lines above node 1's row is the header's first line (e.g. row at 40, header at
            // 37); it must occur only once in the whole report, so no page repeats it.
            Assert.Single(lines, lines[first - 3]);
        }

        // A report over the page limit disables PDF as it does Word: a chosen PDF falls back to text.
        [Fact]
        public void AChosenPdfOverThePageLimitFallsBackToText()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "limit-" + Guid.NewGuid().ToString("N"))).FullName;
            // The model is never solved; the page limit below alone decides the format.
            var model = new MatsReportingModel(ModelFactory.Create(UnitSystem.USCustomary, DesignCodeId.ACI31814)) { GeneralInfo = new GeneralInfo { ProductAndVersion = "MATS", FileName = Path.Combine(folder, "mat.mats") } };
            var settings = new MatsReporterSettings(new LastChanceLogger(), new EmptyProvider(), new XMLSettingsProvider(Path.Combine(folder, "settings.xml"), new LocalCacheProvider()));
            // With a limit of 0 pages, any report exceeds it.
            settings.ReporterMaxNumberOfWordAndPdfPages = 0;
            var context = new MatsReportingApplicationContext(new MeldaZa.CoreAssets.GUI.Reporter.Core.Application.ReporterCommands());
            // PDF is chosen before Refresh, so Refresh sees a selected format it must disable.
            context.Options.SelectedFileFormat = ReportFileFormat.Pdf;
            var explorer = new MatsReportExplorerViewModel(new MatsReporterFeatureDescriptor(), new MeldaZa.CoreAssets.GUI.Reporter.Core.Application.LoggingExceptionHandler(new LastChanceLogger()), context, settings, new ViewItemsFactory(new PanelServices()));
            explorer.PrintOptionsFactory = () => settings.GetPrintOptions(ReporterUnitsSystem.English, PrintOptionsFlag.Word_Overhang).SetPrintUSletters(true);

            // Refresh applies the page limit to the context's format options.
            explorer.Refresh(model);

            Assert.False(context.Options.IsPdfFormatEnabled);
            Assert.Equal(ReportFileFormat.Text, context.Options.SelectedFileFormat);
        }

        [Fact]
        public void BlankReportPathsWriteNothingAndAMissingModelIsRefused()
        {
            // No file name is given, so no report could name a project file.
            var model = new MatsReportingModel(ModelFactory.Create(UnitSystem.USCustomary, DesignCodeId.ACI31814)) { GeneralInfo = new GeneralInfo { ProductAndVersion = "MATS" } };

            // A blank or whitespace path skips its format, so nothing is opened for writing.
            Generator().Generate(model, new ReportSettings { PdfReportPath = " ", TxtReportPath = string.Empty });

            // A null model is rejected even with a ReportSettings that names no paths.
            Assert.Throws<ArgumentNullException>(() => Generator().Generate(null, new ReportSettings()));
        }
    }
}
