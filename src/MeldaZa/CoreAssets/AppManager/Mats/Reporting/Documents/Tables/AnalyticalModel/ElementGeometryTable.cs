/*
 * Builds a report table of analytical-model elements. Each row holds the element id, the ids of
 * its four corner joints, its width and height, and the thickness of the slab definition whose
 * label matches the element's shape. Write returns without creating a table when there is no
 * analytical model. Otherwise it writes two header rows (column names, then unit symbols), then
 * the data rows, and sets the preferred width to 75 percent.
 */
using System.Linq;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.AnalyticalModel
{
    using Infrastructure.Extensions;

    internal sealed class ElementGeometryTable : MatsTableBase
    {
        public ElementGeometryTable(Model.MatsReportingModel model) : base(model)
        {
        }

        public override void Write(Reports.TableWriting.ITableWriterFactory writer)
        {
            if (this.AnalyticalModel == null)
            {
                return;
            }

            // Eight relative ratios, one for each column written by WriteHeaders and WriteData, so
            // adding or removing a column means changing all three places together.
            var columnRatios = new ReportFormatting.ColumnWidths(4, 3, 3, 3, 3, 4, 4, 4);
            using var table = writer.Create(2, columnRatios.Normalize());
            WriteHeaders(table);
            this.WriteData(table);
            Reports.TableWriting.TableLayout.SetPreferredWidthPercent(table, 75.0f);
        }

        private void WriteData(Reports.TableWriting.ITableWriter table)
        {
            // Built once per write so each element's slab lookup is a dictionary hit; ToDictionary
            // throws if two slab definitions share a label or a label is null.
            var slabsByLabel = this.Model.Input.SlabDefinitions.ToDictionary(a => a.Label);
            var geometryDimensionFormatter = this.Model.Units.GeometryDimension.DefaultUnit.UnitValueFormatter;
            var slabThicknessFormatter = this.Model.Units.SlabThickness.DefaultUnit.UnitValueFormatter;

            // Rows follow the order from GetOrderedElements, and an element gets a row only when
            // IsInElementRange accepts its id.
            foreach (var element in this.AnalyticalModel.GetOrderedElements().ToList())
            {
                if (IsInElementRange(table, element.Id))
                {
                    // When no slab definition has the shape's label, slab is null and thickness
                    // falls back to 0.0, which is still formatted and written rather than skipped.
                    var slab = slabsByLabel.GetValueOrDefault(element.ModelShape.SlabLabel);
                    var thickness = slab?.Thickness ?? 0.0;
                    // Cell order must match the headers: i, j, k and l are the bottom-left,
                    // top-left, bottom-right and top-right joints in that order.
                    table.WriteCell(element.Id);
                    table.WriteCell(element.BottomLeftJoint.JointId);
                    table.WriteCell(element.TopLeftJoint.JointId);
                    table.WriteCell(element.BottomRightJoint.JointId);
                    table.WriteCell(element.TopRightJoint.JointId);

                    table.WriteCell(geometryDimensionFormatter.CreateDisplayValue(element.Width));
                    table.WriteCell(geometryDimensionFormatter.CreateDisplayValue(element.Height));
                    table.WriteCell(slabThicknessFormatter.CreateDisplayValue(thickness));
                }
            }
        }

        private void WriteHeaders(Reports.TableWriting.ITableWriter table)
        {
            table.AlignColumns(Aspose.Words.ParagraphAlignment.Right);
            table.WriteCells("Element", "i", "j", "k", "l", "X-Dim", "Y-Dim", "Thickness");
            // The second header row carries units only for the last three columns; X-Dim and Y-Dim
            // use the geometry dimension unit and Thickness the slab thickness unit, matching the
            // formatters used in WriteData.
            table.WriteCells(string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                this.GetUnitSymbol(this.Units.GeometryDimension),
                this.GetUnitSymbol(this.Units.GeometryDimension),
                this.GetUnitSymbol(this.Units.SlabThickness));
        }
    }
}
