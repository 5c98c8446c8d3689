/*
 * Tracks a row and cell cursor for one table and funnels every public write call into single
 * cells. A plain value goes through One. One runs Begin, which starts a row at cell 0 and chooses
 * the cell's border, and then calls the abstract WriteValues, with the header kind while the row
 * is below HeaderRowsCount. Merged and aligned writes go through Merged into the virtual WriteCell
 * overloads instead. The cursor moves only in AdvanceCell, which wraps to the next row after the
 * last column and calls EndRow, so the row-filling loops in EndSpannedRow and WriteEmptyRow end
 * only once the format's writer advances it. Column alignments and bordered columns last for the
 * whole table, while a border from SetCellFormat lasts for one cell.
 */
using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Tables;

namespace Reports.TableWriting
{
    /// <summary>
    /// Keeps the position (row, cell) of a table being written and maps every write call onto
    /// WriteValues/WriteCell of the format's writer. A row starts (StartNewRow) at its first cell.
    /// </summary>
    internal abstract class TableWriterBase : ITableWriter
    {
        /// <summary>
        /// Alignment per column index, set by AlignColumns; CellAlignment falls back to
        /// CurrentStyle.HorizontalAlignment for a column that is not in it.
        /// </summary>
        private readonly Dictionary<int, ParagraphAlignment> columnAlignments = new Dictionary<int, ParagraphAlignment>();
        /// <summary>
        /// Columns whose cells get border kind 1 whenever no one-off border is pending.
        /// </summary>
        private readonly HashSet<int> borderColumns = new HashSet<int>();
        /// <summary>
        /// One-off border kind from SetCellFormat; Begin uses it for the next cell only and then
        /// resets it to 0.
        /// </summary>
        private int pendingBorder;

        protected TableWriterBase(int headerRowsCount, params double[] columnWidths)
        {
            HeaderRowsCount = headerRowsCount;
            ColumnWidths = columnWidths ?? throw new ArgumentNullException(nameof(columnWidths));
            // One flag per column plus one more, all false at the start.
            HtmlColumns = new bool[columnWidths.Length + 1];
            AutoSizeMode = AutoSizeMode.Window;
        }

        /// <summary>Number of header rows.</summary>
        protected int HeaderRowsCount { get; }

        /// <summary>Number of cells written so far.</summary>
        protected int WrittenCellsCount { get; private set; }

        public double[] ColumnWidths { get; }

        /// <summary>Columns whose text holds markup to be deformatted.</summary>
        public bool[] HtmlColumns { get; }

        public int CurrentRowIndex { get; private set; }

        public int CurrentCellIndex { get; private set; }

        /// <summary>
        /// With HeaderRowsCount 2, rows 0 and 1 are header rows and row 2 is the first standard
        /// row.
        /// </summary>
        public bool IsHeaderRow => CurrentRowIndex < HeaderRowsCount;

        public bool EnforceTableAlignment { get; set; }

        public TableAlignment TableAlignment { get; set; }

        public float PreferredWidth { get; set; }

        public AutoSizeMode AutoSizeMode { get; set; }

        public CellStyle CurrentStyle { get; } = new CellStyle();

        public TableBorders Borders { get; } = new TableBorders();

        protected IReadOnlyCollection<int> BorderColumns => borderColumns;

        /// <summary>The border kind asked for the cell being written (0 for none).</summary>
        protected int CellBorder { get; private set; }

        public virtual void WriteCell(int mergePreviousCount, params string[] values)
        {
            // Without an explicit alignment, the cell takes the alignment of the column at the
            // cursor.
            WriteCell(mergePreviousCount, CellAlignment(), values);
        }

        public virtual void WriteCell(int mergePreviousCount, ParagraphAlignment alignment, params string[] values)
        {
            // The two virtual overloads call each other, so a format's writer must override at
            // least one of them.
            WriteCell(mergePreviousCount, values);
        }

        protected abstract void WriteValues(CellKind style, params string[] values);

        protected abstract void StartNewRow();

        /// <summary>Called when the last cell of a row was written.</summary>
        protected virtual void EndRow()
        {
        }

        /// <summary>Moves past <paramref name="mergeCount"/> cells, wrapping to the next row after the last column.</summary>
        protected void AdvanceCell(int mergeCount)
        {
            WrittenCellsCount++;
            // A merge count of 0 or less still moves one column, and WrittenCellsCount grows by
            // one per call whatever the span.
            CurrentCellIndex += Math.Max(1, mergeCount);
            // With 4 columns, cursor at 2 and mergeCount 3, the index reaches 5, which is at least
            // 4, so the cursor wraps to cell 0 of the next row and EndRow runs.
            if (CurrentCellIndex >= ColumnWidths.Length)
            {
                CurrentCellIndex = 0;
                CurrentRowIndex++;
                EndRow();
            }
        }

