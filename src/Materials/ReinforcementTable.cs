/*
 * Writes the reinforcement material table with its header repeated side by side NumberOfColumns
 * times, each group holding Label, fy, Es and Used. The header rows write that four-cell group
 * once per repetition, while WriteData appends four cells per reinforcement definition without
 * ending rows. After writing, Write sets the multi-column widths from the group count and a
 * preferred width of 50 per group.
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
	internal sealed class ReinforcementTable : MatsTableBase
	{
		/// <summary>
		/// Group count given by the caller; it drives the header repetitions, the widths and the
		/// preferred width.
		/// </summary>
		private readonly int numberOfColumns;

		public ReinforcementTable(MatsReportingModel model, int numberOfColumns) : base(model)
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
			// These four weights describe one group; GetWidths and GetColumnSpan receive the group
			// count.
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
				// Example: with 3 groups the preferred width is 50 × 3 = 150.
				documentTableWriter.PreferredWidth = 50f * this.NumberOfColumns;
			}
		}

		private void WriteHeaderRow(ITableWriter writer)
		{
			writer.AppendHeaderRow(ParagraphAlignment.Right, new int[0]);
			// Both header loops must run the same number of times so each name sits above its unit
			// symbol.
			for (int i = 0; i < this.NumberOfColumns; i++)
			{
				writer.AppendHeaderCells(new string[]
				{
					Strings.StringLabel,
					SymbolText.FySymbol,
					SymbolText.EsSymbol,
					Strings.StringUsed
				});
			}
			for (int j = 0; j < this.NumberOfColumns; j++)
			{
				writer.AppendHeaderCells(new string[]
				{
					string.Empty,
					this.GetUnitSymbol(Units.ReinforcementYieldStrength),
					this.GetUnitSymbol(Units.ReinforcementYoungsModulus),
					string.Empty
				});
			}
		}

		private void WriteData(ITableWriter writer)
		{
			IUnitValueFormatter yieldStrengthFormatter = base.Model.Units.ReinforcementYieldStrength.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter youngsModulusFormatter = base.Model.Units.ReinforcementYoungsModulus.DefaultUnit.UnitValueFormatter;
			foreach (ReinforcementDefinition reinforcementDefinition in base.Model.Input.ReinforcementDefinitions)
			{
				writer.AppendCells(new string[]
				{
					LabelExtensions.TruncatedText(reinforcementDefinition)
				});
				writer.AppendCells(new string[]
				{
					yieldStrengthFormatter.CreateDisplayValue(reinforcementDefinition.YieldStrength)
				});
				writer.AppendCells(new string[]
				{
					youngsModulusFormatter.CreateDisplayValue(reinforcementDefinition.YoungModulus)
				});
				// Used is built from the model's assigned reinforcement and the label.
				writer.AppendCells(new string[]
				{
					this.FormatYesNo(base.Model.AssignedDefinitions.Reinforcement, reinforcementDefinition.Label)
				});
			}
		}
	}
}
