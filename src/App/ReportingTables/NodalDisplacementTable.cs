/*
 * Builds an envelope table of vertical nodal displacement, listing for each node the downward and
 * the upward Dz, each with the load combination that produced it. Write creates a five-column
 * writer and adds the header and the data rows. It then sets the table width and draws right
 * borders that split the node column from the two direction groups. Nodes are filtered by
 * IsInNodeRange. A missing displacement or combination is shown as a blank or a dash rather than
 * skipped, so every row keeps all five cells.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using static MeldaZa.CoreAssets.Localizer.Strings;
using static App.ReportingTables.ReportTableStrings;
using Aspose.Words;
using Reports.TableWriting;
using ReportFormatting;
using ResultTables;

namespace App.ReportingTables
{
    internal sealed class NodalDisplacementTable : SpecificationTableBase
    {
        private readonly TableSpecification _specification;

        public NodalDisplacementTable(MatsReportingModel model) 
            : base(model)
        {
            _specification = new TableSpecification()
                             {
                                 AffectedItem = AffectedItemKind.NodalRestraints, 
                                 CombinationIndex = -1, // no combination index 
                                 TableType = TableKind.NodalDisplacementEnvelope, 
                                 ResultType = ResultKind.Envelope
                             };
        }

        public override TableSpecification Specification { get { return _specification; } }

        public override void Write(ITableWriterFactory grid)
        {
            // Five equal columns: node, downward Dz and its combination, upward Dz and its
            // combination.
            var widths = new ColumnWidths(1, 1, 1, 1, 1);

            using (var writer = grid.Create(3, widths.ToArray()))
            {
                WriteHeader(writer);
                WriteData(writer);
                TableLayout.SetTableWidth(writer, 50f);
                // Right borders on columns 0 and 2 separate the node column and the downward pair
                // from what follows.
                writer.SetColumnsBorder(BorderKind.Right, 0, 2);
            }
        }
        
        private void WriteHeader(ITableWriter writer)
        {
            writer.SetAlignment(ParagraphAlignment.Right);
            writer.AddCell(string.Empty);
            // First header row: a blank over the node column, then each merged caption spans one
            // Dz/combination pair.
            writer.AddMergedCell(2, ParagraphAlignment.Center, StringDownward);
            writer.AddMergedCell(2, ParagraphAlignment.Center, StringUpward);

            writer.AddRowCells(StringNode, "Dz", "Ld Comb.", "Dz", "Ld Comb.");
            // Unit symbols sit only under the two Dz columns; the combination columns get blanks.
            writer.AddRowCells(string.Empty, GetUnitSymbol(Units.DisplacementTranslation), string.Empty, GetUnitSymbol(Units.DisplacementTranslation), string.Empty);
        }

        private void WriteData(ITableWriter writer)
        {
            var displacementFormatter = Units.DisplacementTranslation.DefaultUnit.UnitValueFormatter;

            foreach (var nodalDisplacement in Model.Results.NodalDisplacementEnvelopes)
            {
                if (IsInNodeRange(writer, nodalDisplacement.NodeId))
                {
                    writer.AddCell(nodalDisplacement.NodeId);

                    // When DownwardDz has no value the cell is left empty. GetValueOrDefault
                    // avoids throwing, although its formatted zero is built and then unused.
                    CellWriter.AddCellIf(writer, nodalDisplacement.DownwardDz.HasValue, displacementFormatter.CreateDisplayValue(nodalDisplacement.DownwardDz.GetValueOrDefault()), string.Empty);
                    // A missing or whitespace-only combination name is shown as "-".
                    CellWriter.AddCellIf(writer, string.IsNullOrWhiteSpace(nodalDisplacement.DownwardLdComb), "-", nodalDisplacement.DownwardLdComb);

                    CellWriter.AddCellIf(writer, nodalDisplacement.UpwardDz.HasValue, displacementFormatter.CreateDisplayValue(nodalDisplacement.UpwardDz.GetValueOrDefault()), string.Empty);
                    CellWriter.AddCellIf(writer, string.IsNullOrWhiteSpace(nodalDisplacement.UpwardLdComb), "-", nodalDisplacement.UpwardLdComb);
                }
            }
        }
    }
}
