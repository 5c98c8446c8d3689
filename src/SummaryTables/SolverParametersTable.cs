/*
 * Writes the solver parameters as rows of three cells: label, value and unit. All values are read
 * from the solver parameters first. Displacements go through the displacement formatter and take
 * its unit symbol, the two ratios use NumberFormatter with G and a "%" cell, and the iteration
 * count is written plainly. The reinforcement row is laid out differently for paged documents. For
 * wide format, the table is then switched to a fixed layout with a forced preferred width.
 */
using Aspose.Words;
using ReportFormatting;
using Deformatting;
using Reports.TableWriting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace SummaryTables
{
	internal sealed class SolverParametersTable : MatsTableBase
	{
		public SolverParametersTable(MatsReportingModel model) : base(model)
		{
		}

		public override void Write(ITableWriterFactory wordDocument)
		{
			int maximumNumberOfIterations = Model.Input.SolverParameters.MaximumNumberOfIterations;
			double maximumAllowedServiceDisplacement = Model.Input.SolverParameters.MaximumAllowedServiceDisplacement;
			double minimumRatioOfSoilContactAreaInitialSoilSupportedArea = Model.Input.SolverParameters.MinimumRatioOfSoilContactAreaInitialSoilSupportedArea;
			double minimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles = Model.Input.SolverParameters.MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles;
			double matUpliftOccursForPositiveNodalDisplacementExceeding = Model.Input.SolverParameters.MatUpliftOccursForPositiveNodalDisplacementExceeding;
			ComputeRequiredReinforcementBasedOn computeRequiredReinforcementBasedOn = Model.Input.SolverParameters.ComputeRequiredReinforcementBasedOn;
			double[] wideWidths = new double[3] { 120.0, 140.0, 20.0 };
			double[] narrowWidths = new double[3] { 120.0, 60.0, 20.0 };
			// When IsWideFormat is true, the array with the 60-unit value column is used;
			// otherwise the value column gets 140.
			double[] weights = (LayoutOptions.IsWideFormat(wordDocument) ? narrowWidths : wideWidths);
			using (var table = wordDocument.Create(0, weights))
			{
				BorderKind.ApplyTo(table);
				// Label and unit columns (0 and 2) align left, and the value column (1) aligns
				// right.
				table.AlignColumns(ParagraphAlignment.Left, 0, 2);
				table.AlignColumns(ParagraphAlignment.Right, 1);
				var iUnitValueFormatter = Units.DisplacementTranslation.DefaultUnit.UnitValueFormatter;
				table.WriteCell(Strings.StringMaximumNumberOfIterations);
				table.WriteCell(maximumNumberOfIterations.ToString());
				table.WriteCell(string.Empty);
				table.WriteCell(Strings.StringMaximumAllowedServiceDisplacement);
				table.WriteCell(iUnitValueFormatter.CreateDisplayValue(maximumAllowedServiceDisplacement));
				table.WriteCell(GetUnitSymbol(Units.DisplacementTranslation));
				table.WriteCell(Strings.StringMinimumRatioOfSoilContactAreaInitialSoilSupportedArea);
				// The ratio is printed as stored and only gets a "%" cell beside it; no scaling is
				// applied.
				table.WriteCell(NumberFormatter.Format(minimumRatioOfSoilContactAreaInitialSoilSupportedArea, NativeNumberFormat.G));
				table.WriteCell("%");
				table.WriteCell(Strings.StringMinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles);
				table.WriteCell(NumberFormatter.Format(minimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles, NativeNumberFormat.G));
				table.WriteCell("%");
				table.WriteCell(Strings.StringDisplacementLimitOfUplift);
				table.WriteCell(iUnitValueFormatter.CreateDisplayValue(matUpliftOccursForPositiveNodalDisplacementExceeding));
				table.WriteCell(GetUnitSymbol(Units.DisplacementTranslation));
				if (LayoutOptions.IsPagedDocument(table))
				{
					// In a paged document the spaced label and the value go in one WriteCell call,
					// followed by two empty cells. Otherwise label, value and an empty unit cell
					// are written separately.
					table.WriteCell(StringExtensions.Space(Strings.StringComputeRequiredReinforcementBasedOn), FormatRequiredReinforcementAvMaxMoment(computeRequiredReinforcementBasedOn));
					table.WriteCells(string.Empty, string.Empty);
				}
				else
				{
					table.WriteCell(Strings.StringComputeRequiredReinforcementBasedOn);
					table.WriteCell(FormatRequiredReinforcementAvMaxMoment(computeRequiredReinforcementBasedOn));
					table.WriteCell(string.Empty);
				}
				if (LayoutOptions.IsWideFormat(table))
				{
					// When the writer is both IWidthForceable and WorksheetTableWriter, the second
					// block runs last, so the preferred width ends at 95, not 80.
					table.AutoSizeMode = AutoSizeMode.Fixed;
					if (table is IWidthForceable widthForceable)
					{
						widthForceable.ForcePreferredWidth = true;
						table.PreferredWidth = 80f;
					}
					if (table is WorksheetTableWriter worksheetWriter)
					{
						worksheetWriter.ForcePreferredWidth = true;
						table.PreferredWidth = 95f;
					}
				}
			}
		}

		/// <summary>
		/// Only the two listed options get localized text; any other value gives an empty cell.
		/// </summary>
		private string FormatRequiredReinforcementAvMaxMoment(ComputeRequiredReinforcementBasedOn reinforcementBasedOn)
		{
			return reinforcementBasedOn switch
			{
				ComputeRequiredReinforcementBasedOn.MaximumMomentWithinAnElement => Strings.StringMaximumMomentWithinAnElement, 
				ComputeRequiredReinforcementBasedOn.AverageMomentWithinAnElement => Strings.StringAverageMomentWithinAnElement, 
				_ => string.Empty, 
			};
		}
	}
}
