/*
 * Writes the report as CSV text into the context's sink, then copies that sink out to a stream. A
 * table section becomes a bracketed header line, then its notes, then the rows from
 * CsvTableWriter, then a blank line. A note-only section writes just its notes.
 */
using System;
using System.IO;

using Reports.TableWriting;
using TextUtilities;

namespace Reports.Csv
{
    internal abstract class CsvReportGenerator : MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Tabular.ReportGeneratorBase
    {
        private readonly CsvTableWriterFactory writableFactory;
        private readonly CsvWriterContext context;

        protected CsvReportGenerator(CsvWriterContext context)
        {
            this.context = context ?? throw new ArgumentNullException(nameof(context));
            writableFactory = new CsvTableWriterFactory(Context);
        }

        public CsvWriterContext Context
        {
            get => context;
        }

        /// <summary>
        /// No flag guards this, so each call appends all sections again to Context.Sink.
        /// </summary>
        public void GenerateReport(Func<Stream> sink)
        {
            EnsureInitialized();
            WriteSections();
            Save(sink);
        }

        public void GenerateReport(Stream sink)
        {
            EnsureInitialized();
            WriteSections();
            // With a null stream the text stays in Context.Sink for a later Save call.
            if (sink != null)
            {
                Save(sink);
            }
        }

        public void Save(Func<Stream> sink)
        {
            EnsureInitialized();

            // The stream returned by the factory is disposed after the sink has been copied into
            // it.
            using (Stream stream = sink.Invoke())
            {
                Save(stream);
            }
        }

        public void Save(Stream sink)
        {
            EnsureInitialized();
            Context.Sink.WriteTo(sink);
        }

        protected override void WriteSection(MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Tabular.ReportSection section)
        {
            if (section.IsNoteOnly)
            {
                WriteNotes(section.Notes);
                return;
            }

            Context.Sink.WriteLine(Enclose(section.Header.HeaderPath));
            WriteNotes(section.Notes);
            WriteTable(section.Header.HeaderPath, section.Table);
            Context.Sink.WriteLine();
        }

        protected override void WriteTable(string sheetName, ReportElement writable)
        {
            writable.Write(writableFactory);
        }

        private string Enclose(string s)
        {
            // Brackets are added before quoting: "Loads, dead" becomes "[Loads, dead]" wrapped in
            // double quotes under the default comma separator.
            return Context.QuoteIfNeeded($"[{s}]");
        }

        private void WriteNotes(System.Collections.Generic.IEnumerable<string> notes)
        {
            if (notes != null)
            {
                foreach (string note in notes)
                {
                    // A note that is only a line break writes just an empty line; every other note
                    // is deformatted, bracketed and ended with a line break.
                    if (!string.Equals(note, Environment.NewLine, StringComparison.OrdinalIgnoreCase))
                    {
                        Context.Sink.Write(Enclose(Context.Deformatter.Transform(note)));
                    }

                    Context.Sink.WriteLine();
                }
            }
        }
    }
}
