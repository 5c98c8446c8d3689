/*
 * Builds the reaction envelope table for slaved nodes from either the service or the ultimate
 * envelopes, chosen at construction. IsEnabled and WriteData both require an envelope to be
 * non-null and to have slaved-node entries. Each node that passes also goes through IsInNodeRange.
 * It then gets two lines of seven cells: the node id or a blank, then Fz, Mx and My, each paired
 * with its load combination. The first two SlavedNodes entries supply those lines in order.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using static MeldaZa.CoreAssets.Localizer.Strings;
using System.Linq;
using Aspose.Words;
using Reports.TableWriting;
using Io;
using ReportFormatting;
using ResultTables;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Results.Envelope
{
    internal sealed class SlavedNodesReactionEnvelopeTable : SpecificationTableBase
    {
        /// <summary>
        /// Chooses service or ultimate envelopes in IsEnabled and WriteData, and sets the
        /// TableKind.
        /// </summary>
        private readonly CombinationType _comboType;
        private readonly TableSpecification _specification;

        public SlavedNodesReactionEnvelopeTable(MatsReportingModel model, CombinationType comboType) 
            : base(model)
        {
            _comboType = comboType;
            // For a given combination type this TableType matches the one the restraints reaction
            // table sets.
            _specification = new TableSpecification()
            {
                AffectedItem = AffectedItemKind.NodalRestraints,
                CombinationIndex = -1, // no specific
                TableType = (comboType == CombinationType.Service) ? TableKind.NodalReactioForceMomentEnvelopeService : TableKind.NodalReactioForceMomentEnvelopeUltimate,
                ResultType = ResultKind.Envelope,
            };
        }

        public override TableSpecification Specification => _specification;

        public override void Write(ITableWriterFactory grid)
        {
            var widths = new ColumnWidths(1, 1, 1, 1, 1, 1, 1);

            using (var writer = grid.Create(3, widths.ToArray()))
            {
                WriteHeader(writer);
                WriteData(writer);
                TableLayout.SetTableWidth(writer, 75f);
                // Right borders on columns 0, 2 and 4 split the node column from the Fz, Mx and My
                // pairs.
                writer.SetColumnsBorder(BorderKind.Right, 0, 2, 4);
            }
        }

        public override bool IsEnabled()
        {
            var results = (_comboType == CombinationType.Service) ? Model.Results.ServiceReactionEnvelopes : Model.Results.UltimateReactionEnvelopes;

            // The table is enabled only if some non-null envelope has slaved-node entries, the
            // same test WriteData uses to pick its rows.
            return results.Any(reaction => reaction != null && reaction.SlavedNodes.Any());
        }

        private void WriteHeader(ITableWriter writer)
        {
            writer.SetAlignment(ParagraphAlignment.Right);
            writer.AddCell(string.Empty);
            // Centred caption for the table, followed by the Node column name and the six value
            // and combination headers.
            writer.AddAlignedCell(ParagraphAlignment.Center, StringSlavedNodes_CAMEL);

            string[] columnHeaders = { "Fz(+|-)", "Ld Comb.", "Mx(+|-)", "Ld Comb.", "My(+|-)", "Ld Comb." };

            writer.AddCell(StringNode);

            foreach (var header in columnHeaders)
            {
                // The right-border header format is applied again before each header cell.
                writer.SetCellFormat(RowKind.Header, BorderKind.Right);
                writer.AddCell(header);
            }

            var forceUnitSymbol = GetUnitSymbol(Units.ReactionForce);
            var momentUnitSymbol = GetUnitSymbol(Units.ReactionMoment);

            // Units: force under Fz and moment under Mx and My, with blanks under the node and
            // combination columns.
            writer.AddRowCells(string.Empty,
                                forceUnitSymbol, string.Empty,
                                momentUnitSymbol, string.Empty,
                                momentUnitSymbol, string.Empty);
        }

        private void WriteData(ITableWriter writer)
        {
            var results = (_comboType == CombinationType.Service) ? Model.Results.ServiceReactionEnvelopes : Model.Results.UltimateReactionEnvelopes;

            var momentFormatter = Units.ReactionMoment.DefaultUnit.UnitValueFormatter;
            var forcenFormatter = Units.ReactionForce.DefaultUnit.UnitValueFormatter;

            foreach (var reactionEnvelopes in results)
            {
                if (reactionEnvelopes != null && reactionEnvelopes.SlavedNodes.Any())
                {
                    if (IsInNodeRange(writer, reactionEnvelopes.NodeId))
                    {
                        writer.AddCell(reactionEnvelopes.NodeId);

                        // Exactly two lines are written per node, from SlavedNodes[0] and
                        // SlavedNodes[1]. A node with a single entry would fail on index 1.
                        for (int i = 0; i < 2; i++)
                        {
                            var slavedNode = reactionEnvelopes.SlavedNodes[i];
                            if (i == 1)
                                writer.AddCell(string.Empty);

                            // A null value prints "-"; otherwise it is formatted in force units.
                            writer.AddCell((slavedNode.RestraintsFz == null)
                                ? "-"
                                : forcenFormatter.CreateDisplayValue(slavedNode.RestraintsFz.Value));

                            // The combination cell is empty when the value is null and shows the
                            // combination name when one is set. It shows "-" when a value exists
                            // but its combination is null or empty. For example, Fz present with
                            // an empty combination prints "-".
                            writer.AddCell((slavedNode.RestraintsFz == null || !string.IsNullOrEmpty(slavedNode.RestraintsFzLdComb))
                                ? (slavedNode.RestraintsFz == null ? string.Empty : slavedNode.RestraintsFzLdComb)
                                : "-");

                            // Mx and My follow the same value and combination pattern, formatted
                            // in moment units.
                            writer.AddCell((slavedNode.RestraintsMx == null)
                                ? "-"
                                : momentFormatter.CreateDisplayValue(slavedNode.RestraintsMx.Value));

                            writer.AddCell((slavedNode.RestraintsMx == null || !string.IsNullOrEmpty(slavedNode.RestraintsMxLdComb))
                                ? (slavedNode.RestraintsMx == null ? string.Empty : slavedNode.RestraintsMxLdComb)
                                : "-");

                            writer.AddCell((slavedNode.RestraintsMy == null)
                                ? "-"
                                : momentFormatter.CreateDisplayValue(slavedNode.RestraintsMy.Value));

                            writer.AddCell((slavedNode.RestraintsMy == null || !string.IsNullOrEmpty(slavedNode.RestraintsMyLdComb))
                                ? (slavedNode.RestraintsMy == null ? string.Empty : slavedNode.RestraintsMyLdComb)
                                : "-");
                        }
                    }
                }
            }
        }
    }
}
