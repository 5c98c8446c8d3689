/*
 * Writes the surface loads assigned to slabs, one row per load, showing the slab id, the load case
 * display value and Wz in the surface-load unit. Shapes with a blank SlabLabel or no surface loads
 * are skipped. Each shape's loads are ordered by LoadCase, so its rows stay together under one id.
 */
using System.Linq;
using Reports.TableWriting;
using Aspose.Words;
using ReportFormatting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Assignments
{
    internal sealed class AreaLoadAssignmentsTable : MatsTableBase
    {
        public AreaLoadAssignmentsTable(MatsReportingModel model)
            : base(model)
        {
        }

        public override void Write(ITableWriterFactory writer)
        {
            var formatter = Units.LoadsSurfaceWz.DefaultUnit.UnitValueFormatter;

            var columnSpans = new ColumnWidths(new double[] { 1, 1, 1 });
            using (var tableBuilder = writer.Create(2, columnSpans.Normalize()))
            {
                tableBuilder.AlignColumns(ParagraphAlignment.Right);
                // The first header row holds the captions; the second holds a unit only under Wz.
                tableBuilder.WriteCells(Strings.StringSlabsID, Strings.StringLoadCase_CAMEL, "Wz");
                tableBuilder.WriteCells(string.Empty, string.Empty, GetUnitSymbol(Units.LoadsSurfaceWz));

                foreach (var shape in Model.Input.Shapes)
                {
                    if (string.IsNullOrWhiteSpace(shape.SlabLabel) || !shape.SurfaceLoads.Any())
                        continue;
                    var firstRow = true;
                    foreach (var assignment in shape.SurfaceLoads.OrderBy(_ => _.LoadCase))
                    {
                        // The slab id, such as S3 for SlabId 3, goes on the first row of each
                        // slab; later rows of that slab get an empty cell.
                        CellWriter.WriteIf(tableBuilder, firstRow, string.Format("S{0}", shape.SlabId), string.Empty);

                        // The case is matched on Case equality; when no definition matches, the
                        // cell is left empty.
                        var loadCase = Model.Input.LoadCaseDefinitions.FirstOrDefault(_ => _.Case == assignment.LoadCase);

                        tableBuilder.WriteCell(loadCase?.DisplayValue ?? string.Empty);
                        tableBuilder.WriteCell(formatter.CreateDisplayValue(assignment.Wz));
                        firstRow = false;
                    }
                }

                // The 40 percent preferred width is set after all rows are written.
                TableLayout.SetPreferredWidthPercent(tableBuilder, 40f);
            }
        }
    }
}
