/*
 * Writes a ten-column table of support reactions per node for one load combination. The columns
 * are soil, spring and pile Fz, then restraint Fz, Mx and My, then slaved-node Fz, Mx and My. The
 * constructor stores the combination kind and index and builds the specification; Write sets the
 * layout and borders, then writes three header rows before the data rows. Any reaction component
 * with no value prints as a dash through FormatForce and FormatMoment.
 */
using Reports.TableWriting;
using Aspose.Words;
using Io;
using Model;
using ReportFormatting;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units.Formatters;
using System;

namespace DisplacementTables
{
    internal sealed class NodeReactionsTable : SpecificationTableBase
    {
        private readonly CombinationType comboType;
        private readonly int combinationIndex;
        private readonly TableSpecification specification;

        public NodeReactionsTable(MatsReportingModel model, CombinationType comboType, int combinationIndex)
            : base(model)
        {
            this.comboType = comboType;
            this.combinationIndex = combinationIndex;
            // This test is on UltimateCombo, which maps to ResultKind.Force, while every other
            // kind maps to ResultKind.Reaction; WriteData instead picks its collection by testing
            // for ServiceCombo.
            specification = new TableSpecification
            {
                AffectedItem = AffectedItemKind.NodalPoints,
                TableType = TableKind.NodeReactions,
                CombinationIndex = combinationIndex,
                ResultType = comboType == CombinationType.UltimateCombo ? ResultKind.Force : ResultKind.Reaction
            };
        }

        public override TableSpecification Specification => specification;

        public override void Write(ITableWriterFactory writer)
        {
            var widths = new ColumnWidths(new double[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 });
            // Ten equal column weights; the first argument to Create matches the three header rows
            // that WriteTableHeader writes.
            using (var table = writer.Create(3, widths.Normalize()))
            {
                TableLayout.SetPreferredWidthPercent(table, 100f);
                // Right borders after columns 0 to 3 and after column 6 box off Node, Soil, Spring
                // and Pile, and group restraint columns 4-6 apart from slaved-node columns 7-9.
                table.SetColumnBorders(BorderKind.Right, new int[] { 0, 1, 2, 3, 6 });
                WriteTableHeader(table);
                WriteData(table);
            }
        }

        private void WriteTableHeader(ITableWriter table)
        {
            string forceUnit = GetUnitSymbol(Units.ReactionForce);
            string momentUnit = GetUnitSymbol(Units.ReactionMoment);

            table.AlignColumns(ParagraphAlignment.Right, Array.Empty<int>());
            table.WriteCells(new string[]
            {
                Strings.StringNode,
                Strings.StringSoil,
                Strings.StringSpring,
                Strings.StringPile
            });
            // The first row holds four single cells, then two merged spans of three, which gives
            // the same ten columns as the rows beneath.
            table.WriteMergedCells(3, ParagraphAlignment.Center, new string[] { Strings.StringRestraints });
            table.WriteMergedCells(3, ParagraphAlignment.Center, new string[] { Strings.StringSlavedNodes_CAMEL });
            // The second row labels each column: Fz for soil, spring and pile, then Fz, Mx and My
            // under each merged group.
            table.WriteCells(new string[]
            {
                String.Empty,
                Strings.StringForceFz,
                Strings.StringForceFz,
                Strings.StringForceFz,
                Strings.StringForceFz,
                Strings.StringMx,
                Strings.StringMy,
                Strings.StringForceFz,
                Strings.StringMx,
                Strings.StringMy
            });
            table.WriteCells(new string[]
            {
                String.Empty,
                forceUnit,
                forceUnit,
                forceUnit,
                forceUnit,
                momentUnit,
                momentUnit,
                forceUnit,
                momentUnit,
                momentUnit
            });
        }

        private void WriteData(ITableWriter table)
        {
            // ServiceCombo reads ServiceReactions and any other kind reads UltimateReactions; null
            // entries and nodes outside IsInNodeRange are skipped.
            foreach (NodalForces reaction in (comboType == CombinationType.ServiceCombo ? Results.ServiceReactions : Results.UltimateReactions)[combinationIndex])
            {
                if (reaction != null && IsInNodeRange(table, reaction.NodeId))
                {
                    table.WriteCells(new string[]
                    {
                        reaction.NodeId.ToString(),
                        FormatForce(reaction.SoilFz),
                        FormatForce(reaction.SpringFz),
                        FormatForce(reaction.PileFz),
                        FormatForce(reaction.RestraintFz),
                        FormatMoment(reaction.RestraintMx),
                        FormatMoment(reaction.RestraintMy),
                        FormatForce(reaction.SlavedNodeFz),
                        FormatMoment(reaction.SlavedNodeMx),
                        FormatMoment(reaction.SlavedNodeMy)
                    });
                }
            }
        }

        /// <summary>
        /// Returns "-" for a null component, so a missing reaction type shows a placeholder rather
        /// than a formatted number; FormatMoment does the same with the moment formatter.
        /// </summary>
        private string FormatForce(float? value)
        {
            IUnitValueFormatter unitValueFormatterForce = Units.ReactionForce.DefaultUnit.UnitValueFormatter;
            if (value.HasValue)
            {
                return unitValueFormatterForce.CreateDisplayValue(value.Value);
            }
            return "-";
        }

        private string FormatMoment(float? value)
        {
            IUnitValueFormatter unitValueFormatterMoment = Units.ReactionMoment.DefaultUnit.UnitValueFormatter;
            if (value.HasValue)
            {
                return unitValueFormatterMoment.CreateDisplayValue(value.Value);
            }
            return "-";
        }
    }
}
