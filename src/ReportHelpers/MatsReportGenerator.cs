/*
 * Turns a reporting model into report files. It first builds content options from the model,
 * including one screenshot option per model screenshot. It then writes Excel, text, CSV, PDF and
 * Word output in that fixed order, producing each format only when its path in ReportSettings is
 * set. One PrintOptions object is built per call and shared by the text and PDF/Word generators.
 * The same content options object is passed to every builder, after the settings manager has
 * updated its table-splitting flag.
 */
namespace ReportHelpers
{
    using System;
    using System.IO;
    using Aspose.Words.Saving;
    using MeldaZa.CoreAssets.GUI.Reporter.Core.Generation;
    using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
    using MatsReporting;
    using ReportContent;
    using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
    using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
    using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
    using MeldaZa.CoreAssets.GUI.Framework.IO;
    using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
    using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
    using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using MeldaZa.CoreAssets.Localizer;
    using TextUtilities;

    internal sealed class MatsReportGenerator
    {
        private readonly IFileSystemService fileSystemService;
        private readonly IMatsReporterSettingsManager settingsManager;

        public MatsReportGenerator(IMatsReporterSettingsManager settingsManager, IFileSystemService fileSystemService)
        {
            this.fileSystemService = fileSystemService ?? throw new ArgumentNullException(nameof(fileSystemService));
            this.settingsManager = settingsManager ?? throw new ArgumentNullException(nameof(settingsManager));
        }

        /// <summary>
        /// Convenience entry point that derives default content options from the model. When
        /// RenderXmlTestTags is set, it switches both the analytical-model and results options to
        /// verbose mode before delegating to the three-argument overload.
        /// </summary>
        public void Generate(MatsReportingModel model, ReportSettings settings)
        {
            var options = this.CreateDocumentContentOptions(model);

            if (settings.RenderXmlTestTags)
            {
                options.AnalyticalModel.SetVerboseMode(true);
                options.Results.SetVerboseMode(true);
            }

            this.Generate(model, settings, options);
        }

        /// <summary>
        /// Overload for callers that supply their own options; note that options.SplitLongTables is
        /// overwritten here from the settings manager, so a value set by the caller does not
        /// survive.
        /// </summary>
        public void Generate(MatsReportingModel model, ReportSettings settings, MatsDocumentContentOptions options)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            this.UpdateModel(model, settings);

            // Paper and unit settings follow the model's unit system with the Word_Overhang flag;
            // US letter paper is chosen only when that system is USCustomary, otherwise it is left
            // false.
            PrintOptions print = this.settingsManager.GetPrintOptions(
                (ReporterUnitsSystem)model.Input.ModelInfo.UnitSystem, 
                PrintOptionsFlag.Word_Overhang).SetPrintUSletters(
                    model.Input.ModelInfo.UnitSystem == MeldaZa.CoreAssets.Units.UnitSystem.USCustomary);

            print.FontInfo = ReportFontSizeInfoProvider.Instance.Get(this.settingsManager.ReportFontSize);

            options.SplitLongTables = this.settingsManager.ReporterSplitLongTables;

            // Each format block runs only when its path is non-null and not whitespace; a blank
            // path skips that format without any message.
            if (!string.IsNullOrWhiteSpace(settings.XlsReportPath))
            {
                ConsoleFeedback.Info(Strings.StringGeneratingExcelReport.Dots(), true);
                var xlsReporter = new ExcelReportBuilder(options, model, this.settingsManager, settings.UseSimpleExcelSheetName);
                // The output file is handed over as a factory over the file-system service rather
                // than as an already opened stream.
                xlsReporter.GenerateReport(() => this.fileSystemService.OpenWrite(settings.XlsReportPath));
            }

