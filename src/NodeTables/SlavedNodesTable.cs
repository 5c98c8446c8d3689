/*
 * Lists slaved node definitions in input order: truncated label, degree-of-freedom label and
 * whether the definition is assigned. The three columns repeat NumberOfColumns times side by side,
 * as in the nodal springs table. The header here has only a label row and no unit row, and Create
 * is given 1 instead of 2.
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
	internal sealed class SlavedNodesTable : MatsTableBase
	{
		private readonly int _numberOfColumns;

		public int NumberOfColumns => _numberOfColumns;

		public SlavedNodesTable(MatsReportingModel model, int numberOfColumns) : base(model)
		{
			_numberOfColumns = numberOfColumns;
		}

		public override void Write(ITableWriterFactory wordDocument)
		{
			var weights = new ColumnWidths(new double[] { 1.0, 1.0, 1.0 });
			double[] array = weights.Normalize(NumberOfColumns);
			using (var table = wordDocument.Create(1, array))
			{
				WriteHeader(table);
				WriteData(table);
				table.SetColumnBorders(BorderKind.MultipleColumns, weights.GetColumnSpan(NumberOfColumns));
				if (LayoutOptions.IsWideFormat(table))
				{
					// The preferred width grows by 40 per group, for example 3 groups give 120.
					TableLayout.SetPreferredWidthPercent(table, 40 * NumberOfColumns);
				}
			}
		}

		private void WriteHeader(ITableWriter wordTable)
		{
			wordTable.AlignColumns(ParagraphAlignment.Right, Array.Empty<int>());
			for (int i = 0; i < NumberOfColumns; i++)
			{
				wordTable.WriteCells(Strings.StringLabel, Strings.StringDOF, Strings.StringAssigned);
			}
		}

		private void WriteData(ITableWriter wordTable)
		{
			foreach (SlavedNodeDefinition slavedNodeDefinition in Model.Input.SlavedNodeDefinitions)
			{
				wordTable.WriteCell(LabelExtensions.TruncatedText(slavedNodeDefinition));
				// The Slave value is shown through EnumLabels rather than as a raw value.
				wordTable.WriteCell(EnumLabels.DegreeOfFreedomLabel(slavedNodeDefinition.Slave));
				wordTable.WriteCell(FormatYesNo(Model.AssignedDefinitions.SlavedNodes, slavedNodeDefinition.Label));
			}
		}
	}
}
