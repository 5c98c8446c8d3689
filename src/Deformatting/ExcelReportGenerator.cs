/*
 * Builds an Excel workbook report with ClosedXML. Each table section becomes its own worksheet,
 * and a contents sheet is inserted first that lists every collected header, with optional links
 * and the notes of note-only sections. GenerateReport runs WriteSections and then
 * WriteTableOfContents only once, guarded by reportGenerated, and Save writes the context's
 * workbook to a stream. WriteSection relies on WriteTable having just appended a worksheet, so it
 * edits workbook.Worksheets.Last() to add a bold header row and the section notes beneath it.
 * Sheet names and contents entries are both trimmed of trailing dots and spaces, so they match
 * when link targets exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Tabular;

using ClosedXML.Excel;

using Reports.TableWriting;

using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;

namespace Deformatting
{
    internal abstract class ExcelReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// The context's Deformatter writes the rich-text notes, and its Workbook is the one this
        /// generator fills and saves.
        /// </summary>
        private readonly WorkbookContext context;
        private readonly bool useSimpleSheetName;

        /// <summary>
        /// Shared by every WriteTable call; its PixelWidths is reset before each table writes into
        /// it.
        /// </summary>
        private readonly SheetFactory definition;

        /// <summary>
        /// Taken from the context, so the context and this generator edit the same workbook object.
        /// </summary>
        private readonly XLWorkbook workbook;
        /// <summary>
        /// Set after the first full generation; later GenerateReport calls skip writing, so
        /// sections and the contents sheet are not added twice.
        /// </summary>
        private bool reportGenerated;
        private string tocBookmarkName;
        private bool useHyperlinks;
        /// <summary>
        /// Used only for simple sheet names: the first table gets "Sheet1", the next "Sheet2", and
        /// so on.
        /// </summary>
        private int notesCount = 1;

        protected ExcelReportGenerator(WorkbookContext context, bool useSimpleSheetName)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            this.context = context;
            this.useSimpleSheetName = useSimpleSheetName;

            definition = new SheetFactory(context);
            workbook = context.Workbook;

            // Links on the contents sheet are on by default; a subclass can turn them off.
            UseHyperlinks = true;
        }

        protected string TableOfContentsBookmarkName
        {
            get => tocBookmarkName;
            set => tocBookmarkName = value;
        }

        protected bool UseHyperlinks
        {
            get => useHyperlinks;
            set => useHyperlinks = value;
        }

        /// <summary>
        /// Generates at most once and then saves, so a second call only saves the same workbook
        /// again.
        /// </summary>
        public void GenerateReport(Stream sink)
        {
            if (sink == null)
            {
                throw new ArgumentNullException(nameof(sink));
            }

            GenerateReport();
            Save(sink);
        }

        /// <summary>
        /// The factory is invoked only after generation finishes, and Save disposes the stream it
        /// returns.
        /// </summary>
        public void GenerateReport(Func<Stream> sink)
        {
            if (sink == null)
            {
                throw new ArgumentNullException(nameof(sink));
            }

            GenerateReport();
            Save(sink);
        }

        public void GenerateReport()
        {
            if (!reportGenerated)
            {
                WriteSections();
                WriteTableOfContents();
                reportGenerated = true;
            }
        }

        public void Save(Func<Stream> sink)
        {
            if (sink == null)
            {
                throw new ArgumentNullException(nameof(sink));
            }

            // The stream that the factory returns is disposed once the workbook has been written
            // to it.
            using (Stream stream = sink.Invoke())
            {
                Save(stream);
            }
        }

        public void Save(Stream sink)
        {
            if (sink == null)
            {
                throw new ArgumentNullException(nameof(sink));
            }

            workbook.SaveAs(sink);
        }

        /// <summary>
        /// Note-only sections get no sheet here; WriteSectionNotes shows their notes on the
        /// contents sheet instead.
        /// </summary>
        protected override void WriteSection(ReportSection section)
        {
            if (section.IsNoteOnly)
            {
                return;
            }

            WriteTable(section.Header.Number, section.Table);

            // WriteTable has just appended a sheet, so the last sheet belongs to this section.
            IXLWorksheet worksheet = workbook.Worksheets.Last();

            // Inserting a row pushes the table down one row and frees A1 for the bold header path.
            worksheet.Cell(1, 1)
                     .WorksheetRow()
                     .InsertRowsAbove(1);

            worksheet.Cell(1, 1)
                     .GetRichText()
                     .AddText(section.Header.HeaderPath)
                     .Bold = true;

            worksheet.ActiveCell = null;
            // Notes go into rows 2 and onward, between the header and the table.
            WriteNotes(section.Notes);
        }

        protected override void WriteTable(string sheetName, ReportElement writable)
        {
            if (useSimpleSheetName)
            {
                workbook.AddWorksheet($"Sheet{notesCount++}");
            }
            else
            {
                // "3.2. " becomes "3.2"; the contents sheet trims header numbers the same way to
                // find link targets.
                workbook.AddWorksheet(sheetName.TrimEnd('.', ' '));
            }

            // Widths are set per table on the shared SheetFactory before the table writes into it.
            definition.PixelWidths = GetBreakRows(writable);
            writable.Write(definition);
        }

        protected override void WriteTableOfContents()
        {
            // Inserting at position 1 puts the contents sheet first, and it becomes the active tab
            // when the file opens.
            IXLWorksheet worksheet = workbook.Worksheets.Add(Localization.StringContents, 1);
            worksheet.SetTabActive();

            Definition.DocumentMap.Add(
                TableOfContentsBookmarkName,
                Localization.StringContents,
                Aspose.Words.StyleIdentifier.Heading1,
                null);

            IXLCell cell = worksheet.Cell(1, 1);
            cell.GetRichText().AddText(Localization.StringContents)
                         .SetBold()
                         .SetFontSize(16);

            // Row 1 holds the title, so entries start at row 2.
            int currentIndex = 2;
            foreach (TextUtilities.TocEntry header in Definition.CollectedHeaders)
            {
                // Level picks the column, so a level 1 number goes in column A and a level 2
                // number in column B; the header text goes one cell to the right.
                cell = worksheet.Cell(currentIndex, header.Level);

                string sheetName = header.Number.TrimEnd('.', ' ');
                cell.SetValue(sheetName);

                // A link is added only when a sheet has exactly the trimmed number as its name,
                // which is how WriteTable names sheets when simple names are off.
                if (UseHyperlinks && workbook.TryGetWorksheet(sheetName, out IXLWorksheet _))
                {
                    cell.SetHyperlink(
                        new XLHyperlink($"'{sheetName}'!A1"));
                }

                cell.CellRight()
                    .SetValue(header.Header);

                // Notes of a matching note-only section fill the rows below. For example, an entry
                // on row 4 with two notes fills rows 5 and 6 and returns 6, and the next entry
                // lands on row 7.
                currentIndex = WriteSectionNotes(header, cell.CellRight(), currentIndex);
                currentIndex++;
            }

            worksheet.Column("A").Width = 7;
            worksheet.Column("B").Width = 7;
            worksheet.Column("C").Width = 7;
        }

        private int WriteSectionNotes(TextUtilities.TocEntry header, IXLCell cell, int currentIndex)
        {
            // Matching is by reference to the same header object, not by equal text, and only
            // among note-only sections that have notes.
            ReportSection section = Definition.Sections.FirstOrDefault(s => ReferenceEquals(s.Header, header) && s.IsNoteOnly && s.Notes != null);

            if (section == null)
            {
                return currentIndex;
            }

            List<string> notes = section.Notes.ToList();

            if (notes.Any())
            {
                // The loop runs backward so that RemoveAt does not skip the element after each
                // removed blank note.
                for (int i = notes.Count - 1; i >= 0; i--)
                {
                    if (string.IsNullOrWhiteSpace(notes[i]))
                    {
                        notes.RemoveAt(i);
                    }
                }

                foreach (string note in notes)
                {
                    // Each note goes one row lower in the header text column, and currentIndex
                    // follows it so the caller's next entry lands below.
                    cell = cell.CellBelow();
                    cell.SetValue(note);
                    currentIndex++;
                }
            }

            return currentIndex;
        }

        private void WriteNotes(IEnumerable<string> notes)
        {
            var list = notes != null ? notes.ToList() : new List<string>();

            if (!list.Any())
            {
                return;
            }

            IXLWorksheet worksheet = workbook.Worksheets.Last();
            for (int i = 0; i < list.Count; i++)
            {
                // For note i, a blank row is inserted under row i+1 and the note is written into
                // it, so notes stack in order in rows 2, 3 and so on; a blank note still takes an
                // empty row.
                IXLCell cell = worksheet.Cell(i + 1, 1);
                cell.WorksheetRow().InsertRowsBelow(1);

                cell = worksheet.Cell(i + 2, 1);

                string note = list[i];
                if (!string.IsNullOrWhiteSpace(note))
                {
                    context.Deformatter.WriteRichText(cell.GetRichText(), note);
                }
            }
        }
    }
}
