/*
 * Writes a four-column table of nodal Pz forces and Mx and My moments for one load combination.
 * The constructor stores the combination kind and index and builds the specification. Write then
 * creates the table and writes the header before the data, so the two header rows come first. Data
 * rows come from either the service or the ultimate force vectors, chosen by the stored
 * combination kind.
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
    internal sealed class NodeForcesTable : SpecificationTableBase
    {
        private readonly CombinationType comboType;
        private readonly int combinationIndex;
        private readonly TableSpecification specification;

        public NodeForcesTable(MatsReportingModel model, CombinationType comboType, int combinationIndex)
            : base(model)
        {
            this.comboType = comboType;
            this.combinationIndex = combinationIndex;
            // ServiceCombo maps to ResultKind.Reaction; every other combination kind maps to
            // ResultKind.Force.
            specification = new TableSpecification
            {
                AffectedItem = AffectedItemKind.NodalPoints,
                TableType = TableKind.NodeForces,
                CombinationIndex = combinationIndex,
                ResultType = comboType == CombinationType.ServiceCombo ? ResultKind.Reaction : ResultKind.Force
            };
        }

        public override TableSpecification Specification => specification;

        public override void Write(ITableWriterFactory writer)
        {
            // Four equal weights give Node, Pz, Mx and My the same share of the width; the first
            // argument to Create matches the two header rows that WriteTableHeader writes.
            var widths = new ColumnWidths(new double[] { 1, 1, 1, 1 });
            using (var table = writer.Create(2, widths.Normalize()))
            {
                TableLayout.SetPreferredWidthPercent(table, 50f);

                WriteTableHeader(table);
                WriteData(table);
            }
        }

        private void WriteTableHeader(ITableWriter table)
        {
            string forceUnitAbbreviation = GetUnitSymbol(Units.ReactionForce);
            string momentUnitAbbreviation = GetUnitSymbol(Units.ReactionMoment);

            table.AlignColumns(ParagraphAlignment.Right, Array.Empty<int>());
            table.WriteCells(new string[] { Strings.StringNode, Strings.StringForcePz,
                    Strings.StringMomentMx, Strings.StringMomentMy });
            // The second header row puts a unit under each value column, repeats the moment symbol
            // for Mx and My, and leaves the node column blank.
            table.WriteCells(new string[] { string.Empty, forceUnitAbbreviation,
                    momentUnitAbbreviation, momentUnitAbbreviation });
        }

        private void WriteData(ITableWriter table)
        {
            IUnitValueFormatter forceUnitFormatter = Units.ReactionForce.DefaultUnit.UnitValueFormatter;
            IUnitValueFormatter momentUnitFormatter = Units.ReactionMoment.DefaultUnit.UnitValueFormatter;
            // ServiceCombo reads ServiceForceVectors and any other kind reads
            // UltimateForceVectors; combinationIndex then selects that combination's collection.
            foreach (NodalForceVector data in (comboType == CombinationType.ServiceCombo ? Model.Results.ServiceForceVectors : Model.Results.UltimateForceVectors)[combinationIndex])
            {
                // Null entries and nodes rejected by IsInNodeRange for this table are skipped, so
                // the table can have fewer rows than the collection.
                if (data != null && IsInNodeRange(table, data.NodeId))
                {
                    table.WriteCells(new string[] { data.NodeId.ToString(), forceUnitFormatter.CreateDisplayValue(data.ForcePz), momentUnitFormatter.CreateDisplayValue(data.MomentMx), momentUnitFormatter.CreateDisplayValue(data.MomentMy) });
                }
            }
        }
    }
}
