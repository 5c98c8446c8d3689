using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Tables;

namespace Reports.TableWriting
{
    /// <summary>
    /// A report table: a writer that each report format (Word/PDF, text, CSV, Excel) creates for a
    /// section. Cells are written left to right and wrap to the next row after the last column.
    /// Several members are the same operation under the names different tables call it by.
    /// </summary>
    public interface ITableWriter : IDisposable
    {
        bool EnforceTableAlignment { get; set; }

        TableAlignment TableAlignment { get; set; }

        /// <summary>Preferred table width in percent of the page width.</summary>
        float PreferredWidth { get; set; }

        AutoSizeMode AutoSizeMode { get; set; }

        CellStyle CurrentStyle { get; }

        TableBorders Borders { get; }

        void AddCell(object value);

        void WriteCell(int value);

        /// <summary>Writes one cell holding the values joined.</summary>
        void WriteCell(params string[] values);

        void WriteCell(int mergePreviousCount, ParagraphAlignment alignment, params string[] values);

        void AddAlignedCell(ParagraphAlignment alignment, string value);

        /// <summary>Writes each value into its own cell.</summary>
        void WriteCells(params string[] values);

        void WriteCells(int value);

        void AppendCells(params string[] values);

        void AppendHeaderCells(params string[] values);

        void AddRowCells(params string[] values);

        void WriteRow(params string[] values);

        /// <summary>Writes one cell spanning <paramref name="count"/> columns.</summary>
        void WriteMergedCells(int count, ParagraphAlignment alignment, params string[] values);

        void AddMergedCell(int count, ParagraphAlignment alignment, params string[] values);

        /// <summary>
        /// With no columns: the alignment of the cells written next. With columns: the alignment of
        /// those columns, whatever the current alignment.
        /// </summary>
        void AlignColumns(ParagraphAlignment alignment, params int[] columns);

        void AppendHeaderRow(ParagraphAlignment alignment, params int[] columns);

        void SetAlignment(ParagraphAlignment alignment);

        /// <summary>Draws the given border kind after each listed column.</summary>
        void SetColumnBorders(int borderKind, params int[] columns);

        void SetColumnsBorder(int borderKind, params int[] columns);

        void SetColumnsWidth(int borderKind, params int[] columns);

        /// <summary>Gives the next cell the border kind.</summary>
        void SetCellFormat(RowKind rowFormat, int borderKind);

        /// <summary>Ends the current row (filling it with empty cells) and writes an empty row.</summary>
        void WriteEmptyRow();

        /// <summary>Ends the current row, filling it with empty cells.</summary>
        void EndSpannedRow();

        void EndHeaderRow();
    }

    /// <summary>Creates the table writers of one report format.</summary>
    public interface ITableWriterFactory
    {
        ITableWriter Create(int headerRowsCount, params double[] columnWidths);
    }

    /// <summary>A report section that writes itself as tables.</summary>
    public interface ReportElement
    {
        void Write(ITableWriterFactory builder);
    }

    /// <summary>A writer whose table width can be forced and measured against a reference width.</summary>
    public interface IWidthForceable
    {
        bool ForcePreferredWidth { get; set; }

        IReferenceWidth Renderer { get; }
    }

    public interface IReferenceWidth
    {
        double ReferenceTableWidth { get; set; }
    }

    public enum CellKind
    {
        Standard,
        Header
    }

    public enum RowKind
    {
        Standard,
        Header
    }

    /// <summary>The style the next cells are written with.</summary>
    public sealed class CellStyle
    {
        public ParagraphAlignment HorizontalAlignment { get; set; }

        public bool Bold { get; set; }
    }

    /// <summary>Extra borders of a table: a bottom line after each listed row index.</summary>
    public sealed class TableBorders
    {
        public List<int> BottomCellBorders { get; } = new List<int>();
    }
}
