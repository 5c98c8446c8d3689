/*
 * Writes the pile geometry table: two header rows, names then unit symbols, and one row of seven
 * cells per pile definition in the model input. Each row always holds seven cells; dimensions that
 * do not apply to the pile type are written as empty cells so later columns stay aligned under
 * their headers. Write emits headers before data and does not fit the table to a width.
 */
using System;
using Aspose.Words;
using Reports.TableWriting;
using ReportFormatting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units.Formatters;

namespace Elements
{
	internal sealed class PileTable : MatsTableBase
	{
		public PileTable(MatsReportingModel model) : base(model)
		{
		}

		public override void Write(ITableWriterFactory writer)
		{
			// The wider third weight belongs to the Embedment column.
			ColumnWidths columnWidths = new ColumnWidths(new double[]
			{
				3.0,
				3.0,
				4.0,
				3.0,
				3.0,
				3.0,
				3.0
			});
			using (ITableWriter documentTableWriter = writer.Create(2, columnWidths.GetWidths()))
			{
				this.WriteHeaderRow(documentTableWriter);
				this.WriteData(documentTableWriter);
			}
		}

		private void WriteHeaderRow(ITableWriter writer)
		{
			writer.AppendHeaderRow(ParagraphAlignment.Right, new int[0]);
			writer.AppendHeaderCells(new string[]
			{
				Strings.StringLabel,
				Strings.StringLength,
				Strings.StringEmbedment,
				SymbolText.DSymbol,
				SymbolText.BSymbol,
				SymbolText.FlangeThicknessSymbol,
				SymbolText.TwSymbol
			});
			// All four section dimensions share the PilesDimensions unit symbol.
			writer.AppendHeaderCells(new string[]
			{
				string.Empty,
				this.GetUnitSymbol(Units.PilesLength),
				this.GetUnitSymbol(Units.PilesEmbedment),
				this.GetUnitSymbol(Units.PilesDimensions),
				this.GetUnitSymbol(Units.PilesDimensions),
				this.GetUnitSymbol(Units.PilesDimensions),
				this.GetUnitSymbol(Units.PilesDimensions)
			});
		}

		private void WriteData(ITableWriter writer)
		{
			// Length uses the PilesLength formatter, matching its header unit; embedment and the
			// dimensions use the PilesDimensions formatter.
			IUnitValueFormatter lengthFormatter = base.Model.Units.PilesLength.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter dimensionFormatter = base.Model.Units.PilesDimensions.DefaultUnit.UnitValueFormatter;
			foreach (PileDefinition pileDefinition in base.Model.Input.PileDefinitions)
			{
				// hasNoDimensionB is set for round and square piles, which have no B dimension;
				// isHType is set for the two H types, which alone show the flange and web cells.
				bool hasNoDimensionB = pileDefinition.Type == PileType.Round || pileDefinition.Type == PileType.Square;
				bool isHType = pileDefinition.Type == PileType.HType1 || pileDefinition.Type == PileType.HType2;
				writer.AppendCells(new string[]
				{
					LabelExtensions.TruncatedText(pileDefinition)
				});
				writer.AppendCells(new string[]
				{
					lengthFormatter.CreateDisplayValue(pileDefinition.Length)
				});
				writer.AppendCells(new string[]
				{
					dimensionFormatter.CreateDisplayValue(pileDefinition.Embedment)
				});
				// Dimension A is written for every pile type.
				writer.AppendCells(new string[]
				{
					dimensionFormatter.CreateDisplayValue(pileDefinition.DimensionA)
				});
				// Example: a Round pile writes label, length, embedment and A, then three empty
				// cells; an HType1 pile writes all seven values; a pile of any other type writes A
				// and B, then two empty cells.
				CellWriter.AppendConditional(writer, !hasNoDimensionB, dimensionFormatter.CreateDisplayValue(pileDefinition.DimensionB), string.Empty);
				CellWriter.AppendConditional(writer, isHType, dimensionFormatter.CreateDisplayValue(pileDefinition.DimensionC), string.Empty);
				CellWriter.AppendConditional(writer, isHType, dimensionFormatter.CreateDisplayValue(pileDefinition.DimensionD), string.Empty);
			}
		}
	}
}
