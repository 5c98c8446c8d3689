/*
 * Writes the soil material table with a four-cell group of Label, ks, qa and Used repeated side by
 * side NumberOfColumns times in both header rows. WriteData appends four cells per soil definition
 * without ending rows. Write calls the header before the data even though WriteData is declared
 * first, then sets multi-column widths from the group count and a preferred width of 50 per group.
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
	internal sealed class SoilTable : MatsTableBase
	{
		/// <summary>
		/// Group count fixed at construction; it drives header repetitions, widths and the
		/// preferred width.
		/// </summary>
		private readonly int numberOfColumns;

		public SoilTable(MatsReportingModel model, int numberOfColumns) : base(model)
		{
			this.numberOfColumns = numberOfColumns;
		}

		public int NumberOfColumns
		{
			get
			{
				return this.numberOfColumns;
			}
		}

		public override void Write(ITableWriterFactory writer)
		{
			ColumnWidths columnWidths = new ColumnWidths(new double[]
			{
				8.0,
				15.0,
				15.0,
				15.0
			});
			double[] tableColumnWidths = columnWidths.GetWidths(this.NumberOfColumns);
			using (ITableWriter documentTableWriter = writer.Create(2, tableColumnWidths))
			{
				this.WriteHeaderRow(documentTableWriter);
				this.WriteData(documentTableWriter);
				documentTableWriter.SetColumnsWidth(BorderKind.MultipleColumns, columnWidths.GetColumnSpan(this.NumberOfColumns));
				// Example: with 2 groups the preferred width is 50 × 2 = 100.
				documentTableWriter.PreferredWidth = 50f * this.NumberOfColumns;
			}
		}

		private void WriteData(ITableWriter writer)
		{
			// The two formatters match the ks and qa unit symbols written in the header.
			IUnitValueFormatter subgradeModulusFormatter = base.Model.Units.SoilSubgradeModulus.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter allowablePressureFormatter = base.Model.Units.SoilAllowablePressure.DefaultUnit.UnitValueFormatter;
			foreach (SoilDefinition soilDefinition in base.Model.Input.SoilDefinitions)
			{
				writer.AppendCells(new string[]
				{
					LabelExtensions.TruncatedText(soilDefinition)
				});
				writer.AppendCells(new string[]
				{
					subgradeModulusFormatter.CreateDisplayValue(soilDefinition.SubgradeModulus)
				});
				writer.AppendCells(new string[]
				{
					allowablePressureFormatter.CreateDisplayValue(soilDefinition.AllowablePressure)
				});
				// Used is built from the model's assigned soils and the label.
				writer.AppendCells(new string[]
				{
					this.FormatYesNo(base.Model.AssignedDefinitions.Soil, soilDefinition.Label)
				});
			}
		}

		private void WriteHeaderRow(ITableWriter writer)
		{
			writer.AppendHeaderRow(ParagraphAlignment.Right, new int[0]);
			for (int i = 0; i < this.NumberOfColumns; i++)
			{
				writer.AppendHeaderCells(new string[]
				{
					Strings.StringLabel,
					SymbolText.KsSymbol,
					SymbolText.QaSymbol,
					Strings.StringUsed
				});
			}
			// This loop must run as many times as the one above so every unit symbol sits under
			// its name.
			for (int j = 0; j < this.NumberOfColumns; j++)
			{
				writer.AppendHeaderCells(new string[]
				{
					string.Empty,
					this.GetUnitSymbol(Units.SoilSubgradeModulus),
					this.GetUnitSymbol(Units.SoilAllowablePressure),
					""
				});
			}
		}
	}
}
