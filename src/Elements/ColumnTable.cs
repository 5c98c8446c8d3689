/*
 * Writes the column definition table: two header rows, names then unit symbols, and one row of
 * five cells per column definition in the model input. Write creates the writer, writes the
 * headers before the data and fits the table to width 50; the five width weights match the five
 * cells each row gets.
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
	internal sealed class ColumnTable : MatsTableBase
	{
		public ColumnTable(MatsReportingModel model) : base(model)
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
				4.0
			});
			using (ITableWriter documentTableWriter = writer.Create(2, columnWidths.GetWidths()))
			{
				this.WriteHeaderRow(documentTableWriter);
				this.WriteData(documentTableWriter);
				TableLayout.FitToWidth(documentTableWriter, 50f);
			}
		}

		private void WriteHeaderRow(ITableWriter writer)
		{
			writer.AppendHeaderRow(ParagraphAlignment.Right, new int[0]);
			writer.AppendHeaderCells(new string[]
			{
				Strings.StringLabel,
				Strings.StringType,
				SymbolText.DSymbol,
				SymbolText.BSymbol,
				Strings.StringAssigned
			});
			// Both dimension units are labelled separately, and WriteData formats each value with
			// the formatter of its own dimension.
			writer.AppendHeaderCells(new string[]
			{
				string.Empty,
				string.Empty,
				this.GetUnitSymbol(Units.ColumnYDim),
				this.GetUnitSymbol(Units.ColumnXDim),
				string.Empty
			});
		}

		private void WriteData(ITableWriter writer)
		{
			// The X formatter is read once before the loop; the Y formatter is looked up inside
			// the loop on every row.
			IUnitValueFormatter unitValueFormatter = base.Model.Units.ColumnXDim.DefaultUnit.UnitValueFormatter;
			foreach (ColumnDefinition columnDefinition in base.Model.Input.ColumnDefinitions)
			{
				writer.AppendCells(new string[]
				{
					LabelExtensions.TruncatedText(columnDefinition)
				});
				writer.AppendCells(new string[]
				{
					EnumLabels.ColumnTypeLabel(columnDefinition.Type)
				});
				writer.AppendCells(new string[]
				{
					base.Model.Units.ColumnYDim.DefaultUnit.UnitValueFormatter.CreateDisplayValue(columnDefinition.YDimension)
				});
				// Only rectangular columns get a B value; every other type gets an empty cell so
				// the row keeps its five cells.
				CellWriter.AppendConditional(writer, columnDefinition.Type == ColumnType.Rectangle, unitValueFormatter.CreateDisplayValue(columnDefinition.XDimension), string.Empty);
				// The Assigned cell is built from the model's assigned column definitions and this
				// label.
				writer.AppendCells(new string[]
				{
					this.FormatYesNo(base.Model.AssignedDefinitions.Columns, columnDefinition.Label)
				});
			}
		}
	}
}
