/*
 * Lists nodes that carry a pile in a five-column table: id, label, pile type, and X and Y location
 * in the geometry unit. WriteData takes nodes in model order whose PileLabel is non-empty, then
 * looks up the PileDefinition with the same label to get the type.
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
    internal sealed class AssignedPilesTable : MatsTableBase
    {
        public AssignedPilesTable(MatsReportingModel model) : base(model)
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

            // Null and empty labels are excluded; labels made only of whitespace still produce a
            // row.
            var nodes = from _ in Model.Input.Nodes
                        where !string.IsNullOrEmpty(_.PileLabel)
                        select _;

            var pileDefinitions = Model.Input.PileDefinitions;

            foreach (var node in nodes)
            {
                // The label match is ordinal and case-sensitive; a node whose label has no
                // definition makes pileDefinition null and is listed with an empty type.
                var pileDefinition = pileDefinitions.Find(_ => string.Equals(_.Label, node.PileLabel));

                // A PileId of 7 gives "P7".
                var id = FormatPileId(node.PileId);
                var x = formatter.CreateDisplayValue(node.Location.X);
                var y = formatter.CreateDisplayValue(node.Location.Y);
                // GetPileTypeLabel is called only when a definition was found.
                var type = pileDefinition != null ? GetPileTypeLabel(pileDefinition.Type) : string.Empty;

                table.WriteCells(new string[] { id, node.PileLabel, type, x, y });
            }
        }

        private string FormatPileId(int pileId)
        {
            return string.Format("P{0}", pileId);
        }

        private string GetPileTypeLabel(PileType pileType)
        {
            // EnumLabels supplies the display text for the pile type.
            return EnumLabels.PileTypeLabel(pileType);
        }
    }
}
