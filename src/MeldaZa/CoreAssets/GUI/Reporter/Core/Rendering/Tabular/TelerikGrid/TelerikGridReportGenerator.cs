using System;
using System.Collections.Generic;
using Aspose.Words;
using App.Grid;
using Reports.TableWriting;
using TextUtilities;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Tabular.TelerikGrid
{
    /// <summary>One section of the tabular (grid) report: its heading and table.</summary>
    public sealed class Page
    {
        public Page(TocEntry header, ReportElement table)
        {
            Header = header;
            Table = table;
        }

        public TocEntry Header { get; }

        public ReportElement Table { get; }
    }

    /// <summary>A table of the grid report: header texts and the rows for the results grid.</summary>
    public sealed class GridTable
    {
        public GridTable(string title, int columnCount, int headerRowsCount)
        {
            Title = title;
            ColumnCount = columnCount;
            HeaderRowsCount = headerRowsCount;
        }

        public string Title { get; }

        public int ColumnCount { get; }

        public int HeaderRowsCount { get; }

        /// <summary>All rows, header rows first.</summary>
        public List<GridRowBase> Rows { get; } = new List<GridRowBase>();
    }

    /// <summary>Writes report tables into rows of the results grid (up to a hundred columns a row).</summary>
    public class TelerikGridRenderer : ITableWriterFactory
    {
        public List<GridTable> Tables { get; } = new List<GridTable>();

        internal string CurrentTitle { get; set; }

        /// <summary>Whether the user may sort the grid's columns.</summary>
        public bool IsGridSortable { get; set; } = true;

        public Utils.RenderMode RenderMode { get; set; } = Utils.RenderMode.Final;

        /// <summary>Width of each grid column, 0 for automatic.</summary>
        public double ColumnWidth { get; set; }

        /// <summary>Forgets the column widths the user set.</summary>
        public void ResetColumnsLayout() => ColumnWidth = 0;

        public ITableWriter Create(int headerRowsCount, params double[] columnWidths)
        {
            var table = new GridTable(CurrentTitle, columnWidths.Length, headerRowsCount);
            Tables.Add(table);
            return new GridTableWriter(table, headerRowsCount, columnWidths);
        }

        public void Clear() => Tables.Clear();

        private sealed class GridTableWriter : TableWriterBase, IGridLayout
        {
            private readonly GridTable table;

            public GridTableWriter(GridTable table, int headerRowsCount, double[] columnWidths)
                : base(headerRowsCount, columnWidths)
            {
                this.table = table;
            }

            protected override void StartNewRow() => table.Rows.Add(new App.Grid.GridRow());

            public override void WriteCell(int mergePreviousCount, ParagraphAlignment alignment, params string[] values)
            {
                table.Rows[table.Rows.Count - 1].SetCellText(CurrentCellIndex, new PlainTextConverter().Convert(string.Join(string.Empty, values)));
                AdvanceCell(mergePreviousCount);
            }

            protected override void WriteValues(CellKind style, params string[] values) => WriteCell(1, CellAlignment(), values);
        }
    }

    /// <summary>Builds the grid report: one page per section of the content definition.</summary>
    public abstract class TelerikGridReportGenerator : ReportGeneratorBase
    {
        protected TelerikGridReportGenerator(TelerikGridRenderer gridRenderer)
        {
            Renderer = gridRenderer ?? throw new ArgumentNullException(nameof(gridRenderer));
        }

        public TelerikGridRenderer Renderer { get; }

        public List<Page> Pages { get; } = new List<Page>();

        public Utils.CriticalItemsHighlightOptions CriticalItemsOptions { get; set; } = new Utils.CriticalItemsHighlightOptions();

        /// <summary>Builds the outline of the sections without writing any table.</summary>
        public void GenerateReportModel() => Definition.EnsureGlobalHeadersGenerated();

        public void Generate()
        {
            Reset();
            WriteSections();
        }

        protected virtual void Reset()
        {
            Pages.Clear();
            Renderer.Clear();
        }

        protected virtual int[] GetRowIndices(ReportElement element) => null;

        protected override int[] GetBreakRows(ReportElement dataSheet) => GetRowIndices(dataSheet);

        protected override void WriteSection(ReportSection section)
        {
            if (!section.IsNoteOnly)
            {
                var page = new Page(section.Header, section.Table);
                Pages.Add(page);
                RenderPage(page);
            }
        }

        protected virtual void RenderPage(Page page) => WriteTable(page.Header.HeaderPath, page.Table);

        protected override void WriteTable(string sheetName, ReportElement writable)
        {
            Renderer.CurrentTitle = sheetName;
            writable.Write(Renderer);
        }
    }
}
