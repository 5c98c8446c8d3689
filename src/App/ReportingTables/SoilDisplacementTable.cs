/*
 * Builds an element envelope table of soil displacement and pressure. The compression side shows
 * displacement, pressure, an exceeded flag, the node and the load combination, and the tension
 * side shows displacement only. Write sizes seven columns and adds the header and the data rows.
 * It then draws right borders that separate the element column and the compression group from the
 * tension column. GetExcludedFields supplies the legend that explains the flag.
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
    internal sealed class SoilDisplacementTable : SpecificationTableBase
    {
        private readonly TableSpecification _specification;

        public SoilDisplacementTable(MatsReportingModel model) 
            : base(model)
        {
            _specification = new TableSpecification()
                             {
                                 AffectedItem = AffectedItemKind.Element, 
                                 TableType = TableKind.ElementSoilDispAndPressureEnvelope, 
                                 CombinationIndex = -1,
                                 ResultType = ResultKind.Envelope,
                             };
        }

        public override TableSpecification Specification { get { return _specification; } }

        public override void Write(ITableWriterFactory grid)
        {
            // Seven columns, matching the seven cells each data row adds; the narrow width-1
            // column holds the exceeded flag.
            var widths = new ColumnWidths(7, 7, 7, 1, 7, 7, 7);

            using (var writer = grid.Create(3, widths.ToArray()))
            {
                WriteHeader(writer);
                WriteData(writer);
                // Column 0 is the element and column 5 is the last compression column, so these
                // borders frame the compression group.
                writer.SetColumnsBorder(BorderKind.Right, 0, 5);
            }
        }

        public override IEnumerable<string> GetExcludedFields()
        {
            yield return "NOTE: [x] Indicates allowable pressure is exceeded.";
        }

        private void WriteHeader(ITableWriter writer)
        {
            var DisplaceUnitLbl = GetUnitSymbol(Units.DisplacementTranslation);
            var pressureUnitLbl = GetUnitSymbol(Units.SoilAllowablePressure);
            
            writer.SetAlignment(ParagraphAlignment.Center);
            writer.AddCell(string.Empty);
            // The merged caption spans the five compression columns (Dz, Qz, flag, node,
            // combination), and the single Tension caption sits over the last column.
            writer.AddMergedCell(5, ParagraphAlignment.Center, StringCompression);
            writer.AddCell(StringTension);
            
            // The caption row is centred; alignment switches to right for the column names and
            // units that follow.
            writer.SetAlignment(ParagraphAlignment.Right);
            writer.AddRowCells(StringElement, StringDz, StringQz, string.Empty, StringNode, StringLdComb, StringDz);
            // The displacement unit goes under both Dz columns and the pressure unit under Qz; all
            // other columns get blanks.
            writer.AddRowCells(string.Empty, DisplaceUnitLbl, pressureUnitLbl, string.Empty, string.Empty, string.Empty, DisplaceUnitLbl);
        }

        private void WriteData(ITableWriter writer)
        {
            var results = Results.SoilDisplacementAndPressureEnvelopes;

            var displacementFormatter = Units.DisplacementTranslation.DefaultUnit.UnitValueFormatter;
            var pressureFormatter = Units.SoilAllowablePressure.DefaultUnit.UnitValueFormatter;

            foreach (var result in results)
            {
                if (IsInElementRange(writer, result.ElementId))
                {
                    writer.AddCell(result.ElementId);

                    // The cell order must match the header: Dz, Qz, flag, node, combination, then
                    // the tension Dz.
                    writer.AddCell(displacementFormatter.CreateDisplayValue(result.CompressionDz));
                    writer.AddCell(pressureFormatter.CreateDisplayValue(result.CompressionQz.Value));
                    // The flag cell is "x" only when the compression pressure is marked Exceeded,
                    // otherwise it is blank.
                    writer.AddCell(result.CompressionQz.Exceeded ? StringXLowercase : string.Empty);
                    writer.AddCell(result.CompressionNode);
                    writer.AddCell(result.LdComb);

                    // Only the compression side carries a node and a combination; the tension side
                    // reports displacement alone.
                    writer.AddCell(displacementFormatter.CreateDisplayValue(result.TensionDz));
                }
            }
        }
    }
}
