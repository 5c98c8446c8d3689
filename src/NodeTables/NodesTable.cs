/*
 * Lists every input node with an N-prefixed id, X and Y coordinates, its column, pile and spring
 * labels, and a state for each of the DZ, RX and RY degrees of freedom. WriteData walks
 * Model.Input.Nodes in stored order, and GetRestraintLabel chooses each state cell:
 * Strings.StringFixed when the node is restrained in that direction, otherwise the label of a
 * slaved-node definition the node references for that direction, otherwise a hyphen. The table has
 * two header rows, and only the coordinates carry a unit.
 */
namespace NodeTables
{
    using System.Linq;
    using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
    using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.Localizer;

    internal sealed class NodesTable : MatsTableBase
    {
        public NodesTable(MatsReportingModel model) : base(model)
        {
        }

        public override void Write(Reports.TableWriting.ITableWriterFactory writer)
        {
            // Nine equal ratios, one for each column in the header and data rows.
            var columnRatios = new ReportFormatting.ColumnWidths(1, 1, 1, 1, 1, 1, 1, 1, 1);
            using var table = writer.Create(2, columnRatios.Normalize());
            this.WriteHeaders(table);
            this.WriteData(table);
        }

        private void WriteHeaders(Reports.TableWriting.ITableWriter table)
        {
            var unit = this.GetUnitSymbol(this.Units.GeometryDimension);
            table.AlignColumns(Aspose.Words.ParagraphAlignment.Right);
            table.WriteCells(Strings.StringId,
                Strings.StringXCoord,
                Strings.StringYCoord,
                Strings.StringColumn,
                Strings.StringPile,
                Strings.StringSpring,
                Strings.StringDz,
                Strings.StringRx,
                Strings.StringRy);
            // Only the X and Y columns get a unit symbol; the label and restraint columns have
            // none.
            table.WriteCells(string.Empty,
                unit,
                unit,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty);
        }

        private void WriteData(Reports.TableWriting.ITableWriter table)
        {
            var geometryDimensionFormatter = this.Model.Units.GeometryDimension.DefaultUnit.UnitValueFormatter;

            foreach (var node in this.Model.Input.Nodes)
            {
                // For example, node id 7 becomes "N7", the same form the point-load table uses for
                // its node column.
                var id = this.FormatNodeId(node.Id);
                var x = geometryDimensionFormatter.CreateDisplayValue(node.Location.X);
                var y = geometryDimensionFormatter.CreateDisplayValue(node.Location.Y);
                // Null or empty labels are shown as a hyphen by ValueOrHyphen.
                var column = this.ValueOrHyphen(node.ColumnLabel);
                var pile = this.ValueOrHyphen(node.PileLabel);
                var spring = this.ValueOrHyphen(node.NodalSpringLabel);
                var dz = this.GetRestraintLabel(node, RestraintType.DZ, DegreeOfFreedom.DZ);
                var rx = this.GetRestraintLabel(node, RestraintType.RX, DegreeOfFreedom.RX);
                var ry = this.GetRestraintLabel(node, RestraintType.RY, DegreeOfFreedom.RY);
                table.WriteCells(id, x, y, column, pile, spring, dz, rx, ry);
            }
        }

        private string FormatNodeId(int id)
        {
            return string.Format("N{0}", id);
        }

        private string ValueOrHyphen(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Strings.StringHyphen;
            }

            return value;
        }

        private string GetRestraintLabel(Node node, RestraintType restraint, DegreeOfFreedom dof)
        {
            // A definition matches when it slaves this same degree of freedom and its label is
            // among the node's slaved nodes; if several match, the first one in the definition
            // list is used. The search runs even when the node turns out to be restrained.
            var slavedNode = this.Model.Input.SlavedNodeDefinitions
                .FirstOrDefault(definition => definition.Slave == dof && node.SlavedNodes.Contains(definition.Label));

            // A restraint takes precedence, so a node both restrained and slaved in a direction
            // shows Fixed rather than the slave label.
            if (node.Restraints.Contains(restraint))
            {
                return Strings.StringFixed;
            }

            if (slavedNode == null)
            {
                return Strings.StringHyphen;
            }

            return slavedNode.Label;
        }
    }
}
