/*
 * Lists, for each analytical element that IsInElementRange accepts, its slab label, the matching
 * slab definition's concrete, soil, reinforcement and design-parameter values, and whether its
 * shape carries surface loads. Write returns without creating a table when there is no analytical
 * model, and this table writes a single header row of names with no units.
 */
using System.Linq;

namespace MeshReport
{
    using MeldaZa.CoreAssets.Localizer;

    internal sealed class ElementSlabsTable : MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.MatsTableBase
    {
        public ElementSlabsTable(MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model.MatsReportingModel model) : base(model)
        {
        }

        public override void Write(Reports.TableWriting.ITableWriterFactory writer)
        {
            if (this.AnalyticalModel == null)
            {
                return;
            }

            // Seven ratios, with the narrower first share going to the element id column.
            var columnRatios = new ReportFormatting.ColumnWidths(2, 3, 3, 3, 3, 3, 3);
            using var table = writer.Create(1, columnRatios.Normalize());
            this.WriteHeaders(table);
            WriteData(table);
        }

        private void WriteData(Reports.TableWriting.ITableWriter table)
        {
            foreach (var element in this.AnalyticalModel.GetOrderedElements().ToList())
            {
                if (this.IsInElementRange(table, element.Id))
                {
                    table.WriteCell(element.Id);
                    var slabLabel = element.ModelShape.SlabLabel;
                    // First scans all slab definitions for each element and throws
                    // InvalidOperationException when none has the element's label, unlike the
                    // element geometry table, which falls back to zero thickness.
                    var slab = this.Model.Input.SlabDefinitions.First(a => a.Label == slabLabel);
                    // Yes when the element's shape has at least one surface load, otherwise No.
                    var loaded = element.ModelShape.SurfaceLoads.Any() ? Strings.StringYes : Strings.StringNo;
                    table.WriteCell(slabLabel);
                    table.WriteCell(slab.Concrete);
                    table.WriteCell(slab.Soil);
                    table.WriteCell(slab.Reinforcement);
                    table.WriteCell(slab.DesignParameters);
                    table.WriteCell(loaded);
                }
            }
        }

        private void WriteHeaders(Reports.TableWriting.ITableWriter table)
        {
            table.AlignColumns(Aspose.Words.ParagraphAlignment.Right);
            // The "Steel" column is filled from the slab's Reinforcement value.
            table.WriteCells("Element", "Slab", "Concrete", "Soil", "Steel", "DesParam", "Loaded?");
        }
    }
}