            if (!string.IsNullOrWhiteSpace(settings.TxtReportPath))
            {
                ConsoleFeedback.Info(Strings.StringGeneratingTXTReport.Dots(), true);
                // Text output is written through a StreamTextWriter over a temporary buffer, which
                // is disposed when this block ends.
                using (var txtM = new TempFileBuffer())
                {
                    var tw = new StreamTextWriter(txtM.Stream);

                    var txtReporter = new MatsTextReportGenerator(options, model, this.settingsManager, settings.RenderXmlTestTags, tw);

                    txtReporter.ConfigureTransferOptions(print);
                    txtReporter.GenerateReport(() => this.fileSystemService.OpenWrite(settings.TxtReportPath));
                }
            }

            if (!string.IsNullOrWhiteSpace(settings.CsvReportPath))
            {
                ConsoleFeedback.Info(Strings.StringGeneratingCSVReport.Dots(), true);
                using (var csvM = new TempFileBuffer())
                {
                    var tw = new StreamTextWriter(csvM.Stream);

                    // CSV output is produced by WordReportBuilder over its own temporary buffer
                    // writer.
                    var csvReporter = new WordReportBuilder(options, model, tw, this.settingsManager);
                    csvReporter.GenerateReport(() => this.fileSystemService.OpenWrite(settings.CsvReportPath));
                }
            }

            // A single MatsPdfReportGenerator, configured once with the shared print options,
            // serves both PDF and DOCX whenever either path is set.
            if (!string.IsNullOrWhiteSpace(settings.PdfReportPath) || !string.IsNullOrWhiteSpace(settings.DocReportPath))
            {
                var wordReporter = new MatsPdfReportGenerator(options, this.settingsManager, model);
                wordReporter.ConfigureTransferOptions(print);

                if (!string.IsNullOrWhiteSpace(settings.PdfReportPath))
                {
                    ConsoleFeedback.Info(Strings.StringGeneratingPDFReport.Dots(), true);
                    // The PDF is rendered into memory first so PdfPostProcessor can work on it
                    // before anything reaches the target file.
                    var ms = new MemoryStream();
                    wordReporter.GenerateReport();

                    // Bookmarks and headings are mapped into the PDF outline down to level 5.
                    wordReporter.Document.Save(ms, new PdfSaveOptions
                    {
                        MemoryOptimization = true,
                        OutlineOptions =
                        {
                            DefaultBookmarksOutlineLevel = 5,
                            HeadingsOutlineLevels = 5
                        }
                    });

                    // Rewind after saving so the post-processor reads the PDF from byte 0.
                    ms.SeekToBegin();

                    var pdf = new PdfPostProcessor(ms, wordReporter.DocumentContext.Map);
                    pdf.ConfigureDocument();

                    // Rewind again after post-processing so the copy to disk starts at the
                    // beginning of the stream.
                    ms.SeekToBegin();

                    using (var writer = this.fileSystemService.OpenWrite(settings.PdfReportPath))
                    {
                        ms.CopyTo(writer);
                    }
                }

                if (!string.IsNullOrWhiteSpace(settings.DocReportPath))
                {
                    ConsoleFeedback.Info(Strings.StringGeneratingWordReport.Dots(), true);
                    // When both paths are set, GenerateReport is called a second time on the same
                    // generator that already produced the PDF.
                    wordReporter.GenerateReport(WordDocumentFormat.Docx, () => this.fileSystemService.OpenWrite(settings.DocReportPath));
                }
            }
        }

        private void UpdateModel(MatsReportingModel model, ReportSettings settings)
        {
        }

        private MatsDocumentContentOptions CreateDocumentContentOptions(MatsReportingModel model)
        {
            var options = new MatsDocumentContentOptions();
            var helper = new DocumentContentOptionsHelper(options, model);

            // Screenshot ids are numbered in list order by post-increment, so three screenshots
            // give SP_SCR_B_0, SP_SCR_B_1 and SP_SCR_B_2. Each option is constructed with
            // options.Screenshoots and is not kept in a local variable.
            int count = 0;
            model.Screenshots.ForEach(w => new MatsScreenshotOption(w, options.Screenshoots, $"SP_SCR_B_{count++}"));

            // The helper applies its options first and then resets load combination children, in
            // that order.
            helper.ApplyOptions();
            helper.ResetLoadCombinationChildren();

            return options;
        }
    }
}
