/*
 * Writes one CSV table into the context's sink, cell by cell, as TableWriterBase drives it. The
 * values of a cell are joined, run through the deformatter when the cell is in a header row or an
 * HTML column, and quoted if they contain a comma. Each cell is followed by the separator unless
 * it is in the last column. Merged cells either become extra empty fields or are skipped,
 * depending on PadMergedColumns.
 */
using System.Linq;
using System.Text;

using Reports.TableWriting;
using TextUtilities;

using Space = MeldaZa.CoreAssets.Infrastructure.Extensions.StringExtensions;

namespace Reports.Csv
{
    internal sealed class CsvTableWriter : TableWriterBase
    {
        private CsvWriterContext context;

        public CsvTableWriter(CsvWriterContext context, int headerRowsCount, params double[] columnWidths)
            : base(headerRowsCount, columnWidths)
        {
            Context = context;
        }

        public CsvWriterContext Context
        {
            get => context;
            private set => context = value;
        }

        private bool RequiresDeformat
        {
            get
            {
                // Rows before HeaderRowsCount, the first cell when HeaderRowsCount is 0, and columns flagged in
                // HtmlColumns are run through the deformatter.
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
                // HtmlColumns is indexed by the current cell, so it needs an entry for every
                // column position that gets written.
                return HtmlColumns[CurrentCellIndex];
            }
        }

        public override void WriteCell(int mergePreviousCount, params string[] values)
        {
            string outputValue = PrepareValues(values);

            Context.Sink.Write(outputValue);
            // With padding, a cell merged over 3 columns writes its value and then 2 empty fields,
            // each with its own separator, so every row keeps the full column count.
            if (context.PadMergedColumns)
            {
                AdvanceCell(1);
                for (int i = 1; i < mergePreviousCount; i++)
                {
                    WriteValues(CellKind.Standard, string.Empty);
                }
            }
            else
            {
                // Without padding the merged columns are skipped, and the row has fewer fields.
                AdvanceCell(mergePreviousCount);
            }
        }

        protected override void WriteValues(CellKind style, params string[] values)
        {
            WriteCell(1, values);
        }

        protected override void StartNewRow()
        {
            // The sink call is skipped while WrittenCellsCount is 0 or when not at the first cell.
            if (WrittenCellsCount > 0 && CurrentCellIndex == 0)
            {
                // Line breaks go between rows, never before the first row.
                Context.Sink.WriteLine();
            }
        }

        private string PrepareValues(params string[] values)
        {
            // This depends on column position, so the last column gets no trailing separator.
            bool isLastCell = CurrentCellIndex == ColumnWidths.Length - 1;
            StringBuilder builder = new StringBuilder();

            string unitedValues = string.Join(string.Empty, values);
            // "-x" gets the prefix, while a number such as "-5" has no letter and stays unchanged.
            if (unitedValues.StartsWith("-") && unitedValues.Any(char.IsLetter))
            {
                unitedValues = Space.Space(string.Empty) + unitedValues;
            }

            if (RequiresDeformat)
            {
                unitedValues = context.Deformatter.Transform(unitedValues);
            }

            builder.Append(unitedValues);

            // Quoting happens after deformatting and before the separator is appended, so the
            // separator itself never ends up inside the quotes.
            context.QuoteIfNeeded(builder);

            if (!isLastCell)
            {
                builder.Append(context.ValueSeparator);
            }

            return builder.ToString();
        }
    }
}
