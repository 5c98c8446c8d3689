/*
 * Writes the slab definition table: two header rows and one row of seven cells per slab definition
 * in the model input. Only thickness has a unit, so the unit row is empty except under Thickness.
 * Each row carries the slab's label, formatted thickness, its soil, concrete, reinforcement and
 * design parameters text, and an assigned flag.
 */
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
	internal sealed class SlabTable : MatsTableBase
	{
		public SlabTable(MatsReportingModel model) : base(model)
		{
		}

		public override void Write(ITableWriterFactory writer)
		{
			// All seven columns get the same width weight.
			ColumnWidths columnWidths = new ColumnWidths(new double[]
			{
				3.0,
				3.0,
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
				Strings.StringThickness,
				Strings.StringSoil,
				Strings.StringConcrete,
				Strings.StringReinforcement,
				Strings.StringDesignParameters,
				Strings.StringAssigned
			});
			writer.AppendHeaderCells(new string[]
			{
				string.Empty,
				this.GetUnitSymbol(Units.SlabThickness),
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			});
		}

		private void WriteData(ITableWriter writer)
		{
			// The thickness formatter is read once and reused for every row.
			IUnitValueFormatter unitValueFormatter = base.Model.Units.SlabThickness.DefaultUnit.UnitValueFormatter;
			foreach (SlabDefinition slabDefinition in base.Model.Input.SlabDefinitions)
			{
				writer.AppendCells(new string[]
				{
					LabelExtensions.TruncatedText(slabDefinition)
				});
				writer.AppendCells(new string[]
				{
					unitValueFormatter.CreateDisplayValue(slabDefinition.Thickness)
				});
				// Each of these four texts falls back to Strings.StringHyphenNoneHyphen when null
				// or empty, so a missing entry never leaves a blank cell.
				CellWriter.AppendConditional(writer, string.IsNullOrEmpty(slabDefinition.Soil), Strings.StringHyphenNoneHyphen, slabDefinition.Soil);
				CellWriter.AppendConditional(writer, string.IsNullOrEmpty(slabDefinition.Concrete), Strings.StringHyphenNoneHyphen, slabDefinition.Concrete);
				CellWriter.AppendConditional(writer, string.IsNullOrEmpty(slabDefinition.Reinforcement), Strings.StringHyphenNoneHyphen, slabDefinition.Reinforcement);
				CellWriter.AppendConditional(writer, string.IsNullOrEmpty(slabDefinition.DesignParameters), Strings.StringHyphenNoneHyphen, slabDefinition.DesignParameters);
				// The Assigned cell is built from the model's assigned slabs and the slab label.
				writer.AppendCells(new string[]
				{
					this.FormatYesNo(base.Model.AssignedDefinitions.Slabs, slabDefinition.Label)
				});
			}
		}
	}
}
