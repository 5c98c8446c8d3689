/*
 * Writes the design parameters table: two header rows, names then unit symbols, and one row of
 * seven cells per design parameters definition in the model input. The five numeric columns, the
 * four reinforcement layers and the minimum ratio, are each formatted with the formatter of the
 * same unit whose symbol heads that column, so header and values stay consistent. Write emits
 * headers before data and sets no width afterwards.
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

namespace Materials
{
	internal sealed class DesignParametersTable : MatsTableBase
	{
		public DesignParametersTable(MatsReportingModel model) : base(model)
		{
		}

		public override void Write(ITableWriterFactory writer)
		{
			// Seven equal weights, one for each cell a row receives.
			ColumnWidths columnWidths = new ColumnWidths(new double[]
			{
				4.0,
				4.0,
				4.0,
				4.0,
				4.0,
				4.0,
				4.0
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
				Strings.StringTopLayerX,
				Strings.StringTopLayerY,
				Strings.StringBotLayerX,
				Strings.StringBotLayerY,
				Strings.StringMinReinfRatio,
				Strings.StringUsed
			});
			// The entries of this unit row line up with the names above, with no unit under Label
			// and Used.
			writer.AppendHeaderCells(new string[]
			{
				string.Empty,
				this.GetUnitSymbol(Units.DesignParametersTopLayerX),
				this.GetUnitSymbol(Units.DesignParametersTopLayerY),
				this.GetUnitSymbol(Units.DesignParametersBottomLayerX),
				this.GetUnitSymbol(Units.DesignParametersBottomLayerY),
				this.GetUnitSymbol(Units.DesignParametersReinforcementRatio),
				string.Empty
			});
		}

		private void WriteData(ITableWriter writer)
		{
			// Each formatter is taken once from the model units; the header symbol and the
			// formatter for a column come from the same unit entry and must be changed together to
			// stay in step.
			IUnitValueFormatter topXFormatter = base.Model.Units.DesignParametersTopLayerX.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter topYFormatter = base.Model.Units.DesignParametersTopLayerY.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter bottomXFormatter = base.Model.Units.DesignParametersBottomLayerX.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter bottomYFormatter = base.Model.Units.DesignParametersBottomLayerY.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter ratioFormatter = base.Model.Units.DesignParametersReinforcementRatio.DefaultUnit.UnitValueFormatter;
			foreach (DesignParametersDefinition designParametersDefinition in base.Model.Input.DesignParametersDefinitions)
			{
				writer.AppendCells(new string[]
				{
					LabelExtensions.TruncatedText(designParametersDefinition)
				});
				writer.AppendCells(new string[]
				{
					topXFormatter.CreateDisplayValue(designParametersDefinition.TopLayerX)
				});
				writer.AppendCells(new string[]
				{
					topYFormatter.CreateDisplayValue(designParametersDefinition.TopLayerY)
				});
				writer.AppendCells(new string[]
				{
					bottomXFormatter.CreateDisplayValue(designParametersDefinition.BottomLayerX)
				});
				writer.AppendCells(new string[]
				{
					bottomYFormatter.CreateDisplayValue(designParametersDefinition.BottomLayerY)
				});
				// The Ratio member fills the minimum reinforcement ratio column.
				writer.AppendCells(new string[]
				{
					ratioFormatter.CreateDisplayValue(designParametersDefinition.Ratio)
				});
				// Used is built from the model's assigned design parameters and the definition's
				// label.
				writer.AppendCells(new string[]
				{
					this.FormatYesNo(base.Model.AssignedDefinitions.DesignParameters, designParametersDefinition.Label)
				});
			}
		}
	}
}
