/*
 * Writes a node reaction envelope table for soil, springs and piles, for service or ultimate
 * combinations. The CombinationType given to the constructor picks both the table kind and the
 * envelope collection read. IsEnabled and WriteData apply the same filter: skip null envelopes and
 * envelopes without SoilSpringsPiles entries, and WriteData also checks the node range. Each
 * written node takes two rows of seven cells. Write then sets the preferred width to 75 percent
 * and applies borders at columns 0, 2 and 4.
 */
using Reports.TableWriting;
using System;
using System.Linq;
using Aspose.Words;
using Io;
using Model;
using ReportFormatting;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Results.Envelope
{
	internal sealed class SoilSpringsPilesReactionEnvelopeTable : SpecificationTableBase
	{
		private readonly CombinationType _comboType;

		private readonly TableSpecification _specification;

		public SoilSpringsPilesReactionEnvelopeTable(MatsReportingModel model, CombinationType comboType) : base(model)
		{
			_comboType = comboType;
			// Any combination type other than the service one selects the ultimate table kind.
			_specification = new TableSpecification
			{
				CombinationIndex = -1,
				TableType = (comboType == CombinationType.ServiceLoadCombination) ? TableKind.ServiceReactionEnvelope : TableKind.UltimateReactionEnvelope,
				AffectedItem = AffectedItemKind.Nodes,
				ResultType = ResultKind.LimitState
			};
		}

		public override TableSpecification Specification
		{
			get
			{
				return _specification;
			}
		}

		public override void Write(ITableWriterFactory wordDocument)
		{
			// Seven equal weights: the node column plus three Fz and load-combination pairs.
			var weights = new ColumnWidths(new double[7]
			{
				1.0,
				1.0,
				1.0,
				1.0,
				1.0,
				1.0,
				1.0
			});
			using (var table = wordDocument.Create(3, weights.Normalize()))
			{
				WriteHeader(table);
				WriteData(table);
				TableLayout.SetPreferredWidthPercent(table, 75f);
				table.SetColumnBorders(BorderKind.MultipleColumns, new int[] { 0, 2, 4 });
			}
		}

		public override bool IsEnabled()
		{
			// Uses the same collection choice and null/empty filter as WriteData, so the table is
			// enabled when at least one envelope has entries.
			return (from a in _comboType == CombinationType.ServiceLoadCombination ? base.Model.Results.ServiceReactionEnvelopes : base.Model.Results.UltimateReactionEnvelopes
					where a != null && a.SoilSpringsPiles.Any()
					select a).Any();
		}

		private void WriteHeader(ITableWriter wordTable)
		{
			wordTable.AlignColumns(ParagraphAlignment.Right, Array.Empty<int>());
			// The blank cell sits over the node column, and each merge spans two columns, giving 1
			// + 2 + 2 + 2 = 7 columns.
			wordTable.WriteCell(string.Empty);
			wordTable.WriteMergedCells(2, ParagraphAlignment.Center, MeldaZa.CoreAssets.Localizer.Strings.StringSoil);
			wordTable.WriteMergedCells(2, ParagraphAlignment.Center, MeldaZa.CoreAssets.Localizer.Strings.StringSprings);
			wordTable.WriteMergedCells(2, ParagraphAlignment.Center, MeldaZa.CoreAssets.Localizer.Strings.StringPiles);
			wordTable.WriteCells(MeldaZa.CoreAssets.Localizer.Strings.StringNode, "Fz(+|-)", "Ld Comb.", "Fz(+|-)", "Ld Comb.", "Fz(+|-)", "Ld Comb.");
			// The force unit appears only over the three Fz columns; the load-combination columns
			// get empty cells.
			wordTable.WriteCells(string.Empty, GetUnitSymbol(base.Units.ReactionForce), string.Empty, GetUnitSymbol(base.Units.ReactionForce), string.Empty, GetUnitSymbol(base.Units.ReactionForce), string.Empty);
		}

		private void WriteData(ITableWriter wordTable)
		{
			MeldaZa.CoreAssets.Units.Formatters.IUnitValueFormatter unitValueFormatter = base.Units.ReactionForce.DefaultUnit.UnitValueFormatter;
			var list = ((_comboType == CombinationType.ServiceLoadCombination) ? base.Model.Results.ServiceReactionEnvelopes : base.Model.Results.UltimateReactionEnvelopes);
			foreach (ReactionEnvelopesDto item in list)
			{
				if (item == null || !item.SoilSpringsPiles.Any() || !IsInNodeRange(wordTable, item.NodeId))
				{
					continue;
				}
				wordTable.WriteCell(item.NodeId);
				// Writes two rows per node, from the first and second entries of SoilSpringsPiles.
				for (int i = 0; i < 2; i++)
				{
					SoilSpringReaction reaction = item.SoilSpringsPiles.ToList()[i];
					// The node id is written once before the loop, so the second row starts with
					// an empty cell to keep seven cells per row.
					if (i == 1)
					{
						wordTable.WriteCell(string.Empty);
					}
					wordTable.WriteCell(reaction.SoilFz.HasValue ? unitValueFormatter.CreateDisplayValue((double)reaction.SoilFz.Value) : "-");
					// When Fz has a value and its combination is empty, this cell shows "-". When
					// Fz has a value, it shows the combination. When Fz is missing, the Fz cell
					// shows "-" and this cell stays empty.
					wordTable.WriteCell((reaction.SoilFz.HasValue && string.IsNullOrEmpty(reaction.SoilLdComb)) ? "-" : (reaction.SoilFz.HasValue ? reaction.SoilLdComb : string.Empty));
					wordTable.WriteCell(reaction.SpringsFz.HasValue ? unitValueFormatter.CreateDisplayValue((double)reaction.SpringsFz.Value) : "-");
					wordTable.WriteCell((reaction.SpringsFz.HasValue && string.IsNullOrEmpty(reaction.SpringsLdComb)) ? "-" : (reaction.SpringsFz.HasValue ? reaction.SpringsLdComb : string.Empty));
					wordTable.WriteCell(reaction.PileFz.HasValue ? unitValueFormatter.CreateDisplayValue((double)reaction.PileFz.Value) : "-");
					wordTable.WriteCell((reaction.PileFz.HasValue && string.IsNullOrEmpty(reaction.PileLdComb)) ? "-" : (reaction.PileFz.HasValue ? reaction.PileLdComb : string.Empty));
				}
			}
		}
	}
}
