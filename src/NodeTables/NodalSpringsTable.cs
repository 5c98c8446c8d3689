/*
 * Lists nodal spring definitions in input order, with three cells each: truncated label, spring
 * constant in the default unit, and whether the definition is assigned. The layout repeats these
 * three columns NumberOfColumns times side by side. The header writes its label row and unit row
 * once per group. WriteData writes three cells per definition and never starts a row itself.
 */
using Reports.TableWriting;
using System;
using Aspose.Words;
using ReportFormatting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.Formatters;

namespace NodeTables
{
	internal sealed class NodalSpringsTable : MatsTableBase
	{
		private readonly int _numberOfColumns;

		public int NumberOfColumns => _numberOfColumns;

		public NodalSpringsTable(MatsReportingModel model, int numberOfColumns) : base(model)
		{
			_numberOfColumns = numberOfColumns;
		}

		public override void Write(ITableWriterFactory wordDocument)
		{
			var weights = new ColumnWidths(new double[] { 1.0, 1.0, 1.0 });
			// The three base weights describe one group; the group count is passed to both
			// Normalize and GetColumnSpan.
			double[] array = weights.Normalize(NumberOfColumns);
			using (var table = wordDocument.Create(2, array))
			{
				WriteHeader(table);
				WriteData(table);
				table.SetColumnBorders(BorderKind.MultipleColumns, weights.GetColumnSpan(NumberOfColumns));
				if (LayoutOptions.IsWideFormat(table))
				{
					// The preferred width grows by 40 per group, for example 2 groups give 80.
					TableLayout.SetPreferredWidthPercent(table, 40 * NumberOfColumns);
				}
			}
		}

		private void WriteHeader(ITableWriter wordTable)
		{
			wordTable.AlignColumns(ParagraphAlignment.Right, Array.Empty<int>());
			// Each header row holds three cells per group, repeated so every group gets its own
			// labels and units.
			for (int i = 0; i < NumberOfColumns; i++)
			{
				wordTable.WriteCells(Strings.StringLabel, SymbolText.KnsSymbol, Strings.StringAssigned);
			}
			for (int j = 0; j < NumberOfColumns; j++)
			{
				wordTable.WriteCells(string.Empty, GetUnitSymbol(Units.NodalSpringsSpringConstant), string.Empty);
			}
		}

		private void WriteData(ITableWriter wordTable)
		{
			IUnitValueFormatter unitValueFormatter = Model.Units.NodalSpringsSpringConstant.DefaultUnit.UnitValueFormatter;
			foreach (NodalSpringDefinition nodalSpringDefinition in Model.Input.NodalSpringDefinitions)
			{
				wordTable.WriteCell(LabelExtensions.TruncatedText(nodalSpringDefinition));
				wordTable.WriteCell(unitValueFormatter.CreateDisplayValue(nodalSpringDefinition.SpringConstant));
				// FormatYesNo gets the assigned nodal springs and this definition's label.
				wordTable.WriteCell(FormatYesNo(Model.AssignedDefinitions.NodalSprings, nodalSpringDefinition.Label));
			}
		}
	}
}
