/*
 * Writes the pile spring table: two header rows, names then unit symbols, and one row of seven
 * cells per pile definition in the model input, matching the seven width weights. Only the spring
 * constant and Young's modulus columns carry units; the other cells are labels or text. Unlike
 * some other tables here, Write does not fit the table to a width after writing.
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
	internal sealed class PileSpringTable : MatsTableBase
	{
		public PileSpringTable(MatsReportingModel model) : base(model)
		{
		}

		public override void Write(ITableWriterFactory writer)
		{
			ColumnWidths columnWidths = new ColumnWidths(new double[]
			{
				3.0,
				4.0,
				3.0,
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
				Strings.StringType,
				SymbolText.KpSymbol,
				Strings.StringMaterial,
				SymbolText.ESymbol,
				Strings.StringSoil,
				Strings.StringAssigned
			});
			// The E header takes its unit from the pile Young's modulus, matching the unit the
			// values are formatted with.
			writer.AppendHeaderCells(new string[]
			{
				string.Empty,
				string.Empty,
				this.GetUnitSymbol(Units.PilesSpringConstant),
				string.Empty,
				this.GetUnitSymbol(Units.PilesYoungModulus),
				string.Empty,
				string.Empty
			});
		}

		private void WriteData(ITableWriter writer)
		{
			// Both formatters are read once from the model units and reused for every pile row, so
			// each value is formatted in the unit whose symbol heads its column.
			IUnitValueFormatter springConstantFormatter = base.Model.Units.PilesSpringConstant.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter youngModulusFormatter = base.Model.Units.PilesYoungModulus.DefaultUnit.UnitValueFormatter;
			foreach (PileDefinition pileDefinition in base.Model.Input.PileDefinitions)
			{
				writer.AppendCells(new string[]
				{
					LabelExtensions.TruncatedText(pileDefinition)
				});
				writer.AppendCells(new string[]
				{
					EnumLabels.PileTypeLabel(pileDefinition.Type)
				});
				writer.AppendCells(new string[]
				{
					springConstantFormatter.CreateDisplayValue(pileDefinition.SpringConstant)
				});
				writer.AppendCells(new string[]
				{
					EnumLabels.PileMaterialTypeLabel(pileDefinition.PileMaterial)
				});
				writer.AppendCells(new string[]
				{
					youngModulusFormatter.CreateDisplayValue(pileDefinition.YoungModulus)
				});
				// The soil cell is the truncated text of the pile's Soil member.
				writer.AppendCells(new string[]
				{
					LabelExtensions.TruncatedText(pileDefinition.Soil)
				});
				// The Assigned cell is built from the model's assigned piles and the pile label.
				writer.AppendCells(new string[]
				{
					this.FormatYesNo(base.Model.AssignedDefinitions.Piles, pileDefinition.Label)
				});
			}
		}
	}
}
