/*
 * Lists concentrated loads by node. For each node with at least one load, it writes one row per
 * load in load-case order with the node id, the load case's display name and the Pz, Mx and My
 * values. Nodes without loads produce no rows. Two header rows hold the names and the unit
 * symbols, and the table's preferred width is 60 percent.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Assignments
{
    using Reports.TableWriting;
    using Localizer;
    using Aspose.Words;
    using System.Linq;

    internal sealed class PointLoadAssignementsTable : MatsTableBase
    {
        public PointLoadAssignementsTable(Model.MatsReportingModel model) : base(model)
        {
        }

        public override void Write(ITableWriterFactory writer)
        {
            // Mx and My are each formatted in their own unit, matching the unit symbols shown
            // in the header.
            var pzFormatter = this.Units.LoadsConcentratedPz.DefaultUnit.UnitValueFormatter;
            var mxFormatter = this.Units.LoadsConcentratedMx.DefaultUnit.UnitValueFormatter;
            // Five equal ratios, one per column.
            var columnRatios = new ReportFormatting.ColumnWidths(1, 1, 1, 1, 1).Normalize();
            using var table = writer.Create(2, columnRatios);

            table.AlignColumns(ParagraphAlignment.Right);
            table.WriteCells(Strings.StringNodesID,
                Strings.StringLoadCase_CAMEL,
                "Pz",
                "Mx",
                "My");
            table.WriteCells(string.Empty,
                string.Empty,
                GetUnitSymbol(this.Units.LoadsConcentratedPz),
                GetUnitSymbol(this.Units.LoadsConcentratedMx),
                GetUnitSymbol(this.Units.LoadsConcentratedMy));

            foreach (var node in this.Model.Input.Nodes)
            {
                if (node.ConcentratedLoads.Any())
                {
                    bool firstLoad = true;
                    // Loads are listed in load case order; only the first row of each node passes
                    // true to CellWriter.WriteIf, with "N{id}" and an empty string as the two options.
                    foreach (var load in node.ConcentratedLoads.OrderBy(concentratedLoad => concentratedLoad.LoadCase))
                    {
                        CellWriter.WriteIf(table, firstLoad, string.Format("N{0}", node.Id), string.Empty);
                        // Linear search of the load case definitions for each load; a load whose
                        // case has no definition gets an empty cell.
                        var loadCase = this.Model.Input.LoadCaseDefinitions.FirstOrDefault(lcl => lcl.Case == load.LoadCase);
                        table.WriteCell(loadCase?.DisplayValue ?? string.Empty);
                        // An exact zero component prints as the literal "-" instead of a formatted
                        // zero; each non-zero value uses the formatter of its own unit.
                        table.WriteCell(load.Pz != 0 ? pzFormatter.CreateDisplayValue(load.Pz) : "-");
                        table.WriteCell(load.Mx != 0 ? mxFormatter.CreateDisplayValue(load.Mx) : "-");
                        table.WriteCell(load.My != 0 ? this.Units.LoadsConcentratedMy.DefaultUnit.UnitValueFormatter.CreateDisplayValue(load.My) : "-");
                        // Cleared after the first row, so later loads of the same node leave the
                        // id column to the second option of WriteIf.
                        firstLoad = false;
                    }
                }
            }

            TableLayout.SetPreferredWidthPercent(table, 60.0f);
        }
    }
}
