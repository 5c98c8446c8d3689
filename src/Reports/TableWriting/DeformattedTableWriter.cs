/*
 * Collects a table in memory as plain-text rows instead of writing it out, for callers that read
 * Rows afterwards. Cell text is joined and passed through TextDeformatter.ToPlainText under the
 * same header and HTML-column rule as the CSV writer. Each cell records its column index, merge
 * count and alignment, and merged columns are kept as a merge count rather than padded with empty
 * cells.
 */
using Aspose.Words;

using Deformatting;
using TextUtilities;

using System.Collections.Generic;
using System.Linq;

namespace Reports.TableWriting
{
    internal sealed class DeformattedTableWriter : TableWriterBase
    {
        private readonly TextDeformatter textDeformatter;
        private readonly List<TableRow> rows = new List<TableRow>();

        public DeformattedTableWriter(TextDeformatter textDeformatter, int headerRowsCount, params double[] columnWidths)
            : base(headerRowsCount, columnWidths)
        {
            this.textDeformatter = textDeformatter;
            // The first row is added here so the first cell has a row to go into; StartNewRow adds
            // further rows only after cells have been written.
            rows.Add(new TableRow());
        }

        public IReadOnlyList<TableRow> Rows
        {
            // A read-only view of the live list, so it also shows rows added after it was
            // obtained.
            get => rows;
        }

        private bool RequiresDeformat
        {
            get
            {
                // Same rule as the CSV writer: early rows, the first cell when HeaderRowsCount is 0, and
                // flagged HTML columns are deformatted.
                if (CurrentRowIndex < HeaderRowsCount || (HeaderRowsCount == 0 && CurrentCellIndex == 0) || IsHtmlColumn)
                {
                    return true;
                }
                return false;
            }
        }

        private bool IsHtmlColumn
        {
            get
            {
                // Needs an HtmlColumns entry for each column position that gets written.
                return HtmlColumns[CurrentCellIndex];
            }
        }

        public override void WriteCell(int mergePreviousCount, ParagraphAlignment alignment, params string[] values)
        {
            TableRow row = rows.Last();
            string unitedValue = string.Join(string.Empty, values);
            if (RequiresDeformat)
            {
                unitedValue = textDeformatter.ToPlainText(unitedValue);
            }

            // CellIndex is taken before AdvanceCell is called with the merge
            // count.
            row.Cells.Add(new TableCell
            {
                Alignment = alignment,
                CellIndex = CurrentCellIndex,
                Merge = mergePreviousCount,
                Value = unitedValue
            });
            AdvanceCell(mergePreviousCount);
        }

        protected override void WriteValues(CellKind style, params string[] values)
        {
            // Plain value writes take the current style's alignment and no merge.
            WriteCell(1, CurrentStyle.HorizontalAlignment, values);
        }

        protected override void StartNewRow()
        {
            if (WrittenCellsCount > 0 && CurrentCellIndex == 0)
            {
                // A new row opens only at the first cell and when WrittenCellsCount is above 0.
                rows.Add(new TableRow());
            }
        }
    }
}
