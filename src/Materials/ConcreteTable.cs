/*
 * Writes the concrete material table: two header rows, names then unit symbols, and one row of
 * seven cells per concrete definition in the model input. Four numeric properties are each
 * formatted with the formatter of the unit shown above them. The Precast column is always present;
 * its cells hold Yes or No only under the two design codes tested in WriteData and "-" otherwise.
 * Write fits the table to width 70, wider than the 50 used by the other fitted tables here.
 */
using Aspose.Words;
using Reports.TableWriting;
using ReportFormatting;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units.Formatters;

namespace Materials
{
	internal sealed class ConcreteTable : MatsTableBase
	{
		public ConcreteTable(MatsReportingModel model) : base(model)
		{
		}

		public override void Write(ITableWriterFactory writer)
		{
			// The first, wider weight is for the Label column and the last for Used.
			ColumnWidths columnWidths = new ColumnWidths(new double[]
			{
				5.0,
				3.0,
				3.0,
				3.0,
				3.0,
				3.0,
				4.0
			});
			using (ITableWriter documentTableWriter = writer.Create(2, columnWidths.GetWidths()))
			{
				this.WriteHeaderRow(documentTableWriter, LayoutOptions.IsPrecastVisible(writer));
				this.WriteData(documentTableWriter);
				TableLayout.FitToWidth(documentTableWriter, 70f);
			}
		}

		private void WriteHeaderRow(ITableWriter writer, bool includePrecast)
		{
			writer.AppendHeaderRow(ParagraphAlignment.Right, new int[0]);
			writer.AppendHeaderCells(new string[]
			{
				Strings.StringLabel,
				SymbolText.fPrimc,
				SymbolText.WcSymbol,
				SymbolText.EcSymbol,
				SymbolText.PoissonSymbol,
				Strings.StringPrecast,
				Strings.StringUsed
			});
			writer.AppendHeaderCells(new string[]
			{
				string.Empty,
				this.GetUnitSymbol(Units.ConcreteCompressiveStrength),
				this.GetUnitSymbol(Units.ConcreteDensityAndUnitWeight),
				this.GetUnitSymbol(Units.ConcreteYoungsModulus),
				this.GetUnitSymbol(Units.ConcretePoissonRatio),
				string.Empty,
				string.Empty
			});
		}

		private void WriteData(ITableWriter writer)
		{
			// The four formatters are read once before the loop and reused for every row.
			IUnitValueFormatter strengthFormatter = base.Model.Units.ConcreteCompressiveStrength.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter densityFormatter = base.Model.Units.ConcreteDensityAndUnitWeight.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter youngsModulusFormatter = base.Model.Units.ConcreteYoungsModulus.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter poissonRatioFormatter = base.Model.Units.ConcretePoissonRatio.DefaultUnit.UnitValueFormatter;
			foreach (ConcreteDefinition concreteDefinition in base.Model.Input.ConcreteDefinitions)
			{
				writer.AppendCells(new string[]
				{
					LabelExtensions.TruncatedText(concreteDefinition)
				});
				writer.AppendCells(new string[]
				{
					strengthFormatter.CreateDisplayValue(concreteDefinition.CompressiveStrength)
				});
				writer.AppendCells(new string[]
				{
					densityFormatter.CreateDisplayValue(concreteDefinition.DensityAndUnitWeight)
				});
				writer.AppendCells(new string[]
				{
					youngsModulusFormatter.CreateDisplayValue(concreteDefinition.YoungModulus)
				});
				writer.AppendCells(new string[]
				{
					poissonRatioFormatter.CreateDisplayValue(concreteDefinition.PoissonRatio)
				});
				// The design code is read from the model info on every row; it does not change
				// between rows, so every row of one report takes the same branch.
				if (base.Model.Input.ModelInfo.DesignCode == DesignCodeId.CSAA23314 || base.Model.Input.ModelInfo.DesignCode == DesignCodeId.CSAA23304)
				{
					CellWriter.AppendConditional(writer, concreteDefinition.IsPrecast, Strings.StringYes, Strings.StringNo);
				}
				else
				{
					// The "-" placeholder keeps the row at seven cells when the design code is
					// neither of the two above.
					writer.AppendCells(new string[]
					{
						"-"
					});
				}
				// Used is built from the model's assigned concrete definitions and the label.
				writer.AppendCells(new string[]
				{
					this.FormatYesNo(base.Model.AssignedDefinitions.Concrete, concreteDefinition.Label)
				});
			}
		}
	}
}
