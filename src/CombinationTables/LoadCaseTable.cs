/*
 * Writes the load case table of a report: one row of four cells per load case definition in the
 * model input, giving its case, type label, label text and whether the model holds loads for that
 * case. Write opens a table writer, appends the header row before the data rows and then fits the
 * table to width 50. GetExcludedFields supplies a separate note about self weight.
 */
using System.Collections.Generic;
using Reports.TableWriting;
using ReportFormatting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace CombinationTables
{
	internal sealed class LoadCaseTable : MatsTableBase
	{
		public LoadCaseTable(MatsReportingModel model) : base(model)
		{
		}

		public override void Write(ITableWriterFactory writer)
		{
			ColumnWidths columnWidths = new ColumnWidths(new double[]
			{
				1.0,
				1.0,
				1.0,
				1.0
			});
			using (ITableWriter documentTableWriter = writer.Create(1, columnWidths.GetWidths()))
			{
				this.WriteHeaderRow(documentTableWriter);
				this.WriteData(documentTableWriter);
				TableLayout.FitToWidth(documentTableWriter, 50f);
			}
		}

		public override IEnumerable<string> GetExcludedFields()
		{
			// The self-weight flag comes from the first load case definition only; an empty list
			// and a null first entry both end as false, so the note then takes the "not included"
			// string.
			bool? flag = (base.Model.Input.LoadCaseDefinitions.Count > 0) ? base.Model.Input.LoadCaseDefinitions[0]?.IsSelfWeightIncluded : new bool?(false);
			return new string[]
			{
				"NOTE: " + (flag.GetValueOrDefault() ? Strings.StringSelfWeightIsIncludedUnderCaseA.Dot() : Strings.StringSelfWeightIsNotIncludedUnderCaseA.Dot())
			};
		}

		private void WriteHeaderRow(ITableWriter writer)
		{
			writer.AppendCells(new string[]
			{
				Strings.StringCase
			});
			writer.AppendCells(new string[]
			{
				Strings.StringType
			});
			writer.AppendCells(new string[]
			{
				Strings.StringCaseLabel
			});
			writer.AppendHeaderCells(new string[]
			{
				Strings.StringLoadDefined + "?"
			});
		}

		private void WriteData(ITableWriter writer)
		{
			foreach (LoadCaseDefinition loadCaseDefinition in base.Model.Input.LoadCaseDefinitions)
			{
				string fullLabel = LabelExtensions.TruncatedText(loadCaseDefinition);
				writer.AppendCells(new string[]
				{
					loadCaseDefinition.Case
				});
				writer.AppendCells(new string[]
				{
					EnumLabels.LoadCaseTypeLabel(loadCaseDefinition.LoadCaseType)
				});
				// A null or empty truncated label is shown as "-" so the cell is never blank.
				writer.AppendCells(new string[]
				{
					string.IsNullOrEmpty(fullLabel) ? "-" : fullLabel
				});
				CellWriter.AppendConditional(writer, base.Model.HasLoadsForCase(loadCaseDefinition.Case), Strings.StringYes, Strings.StringNo);
			}
		}
	}
}