        /// <summary>Alignment of the cell at the current position.</summary>
        protected ParagraphAlignment CellAlignment()
        {
            return columnAlignments.TryGetValue(CurrentCellIndex, out var a) ? a : CurrentStyle.HorizontalAlignment;
        }

        private void Begin()
        {
            // Because rows start only at cell 0, StartNewRow runs once per row, before its first
            // cell.
            if (CurrentCellIndex == 0)
            {
                StartNewRow();
            }

            // A pending one-off border wins; otherwise a column listed by SetColumnBorders gets 1,
            // and any other column gets 0.
            CellBorder = pendingBorder != 0 ? pendingBorder : borderColumns.Contains(CurrentCellIndex) ? 1 : 0;
            pendingBorder = 0;
        }

        private void One(string value)
        {
            Begin();
            // A null value is written as an empty cell.
            WriteValues(IsHeaderRow ? CellKind.Header : CellKind.Standard, value ?? string.Empty);
        }

        public void AddCell(object value) => One(value?.ToString());

        /// <summary>
        /// The invariant culture keeps the digits independent of the thread's culture.
        /// </summary>
        public void WriteCell(int value) => One(value.ToString(System.Globalization.CultureInfo.InvariantCulture));

        /// <summary>
        /// All values are joined into one cell, and a null array gives an empty cell.
        /// </summary>
        public void WriteCell(params string[] values) => One(string.Join(string.Empty, values ?? new string[0]));

        public void AddAlignedCell(ParagraphAlignment alignment, string value) => Merged(1, alignment, value);

        public void WriteCells(params string[] values)
        {
            foreach (var v in values ?? new string[0])
            {
                One(v);
            }
        }

        public void WriteCells(int value) => WriteCell(value);

        public void AppendCells(params string[] values) => WriteCells(values);

        public void AppendHeaderCells(params string[] values) => WriteCells(values);

        public void AddRowCells(params string[] values) => WriteCells(values);

        public void WriteRow(params string[] values) => WriteCells(values);

        private void Merged(int count, ParagraphAlignment alignment, params string[] values)
        {
            Begin();
            // The span is kept to the columns left in the row: with 5 columns, cursor at 3 and
            // count 4, it is min(4, 5 − 3) = 2, and a count of 0 becomes 1.
            WriteCell(Math.Min(Math.Max(1, count), ColumnWidths.Length - CurrentCellIndex), alignment, values ?? new string[0]);
        }

        public void WriteMergedCells(int count, ParagraphAlignment alignment, params string[] values) => Merged(count, alignment, values);

        public void AddMergedCell(int count, ParagraphAlignment alignment, params string[] values) => Merged(count, alignment, values);

        public void AlignColumns(ParagraphAlignment alignment, params int[] columns)
        {
            // With no columns given, the alignment becomes the default for every column that has
            // no alignment of its own.
            if (columns == null || columns.Length == 0)
            {
                CurrentStyle.HorizontalAlignment = alignment;
                return;
            }

            foreach (var c in columns)
            {
                // A later call for the same column replaces its earlier alignment.
                columnAlignments[c] = alignment;
            }
        }

        public void AppendHeaderRow(ParagraphAlignment alignment, params int[] columns) => AlignColumns(alignment, columns);

        public void SetAlignment(ParagraphAlignment alignment) => AlignColumns(alignment);

        public void SetColumnBorders(int borderKind, params int[] columns)
        {
            foreach (var c in columns ?? new int[0])
            {
                // A column listed twice is stored once, and it stays bordered for the rest of the
                // table.
                borderColumns.Add(c);
            }
        }

        public void SetColumnsBorder(int borderKind, params int[] columns) => SetColumnBorders(borderKind, columns);

        public void SetColumnsWidth(int borderKind, params int[] columns) => SetColumnBorders(borderKind, columns);

        /// <summary>
        /// The border kind applies to the next cell written only.
        /// </summary>
        public void SetCellFormat(RowKind rowFormat, int borderKind) => pendingBorder = borderKind;

        public void EndSpannedRow()
        {
            // Fills the rest of the row with empty cells, and does nothing when the cursor is
            // already at cell 0.
            while (CurrentCellIndex != 0)
            {
                One(string.Empty);
            }
        }

        public void EndHeaderRow() => EndSpannedRow();

        public void WriteEmptyRow()
        {
            EndSpannedRow();
            // The do-while writes at least one cell, so a whole empty row is written even when the
            // cursor starts at cell 0: with 3 columns that is three empty cells.
            do
            {
                One(string.Empty);
            }
            while (CurrentCellIndex != 0);
        }

        public virtual void Dispose()
        {
        }
    }
}
