/*
 * Writes the project header as a two-column label and value table: file name, project, design
 * code, unit system, an empty row, then date and time. Each pair switches alignment to left before
 * the label and to right before the value.
 */
using ReportFormatting;
using Reports.TableWriting;
using System;
using Alphaleonis.Win32.Filesystem;
using App.Factories;
using Aspose.Words;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace SummaryTables
{
	internal sealed class ProjectHeaderTable : MatsTableBase
	{
		public ProjectHeaderTable(MatsReportingModel model) : base(model)
		{
		}

		public override void Write(ITableWriterFactory wordDocument)
		{
			// The design code and unit system names are looked up by indexing with the model's
			// values before the table is created.
			var localization = new LocalizationFacadeImpl();
			string designCodeName = localization.AvailableDesignCodes[Model.Input.ModelInfo.DesignCode];
			string unitSystemName = localization.AvailableUnitSystems[Model.Input.ModelInfo.UnitSystem];
			DateTime userDateTime = Model.Input.ModelInfo.UserDateTime;
			string shortDateString = userDateTime.ToShortDateString();
			string shortTimeString = userDateTime.ToShortTimeString();
			// The widths 90 and 120 are passed directly, without normalizing.
			using var table = wordDocument.Create(0, new double[2] { 90.0, 120.0 });
			BorderKind.ApplyTo(table);
			table.AlignColumns(ParagraphAlignment.Left);
			table.WriteCell(Strings.StringFileName);
			table.AlignColumns(ParagraphAlignment.Right);
			// A non-blank file name is reduced to its file-name part and compacted to 50
			// characters; a blank one shows the untitled text.
			CellWriter.WriteIf(table, !string.IsNullOrWhiteSpace(Model.GeneralInfo.FileName), LayoutHelper.CompactPath(Path.GetFileName(Model.GeneralInfo.FileName), 50), Strings.StringUntitled);
			table.AlignColumns(ParagraphAlignment.Left);
			table.WriteCell(Strings.StringProject);
			table.AlignColumns(ParagraphAlignment.Right);
			// A blank project name shows "---"; otherwise it is cut to 50 characters with dots.
			table.WriteCell(string.IsNullOrWhiteSpace(Model.Input.ProjectInfo.ProjectName) ? "---" : StringExtensions.LimitWithDots(Model.Input.ProjectInfo.ProjectName, 50));
			table.AlignColumns(ParagraphAlignment.Left);
			table.WriteCell(Strings.StringCode);
			table.AlignColumns(ParagraphAlignment.Right);
			table.WriteCell(designCodeName);
			table.AlignColumns(ParagraphAlignment.Left);
			table.WriteCell(Strings.StringUnits);
			table.AlignColumns(ParagraphAlignment.Right);
			table.WriteCell(unitSystemName);
			// The empty row separates the model settings from the date and time.
			table.WriteEmptyRow();
			table.AlignColumns(ParagraphAlignment.Left);
			table.WriteCell(Strings.StringDate);
			table.AlignColumns(ParagraphAlignment.Right);
			table.WriteCell(shortDateString);
			table.AlignColumns(ParagraphAlignment.Left);
			table.WriteCell(Strings.StringTime);
			table.AlignColumns(ParagraphAlignment.Right);
			table.WriteCell(shortTimeString);
		}
	}
}
