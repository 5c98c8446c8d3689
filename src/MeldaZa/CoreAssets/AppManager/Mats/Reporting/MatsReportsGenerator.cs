/*
 * Builds the Mats reports in four forms (text, Word/PDF, Excel and CSV) from a model, print
 * options and content options that are handed in through the Update overloads, and Save streams a
 * finished report out. Each Generate method resets its report object, runs a format-specific
 * generator into a temp-file or memory buffer, fills in content, outlines and flags, then raises
 * NotifyReportChanged. Text and Word/PDF need both a model and print options, while Excel and CSV
 * need only the model. Timings from each run are added to a shared benchmark sink that
 * WriteBenchmarkLog dumps.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using Aspose.Words;
using MatsReporting;
using ReportContent;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API.Report;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.Core;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Generation;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Generation.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using TextUtilities;
using Directory = Alphaleonis.Win32.Filesystem.Directory;
using File = Alphaleonis.Win32.Filesystem.File;
using Path = Alphaleonis.Win32.Filesystem.Path;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting
{
	public sealed class MatsReportsGenerator : ProjectReportsGeneratorCore, ReportsGeneratorBase, IMatsReportsGenerator
	{
		private readonly IMatsReporterSettingsManager settings;
		private MatsReportingModel model;
		private PrintOptions printOptions;
		private MatsDocumentContentOptions contentOptions;
		/// <summary>
		/// These temp-file buffers live as long as the generator and are truncated and refilled on
		/// each run rather than recreated; Save copies the PDF one for the Pdf format.
		/// </summary>
		private readonly ReportHelpers.TempFileBuffer pdfBuffer = new ReportHelpers.TempFileBuffer();
		private readonly ReportHelpers.TempFileBuffer textBuffer = new ReportHelpers.TempFileBuffer();
		private readonly ReportHelpers.TempFileBuffer textPreviewBuffer = new ReportHelpers.TempFileBuffer();
		private readonly ReportHelpers.TempFileBuffer csvBuffer = new ReportHelpers.TempFileBuffer();
		/// <summary>
		/// Collects the Benchmark checkpoints of each run; most Generate methods and
		/// ResetGeneration clear it first, so a log holds only the runs since the last reset.
		/// </summary>
		private readonly BenchmarkSink benchmarkSink = new BenchmarkSink();

		public MatsReportsGenerator(IMatsReporterSettingsManager settings)
		{
			this.settings = settings;
		}

		public override void Save(ReportFileFormat format, Stream sink)
		{
			// The argument check comes before the availability check, so a null sink throws
			// ArgumentNullException even for an unavailable format.
			if (sink == null)
			{
				throw new ArgumentNullException("sink");
			}
			if (!IsReportAvailable(format))
			{
				throw new InvalidOperationException("The selected report is not available".Dot());
			}
			IReportData data = GetReportData(format);
			switch (format)
			{
			default:
				throw new ArgumentOutOfRangeException("format", format, null);
			// Word output is serialised straight from the in-memory Aspose document with memory
			// optimisation rather than from a buffer.
			case ReportFileFormat.Word:
				WordPdfReport.Document.Save(sink, new Aspose.Words.Saving.OoxmlSaveOptions {
					MemoryOptimization = true
				});
				break;
			case ReportFileFormat.Pdf:
				// Copies the saved PDF bytes from the start; the buffer's own position is restored
				// afterwards.
				pdfBuffer.CopyTo(sink);
				break;
			case ReportFileFormat.Text:
			case ReportFileFormat.Excel:
			case ReportFileFormat.Csv:
				// Rewinds first because an earlier read may have left the content stream at its
				// end.
				data.ReportContent.SeekToBegin();
				data.ReportContent.CopyTo(sink);
				break;
			}
		}

		/// <summary>
		/// The three Update overloads only store references; nothing is regenerated until a
		/// Generate method runs.
		/// </summary>
		public void Update(MatsReportingModel model)
		{
			this.model = model;
		}

		public void Update(PrintOptions printoptions)
		{
			printOptions = printoptions;
		}

		public void Update(MatsDocumentContentOptions options)
		{
			contentOptions = options;
		}

		public override void ResetGeneration()
		{
			// Timings are cleared before the base reset, so the log written right after holds only
			// the file-name header; GC.Collect then reclaims the discarded report data.
			benchmarkSink.Reset();
			base.ResetGeneration();
			WriteBenchmarkLog();
			GC.Collect();
		}

		protected override void GenerateText()
		{
			Benchmark benchmark = new Benchmark("Generate Text Report");
			ResetBenchmarkSink();
			TextReportImpl.Reset();
			textBuffer.Reset();
			textPreviewBuffer.Reset();
			// Without both a model and print options the text report stays in its reset state and
			// no change notification is raised.
			if (model != null && printOptions != null)
			{
				StreamTextWriter observableReportStream = new StreamTextWriter(textBuffer.Stream);
				MatsTextReportGenerator textReportDocumentGenerator = new MatsTextReportGenerator(contentOptions, model, settings, false, observableReportStream);
				// Each generator receives a clone, so whatever it changes on the options stays off
				// the stored printOptions.
				textReportDocumentGenerator.ApplyPrintOptions(printOptions.Clone());
				benchmark.AddCheckpoint("Apply print options");
				// The stream argument is null because output goes through the StreamTextWriter
				// given to the constructor.
				textReportDocumentGenerator.GenerateReport((Stream)null);
				// Flushing before the buffer is rewound and read puts all written text into the
				// file.
				observableReportStream.Flush();
				benchmark.AddCheckpoint("Create Text Report");
				TextReportImpl.ReportContent = textBuffer.Stream;
				TextReportImpl.DocumentMap = textReportDocumentGenerator.DocumentMap;
				textBuffer.Stream.SeekToBegin();
				TextReportImpl.IsDisplayContentAvailable = false;
				// A preview is built only up to the user limit (default 1000 pages). A 1200-page
				// report keeps IsDisplayContentAvailable false and gets no preview, but its raw
				// text content is still published.
				if (textReportDocumentGenerator.NumberOfPages <= settings.ReporterMaxNumberOfTextReportPreviewPages)
				{
					TextReportPreviewGenerator textReportPreviewGenerator = new TextReportPreviewGenerator();
					textReportPreviewGenerator.ApplyPrintOptions(printOptions.Clone());
					TextReportImpl.SetDisplayContent(textReportPreviewGenerator.Generate(new TextReportPageReader(textBuffer.Stream), textReportDocumentGenerator.DocumentMap, textPreviewBuffer.Stream));
					TextReportImpl.Builder = textReportPreviewGenerator.Builder;
					benchmark.AddCheckpoint("Create report preview");
					TextReportImpl.IsDisplayContentAvailable = true;
				}
				// Outlines are derived from the preview content plus the document map, so a report
				// with no preview content gets none.
				if (TextReportImpl.DisplayContent != null)
				{
					PdfPostProcessor outlineBuilder = new PdfPostProcessor(TextReportImpl.DisplayContent, textReportDocumentGenerator.DocumentMap);
					TextReportImpl.Outlines.AddRange(outlineBuilder.GetOutlines().ToArray());
				}
				TextReportImpl.IsEmpty = TextReportImpl.ReportContent == null;
				TextReportImpl.IsValid = true;
				TextReportImpl.NotifyReportChanged();
				benchmarkSink.Add(benchmark);
				WriteBenchmarkLog();
			}
		}

		protected override void GenerateWordPdfReport()
		{
			Benchmark benchmark = new Benchmark("Generate Word/PDF report.");
			benchmarkSink.Reset();
			WordPdfReportImpl.Reset();
			pdfBuffer.Reset();
			if (model != null && printOptions != null)
			{
				MatsPdfReportGenerator wordPdfReportDocumentGenerator = new MatsPdfReportGenerator(contentOptions, settings, model);
				wordPdfReportDocumentGenerator.ApplyPrintOptions(printOptions.Clone());
				benchmark.AddCheckpoint("Apply print options");
				wordPdfReportDocumentGenerator.UpdateRelatedFields = contentOptions.Contents.RequiresRelatedFieldsUpdate();
				wordPdfReportDocumentGenerator.GenerateReport();
				// Bookmarks and headings down to level 5 become PDF outline entries.
				// PdfPostProcessor then reads the saved PDF together with the document map to
				// build the outline list.
				wordPdfReportDocumentGenerator.Document.Save(pdfBuffer.Stream, new Aspose.Words.Saving.PdfSaveOptions {
					OutlineOptions = {
						DefaultBookmarksOutlineLevel = 5,
						HeadingsOutlineLevels = 5
					},
					MemoryOptimization = true
				});
				PdfPostProcessor outlineBuilder = new PdfPostProcessor(pdfBuffer.Stream, wordPdfReportDocumentGenerator.DocumentContext.Map);
				WordPdfReportImpl.Outlines.AddRange(outlineBuilder.GetOutlines().ToArray());
				benchmark.AddCheckpoint("Create PDF report");
				// Content and builder are attached only when the content options select something;
				// otherwise the report is still marked valid but keeps its reset state.
				if (contentOptions.HasContent())
				{
					WordPdfReportImpl.IsEmpty = false;
					WordPdfReportImpl.ReportContent = pdfBuffer.Stream;
					WordPdfReportImpl.Builder = wordPdfReportDocumentGenerator.Builder;
				}
				WordPdfReportImpl.IsValid = true;
				WordPdfReportImpl.NotifyReportChanged();
				benchmarkSink.Add(benchmark);
				WriteBenchmarkLog();
			}
		}

		protected override void GenerateExcelReport()
		{
			Benchmark benchmark = new Benchmark("Generate Excel report");
			ExcelReportImpl.Reset();
			ResetBenchmarkSink();
			// Print options are not consulted for Excel, so the model alone is enough.
			if (model == null)
			{
				return;
			}
			ExcelReportBuilder excelReportDocumentGenerator = new ExcelReportBuilder(contentOptions, model, settings, ExcelReportImpl.UseSimpleSheetName);
			// Excel output goes to a memory stream rather than a temp-file buffer, so the whole
			// workbook is held in memory.
			Stream stream = new MemoryStream();
			excelReportDocumentGenerator.GenerateReport(stream);
			benchmark.AddCheckpoint("Create Excel report");
			ExcelReportImpl.ReportContent = stream;
			ExcelReportImpl.IsValid = true;
			ExcelReportImpl.IsEmpty = false;
			ExcelReportImpl.NotifyReportChanged();
			benchmarkSink.Add(benchmark);
			WriteBenchmarkLog();
		}

		protected override void GenerateCsvReport()
		{
			Benchmark benchmark = new Benchmark("Generate CSV report");
			CsvReportImpl.Reset();
			csvBuffer.Reset();
			if (model == null)
			{
				return;
			}
			// CSV text is written in ASCII, so the encoder replaces characters outside that range.
			StreamTextWriter observableReportStream = new StreamTextWriter(csvBuffer.Stream, Encoding.ASCII);
			WordReportBuilder matsCsvReportGenerator = new WordReportBuilder(contentOptions, model, observableReportStream, settings);
			matsCsvReportGenerator.GenerateReport((Stream)null);
			observableReportStream.Flush();
			benchmark.AddCheckpoint("Create CSV report");
			// Rewound so consumers read the CSV from its first byte.
			csvBuffer.Stream.SeekToBegin();
			CsvReportImpl.ReportContent = csvBuffer.Stream;
			CsvReportImpl.IsEmpty = false;
			CsvReportImpl.IsValid = true;
			CsvReportImpl.NotifyReportChanged();
			benchmarkSink.Add(benchmark);
		}

		internal void ResetBenchmarkSink()
		{
			benchmarkSink.Reset();
		}

		internal void WriteBenchmarkLog()
		{
			// The whole logging step is wrapped so that any exception is swallowed and never stops
			// generation, including the one from a null model when this runs before Update.
			try
			{
				string log = "All reports generation for: " + model.GeneralInfo.FileName + Environment.NewLine;
				log += benchmarkSink.ToString();
				string logFolder = "d:\\Temp\\AsposeReports\\";
				// A file is written only on a development machine whose log folder already exists,
				// with a timestamped name.
				if (DevelopmentHelper.ExecutesOnDevelopmentMachine() && Directory.Exists(logFolder))
				{
					string stamp = DateTime.Now.ToString("yyyyMMdd hhmmss", CultureInfo.InvariantCulture);
					File.WriteAllText(Path.Combine(logFolder, "MatsReportGeneration_" + stamp + ".txt"), log);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
