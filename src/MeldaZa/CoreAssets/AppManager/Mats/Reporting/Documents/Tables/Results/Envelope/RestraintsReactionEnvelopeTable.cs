/*
 * Builds the reaction envelope table for restrained nodes from either the service or the ultimate
 * envelopes, chosen at construction. IsEnabled and WriteData apply the same filter: an envelope
 * counts only if it is non-null and has restraint entries. Each node that passes also goes through
 * IsInNodeRange. It then gets two lines of seven cells: the node id or a blank, then Fz, Mx and
 * My, each followed by its load combination. The first and second entries of Restraints fill those
 * two lines in order.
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
    internal sealed class RestraintsReactionEnvelopeTable : SpecificationTableBase
    {
        /// <summary>
        /// Chooses between service and ultimate envelopes in IsEnabled and WriteData, and sets the
        /// TableKind.
        /// </summary>
        private readonly CombinationType _comboType;
        private readonly TableSpecification _specification;

        public RestraintsReactionEnvelopeTable(MatsReportingModel model, CombinationType comboType) 
            : base(model)
        {
            _comboType = comboType;
            // For a given combination type this TableType is the same as the one the slaved-nodes
            // reaction table uses.
            _specification = new TableSpecification()
            {
                TableType = (comboType == CombinationType.Service) ? TableKind.NodalReactioForceMomentEnvelopeService : TableKind.NodalReactioForceMomentEnvelopeUltimate,
                AffectedItem = AffectedItemKind.NodalRestraints,
                CombinationIndex = -1, // no specific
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
                // Right borders on columns 0, 2 and 4 separate the node column and the Fz and Mx
                // pairs.
                writer.SetColumnsBorder(BorderKind.Right, 0, 2, 4); 
            }
        }

        public override bool IsEnabled()
        {
            var results = (_comboType == CombinationType.Service) ? Model.Results.ServiceReactionEnvelopes : Model.Results.UltimateReactionEnvelopes;

            // The table is enabled only if at least one envelope is non-null and has restraint
            // entries. WriteData skips every other entry, so an enabled table has at least one
            // candidate row before node-range filtering.
            return results.Any(reaction => reaction != null && reaction.Restraints.Any());
        }

        private void WriteHeader(ITableWriter writer)
        {
            writer.SetAlignment(ParagraphAlignment.Right);
            writer.AddCell(string.Empty);
            writer.AddAlignedCell(ParagraphAlignment.Center, StringRestraints);
            writer.AddCell(StringNode);

            // Each value column is followed by the column naming the load combination that governs
            // it.
            string[] columnHeaders = { "Fz(+|-)", "Ld Comb.", "Mx(+|-)", "Ld Comb.", "My(+|-)", "Ld Comb." };

            foreach (var header in columnHeaders)
            {
                // The header border format is set again before every header cell, so each one gets
                // a right border.
                writer.SetCellFormat(RowKind.Header, BorderKind.Right);
                writer.AddCell(header);
            }

            var forceUnitSymbol = GetUnitSymbol(Units.ReactionForce);
            var momentUnitSymbol = GetUnitSymbol(Units.ReactionMoment);

            // Units sit under the value columns only: force under Fz and moment under Mx and My.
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
                if (reactionEnvelopes != null && reactionEnvelopes.Restraints.Any())
                {
                    if (IsInNodeRange(writer, reactionEnvelopes.NodeId))
                    {
                        writer.AddCell(reactionEnvelopes.NodeId);

                        // Two lines per node, read by index from Restraints. A node needs at least
                        // two entries, because index 1 on a shorter list throws. ToList rebuilds
                        // the list on each pass.
                        for (int i = 0; i < 2; i++)
                        {
                            var restraints = reactionEnvelopes.Restraints.ToList()[i];
                            if (i == 1)
                                writer.AddCell(string.Empty);

                            // A null value prints "-".
                            writer.AddCell((restraints.RestraintsFz == null)
                                ? "-"
                                : forcenFormatter.CreateDisplayValue(restraints.RestraintsFz.Value));

                            // The combination cell follows the value: a null value gives an empty
                            // cell, and a value with a named combination gives that name. A value
                            // whose combination is null or empty gives "-". For example, Fz
                            // present with combination "C3" prints "C3"; with no combination it
                            // prints "-".
                            writer.AddCell((restraints.RestraintsFz == null || !string.IsNullOrEmpty(restraints.RestraintsFzLdComb))
                                ? (restraints.RestraintsFz == null ? string.Empty : restraints.RestraintsFzLdComb)
                                : "-");

                            // Mx and My use the same value and combination rules as Fz, formatted
                            // in moment units.
                            writer.AddCell((restraints.RestraintsMx == null)
                                ? "-"
                                : momentFormatter.CreateDisplayValue(restraints.RestraintsMx.Value));

                            writer.AddCell((restraints.RestraintsMx == null || !string.IsNullOrEmpty(restraints.RestraintsMxLdComb))
                                ? (restraints.RestraintsMx == null ? string.Empty : restraints.RestraintsMxLdComb)
                                : "-");

                            writer.AddCell((restraints.RestraintsMy == null)
                                ? "-"
                                : momentFormatter.CreateDisplayValue(restraints.RestraintsMy.Value));

                            writer.AddCell((restraints.RestraintsMy == null || !string.IsNullOrEmpty(restraints.RestraintsMyLdComb))
                                ? (restraints.RestraintsMy == null ? string.Empty : restraints.RestraintsMyLdComb)
                                : "-");
                        }
                    }
                }
            }
        }
    }
}
