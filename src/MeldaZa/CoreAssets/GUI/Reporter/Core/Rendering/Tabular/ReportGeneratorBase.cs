using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using Reports.TableWriting;
using ReporterState;
using TextUtilities;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Tabular
{
    /// <summary>One numbered section of a data report (CSV, Excel): its heading, table and notes.</summary>
    public sealed class ReportSection
    {
        private readonly Func<IList<string>> notes;

        public ReportSection(TocEntry header, ReportElement table, Func<IList<string>> notes)
        {
            Header = header;
            Table = table;
            this.notes = notes;
        }

        public TocEntry Header { get; }

        public ReportElement Table { get; }

        /// <summary>A heading without a table.</summary>
        public bool IsNoteOnly => Table == null;

        public IEnumerable<string> Notes => notes?.Invoke();
    }

    /// <summary>Numbers headings by level: "1.", "1.1.", "1.1.1." and so on.</summary>
    public sealed class SectionHeaderHandler
    {
        private readonly int[] counters = new int[10];

        public TocEntry CreateHeader(StyleIdentifier style, string title)
        {
            int level = Math.Max(1, Math.Min(9, style - StyleIdentifier.Heading1 + 1));
            counters[level - 1]++;
            for (int i = level; i < counters.Length; i++)
            {
                counters[i] = 0;
            }

            var number = string.Concat(counters.Take(level).Select(c => c + "."));
            return new TocEntry { Number = number, Header = title, Level = level, HeaderPath = number + " " + title };
        }
    }

    /// <summary>
    /// The outline of a data report: headings of the checked options and the tables under them, in
    /// document order.
    /// </summary>
    public abstract class ContentDefinition
    {
        private readonly SectionHeaderHandler numbering = new SectionHeaderHandler();

        public List<TocEntry> CollectedHeaders { get; } = new List<TocEntry>();

        public List<ReportSection> Sections { get; } = new List<ReportSection>();

        public BookmarkMap DocumentMap { get; } = new BookmarkMap();

        protected abstract void BuildContent();

        public void Build()
        {
            CollectedHeaders.Clear();
            Sections.Clear();
            BuildContent();
            IsBuilt = true;
        }

        public bool IsBuilt { get; private set; }

        /// <summary>Builds the outline once, so the headers of every option are known.</summary>
        public void EnsureGlobalHeadersGenerated()
        {
            if (!IsBuilt)
            {
                Build();
            }
        }

        /// <summary>A group heading, listed when its option is included; null otherwise.</summary>
        protected virtual TocEntry AddHeading(Option option, StyleIdentifier style, string title)
        {
            if (!option.IsIncluded())
            {
                return null;
            }

            var entry = AddSectionHeading(style, title, option);
            Sections.Add(new ReportSection(entry, null, null));
            return entry;
        }

        protected TocEntry AddSectionHeading(StyleIdentifier style, string title, Option option)
        {
            var entry = numbering.CreateHeader(style, title);
            entry.Option = option;
            CollectedHeaders.Add(entry);
            if (!string.IsNullOrWhiteSpace(option?.BookmarkName))
            {
                DocumentMap.Add(option.BookmarkName, title ?? string.Empty, style);
            }

            return entry;
        }

        protected void AddTable(TocEntry entry, ReportElement table, Func<IList<string>> notes)
        {
            Sections.Add(new ReportSection(entry, table, notes));
        }
    }

    /// <summary>Writes the sections of a content definition into a data report.</summary>
    public abstract class ReportGeneratorBase
    {
        private ReportSection currentSection;

        protected ContentDefinition Definition { get; private set; }

        protected void Initialize(ContentDefinition definition)
        {
            Definition = definition ?? throw new ArgumentNullException(nameof(definition));
        }

        /// <summary>Fails when no content definition was given.</summary>
        protected void EnsureInitialized()
        {
            if (Definition == null)
            {
                throw new InvalidOperationException("The report content is not initialized.");
            }
        }

        /// <summary>Builds the outline and writes every section in order.</summary>
        protected void WriteSections()
        {
            EnsureInitialized();
            Definition.Build();
            PrepareDocument();
            foreach (var section in Definition.Sections)
            {
                currentSection = section;
                if (section.IsNoteOnly)
                {
                    WriteSection(section);
                }
                else
                {
                    DoOnTableCreated(section.Header.Number, section.Table);
                }
            }
        }

        protected virtual void PrepareDocument()
        {
        }

        protected abstract void WriteSection(ReportSection section);

        /// <summary>Writes one table under the name (sheet or heading) given.</summary>
        protected abstract void WriteTable(string sheetName, ReportElement writable);

        protected virtual void WriteTableOfContents()
        {
        }

        /// <summary>
        /// Writes the section of a table; an override loads the table's results before calling the
        /// base and frees them after.
        /// </summary>
        protected virtual void DoOnTableCreated(string name, ReportElement tableData) => WriteSection(currentSection);

        protected virtual int[] GetBreakRows(ReportElement dataSheet) => null;
    }
}
