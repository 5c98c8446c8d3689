/*
 * Gives each table a new CsvTableWriter bound to the same context, so all tables of one report
 * write into one sink with the same separator and padding settings.
 */
using Reports.TableWriting;

namespace Reports.Csv
{
    internal sealed class CsvTableWriterFactory : ITableWriterFactory
    {
        private readonly CsvWriterContext context;

        public CsvTableWriterFactory(CsvWriterContext context)
        {
            this.context = context;
        }

        public ITableWriter Create(int headerRowsCount, params double[] columnWidths)
        {
            return new CsvTableWriter(context, headerRowsCount, columnWidths);
        }
    }
}
