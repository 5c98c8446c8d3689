/*
 * Writes report table cells into a ClosedXML worksheet. The base class tracks the current row and
 * cell index. WriteCell stores each value as rich text, a number or plain text, sets alignment and
 * bold, merges spans and then advances. Dispose applies the column widths, so it must come after
 * the last cell is written.
 */
using System.Linq;
using Aspose.Words;
using ClosedXML.Excel;
using Reports.TableWriting;

namespace Deformatting
{
    /// <summary>
    /// Writes a report table into the last worksheet of the workbook, below what is already there;
    /// header rows are bold, and markup becomes rich text.
    /// </summary>
    internal sealed class WorksheetTableWriter : TableWriterBase
    {
        private readonly WorkbookContext context;
        private readonly IXLWorksheet sheet;
        private readonly int firstRow;

        public WorksheetTableWriter(WorkbookContext context, int headerRowsCount, params double[] columnWidths)
            : base(headerRowsCount, columnWidths)
        {
            this.context = context;
            sheet = context.Workbook.Worksheets.Last();
            // On an empty sheet LastRowUsed is null and writing starts at row 1. If data reaches
            // row 10, writing starts at row 11.
            firstRow = (sheet.LastRowUsed()?.RowNumber() ?? 0) + 1;
        }

        /// <summary>Column widths in pixels; null leaves the sheet's widths.</summary>
        public int[] PixelWidths { get; set; }

        public bool ForcePreferredWidth { get; set; }

        public override void WriteCell(int mergePreviousCount, ParagraphAlignment alignment, params string[] values)
        {
            var cell = sheet.Cell(firstRow + CurrentRowIndex, CurrentCellIndex + 1);
            var text = string.Join(string.Empty, values);
            // Any '<' or '&' sends the text through the deformatter as markup.
            if (text.IndexOf('<') >= 0 || text.IndexOf('&') >= 0)
            {
                context.Deformatter.WriteRichText(cell.GetRichText(), text);
            }
            else if (double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var number) && text.Trim() == text)
            {
                cell.SetValue(number);
            }
            else
            {
                cell.SetValue(text);
            }

            cell.Style.Alignment.Horizontal = alignment == ParagraphAlignment.Right ? XLAlignmentHorizontalValues.Right : alignment == ParagraphAlignment.Center ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.Left;
            cell.Style.Font.Bold = IsHeaderRow || CurrentStyle.Bold;
            // A count of 3 merges this cell with the two cells to its right; a count of 0 or 1
            // merges nothing.
            if (mergePreviousCount > 1)
            {
                sheet.Range(cell, cell.CellRight(mergePreviousCount - 1)).Merge();
            }

            AdvanceCell(mergePreviousCount);
        }

        protected override void WriteValues(CellKind style, params string[] values) => WriteCell(1, CellAlignment(), values);

        protected override void StartNewRow()
        {
        }

        public override void Dispose()
        {
            if (PixelWidths != null)
            {
                for (int i = 0; i < PixelWidths.Length; i++)
                {
                    // Divides pixels by 7 to get ClosedXML column width units, so 70 pixels gives
                    // a width of 10.
                    sheet.Column(i + 1).Width = PixelWidths[i] / 7.0;
                }
            }
            else
            {
                // Without pixel widths, only the first ColumnWidths.Length columns are fitted to
                // their content.
                sheet.Columns(1, ColumnWidths.Length).AdjustToContents();
            }
        }
    }
}
