/*
 * Lists nodes that carry a column in a five-column table: id, label, column type, and X and Y
 * location in the geometry unit. WriteData takes nodes in model order whose ColumnLabel is
 * non-empty. It then looks up the ColumnDefinition with the same label to get the type, and
 * formats the id as C followed by ColumnId.
 */
using System.Linq;
using Reports.TableWriting;
using Aspose.Words;
using ReportFormatting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Assignments
{
    internal sealed class AssignedColumnsTable : MatsTableBase
    {
        public AssignedColumnsTable(MatsReportingModel model) : base(model)
        {
        }

        public override void Write(ITableWriterFactory writer)
        {
            // All five columns get equal shares of the width.
            var columnSpans = new ColumnWidths(new double[] { 1, 1, 1, 1, 1 });
            using (var tableBuilder = writer.Create(2, columnSpans.Normalize()))
            {
                WriteHeader(tableBuilder);
                WriteData(tableBuilder);
            }
        }

        private void WriteHeader(ITableWriter table)
        {
            var unit = GetUnitSymbol(Units.GeometryDimension);

            table.AlignColumns(ParagraphAlignment.Right);
            table.WriteCells(Strings.StringId, Strings.StringLabel, Strings.StringType, Strings.StringXCoord, Strings.StringYCoord);
            // Only the two coordinate columns show the geometry unit symbol.
            table.WriteCells(string.Empty, string.Empty, string.Empty, unit, unit);
        }

        private void WriteData(ITableWriter table)
        {
            var formatter = Model.Units.GeometryDimension.DefaultUnit.UnitValueFormatter;

            // Null and empty labels are excluded; labels made only of whitespace pass this filter.
            var nodes = from _ in Model.Input.Nodes
                        where !string.IsNullOrEmpty(_.ColumnLabel)
                        select _;

            var columnDefinitions = Model.Input.ColumnDefinitions;

            foreach (var node in nodes)
            {
                // string.Equals compares ordinally and case-sensitively; Find returns the first
                // definition with that label.
                var columnDefinition = columnDefinitions.Find(_ => string.Equals(_.Label, node.ColumnLabel));

                // A ColumnId of 12 gives "C12".
                var id = FormatColumnId(node.ColumnId);
                var x = formatter.CreateDisplayValue(node.Location.X);
                var y = formatter.CreateDisplayValue(node.Location.Y);
                var type = GetColumnTypeLabel(columnDefinition.Type);

                table.WriteCells(new string[] { id, node.ColumnLabel, type, x, y });
            }
        }

        private string FormatColumnId(int columnId)
        {
            return string.Format("C{0}", columnId);
        }

        private string GetColumnTypeLabel(ColumnType columnType)
        {
            // EnumLabels supplies the display text for the enum value.
            return EnumLabels.ColumnTypeLabel(columnType);
        }
    }
}
