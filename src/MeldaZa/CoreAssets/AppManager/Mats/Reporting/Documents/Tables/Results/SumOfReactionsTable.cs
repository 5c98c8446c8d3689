/*
 * Writes a summary of reaction sums by support type for one load combination, followed by total
 * reactions and total loads, plus a note giving the centre of gravity the moments are taken about.
 * The constructor stores the combination kind and index. GetDtos resolves them to a result
 * collection that both WriteData and GetExcludedFields read, so the rows and the note come from
 * the same combination. Write lays out four columns, writes two header rows, then seven data rows.
 */
using Reports.TableWriting;
using Aspose.Words;
using Io;
using ReportFormatting;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units.Formatters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.Results
{

    /// TABLE: SumofReactions

    internal sealed class SumOfReactionsTable : SpecificationTableBase
    {
        /// <summary>
        /// The combination kind and index are kept so GetDtos can resolve the collection again on
        /// each call from Write or GetExcludedFields.
        /// </summary>
        private readonly CombinationType comboType;
        private readonly int combinationIndex;
        private readonly TableSpecification specification;

        public SumOfReactionsTable(MatsReportingModel model, CombinationType comboType, int combinationIndex)
            : base(model)
        {
            this.comboType = comboType;
            this.combinationIndex = combinationIndex;
            // ServiceCombo maps to ResultKind.Reaction and all other kinds map to
            // ResultKind.Force, matching the branch that GetDtos uses.
            specification = new TableSpecification
            {
                AffectedItem = AffectedItemKind.NodalPoints,
                ResultType = comboType == CombinationType.ServiceCombo ? ResultKind.Reaction : ResultKind.Force,
                CombinationIndex = combinationIndex,
                TableType = TableKind.SumOfReactions
            };
        }

        public override TableSpecification Specification => specification;

        public override void Write(ITableWriterFactory writer)
        {
            // Four equal weights cover label, Fz, Mx and My; the table takes half the preferred
            // width, and right borders follow each of the first three columns.
            var widths = new ColumnWidths(new double[] { 1, 1, 1, 1 });
            using (var table = writer.Create(2, widths.Normalize()))
            {
                TableLayout.SetPreferredWidthPercent(table, 50f);
                table.SetColumnBorders(BorderKind.Right, new int[] { 0, 1, 2 });
                table.Borders.BottomCellBorders.Add(6);

                WriteTableHeader(table);
                WriteData(table);
            }
        }

        /// <summary>
        /// Builds the two-line note: a heading, then the centre-of-gravity sentence. Both
        /// coordinates come from the first non-null entry in the collection; if there is none, each
        /// falls back to 0 before formatting. For example, X 3 and Y 4 produce "... = (" +
        /// formatted 3 + ", " + formatted 4 + ") ", followed by the geometry unit symbol.
        /// </summary>
        public override IEnumerable<string> GetExcludedFields()
        {
            IUnitValueFormatter unitValueFormatterDim = Units.GeometryDimension.DefaultUnit.UnitValueFormatter;
            var dto = GetDtos();
            var notes = new string[]
            {
                "NOTES:",
                "Sum of all forces and moments with respect to center of gravity (X,Y) = " +
                "(" + unitValueFormatterDim.CreateDisplayValue(dto.FirstOrDefault(x => x != null)?.CenterOfGravityX ?? 0) + ", " +
                unitValueFormatterDim.CreateDisplayValue(dto.FirstOrDefault(x => x != null)?.CenterOfGravityY ?? 0) + ") "
                + GetUnitSymbol(Units.GeometryDimension),
            };
            return notes;
        }

        /// <summary>
        /// ServiceCombo reads ServiceSumOfReactions and any other kind reads
        /// UltimateSumOfReactions, indexed by combinationIndex.
        /// </summary>
        private ResultCollection<SumOfReactionsDto> GetDtos()
        {
            return (comboType == CombinationType.ServiceCombo ? Results.ServiceSumOfReactions : Results.UltimateSumOfReactions)[combinationIndex];
        }

        /// <summary>
        /// Fills the three value cells with dashes, so a category with no reaction still completes
        /// its four-cell row after the label cell.
        /// </summary>
        private void WriteDashRow(ITableWriter row)
        {
            row.WriteCells(new string[] { "-", "-", "-" });
        }

        private void WriteTableHeader(ITableWriter table)
        {
            // There are two header rows: names first, then unit symbols, with the moment symbol
            // shared by Mx and My.
            var reactionForceDisplayUnitAbbreviation = GetUnitSymbol(Units.ReactionForce);

            var reactionMomentDisplayUnitAbbreviation = GetUnitSymbol(Units.ReactionMoment);

            table.AlignColumns(ParagraphAlignment.Right, Array.Empty<int>());
            table.WriteCells(new string[] { Strings.StringSumOfReactions, Strings.StringFz, Strings.StringMx, Strings.StringMy });
            table.WriteCells(new string[] { string.Empty, reactionForceDisplayUnitAbbreviation, reactionMomentDisplayUnitAbbreviation, reactionMomentDisplayUnitAbbreviation });
        }

        private void WriteData(ITableWriter table)
        {
            // Values use each unit's default formatter, while the header symbols come from
            // GetUnitSymbol.
            IUnitValueFormatter unitValueFormatterForce = Units.ReactionForce.DefaultUnit.UnitValueFormatter;
            IUnitValueFormatter unitValueFormatterMoment = Units.ReactionMoment.DefaultUnit.UnitValueFormatter;
            // Only the first entry of the collection feeds the rows below.
            var dto = GetDtos().FirstOrDefault();

            // Each support category follows the same pattern: the label is written alone, then
            // either the three formatted values or three dashes, depending on IsReactionPresent.
            table.WriteCell(new string[] { Strings.StringSoil });
            if (dto.Soil.IsReactionPresent)
            {
                table.WriteCells(new string[] {
                    unitValueFormatterForce.CreateDisplayValue(dto.Soil.Fz),
                    unitValueFormatterMoment.CreateDisplayValue(dto.Soil.Mx),
                    unitValueFormatterMoment.CreateDisplayValue(dto.Soil.My) });
            }
            else
            {
                WriteDashRow(table);
            }
            table.WriteCell(new string[] { Strings.StringSprings });
            if (dto.Springs.IsReactionPresent)
            {
                table.WriteCells(new string[] {
                    unitValueFormatterForce.CreateDisplayValue(dto.Springs.Fz),
                    unitValueFormatterMoment.CreateDisplayValue(dto.Springs.Mx),
                    unitValueFormatterMoment.CreateDisplayValue(dto.Springs.My) });
            }
            else
            {
                WriteDashRow(table);
            }

            table.WriteCell(new string[] { Strings.StringPiles });
            if (dto.Piles.IsReactionPresent)
            {
                table.WriteCells(new string[] {
                    unitValueFormatterForce.CreateDisplayValue(dto.Piles.Fz),
                    unitValueFormatterMoment.CreateDisplayValue(dto.Piles.Mx),
                    unitValueFormatterMoment.CreateDisplayValue(dto.Piles.My) });
            }
            else
            {
                WriteDashRow(table);
            }

            table.WriteCell(new string[] { Strings.StringRestraints });

            if (dto.Restraints.IsReactionPresent)
            {
                table.WriteCells(new string[] {
                    unitValueFormatterForce.CreateDisplayValue(dto.Restraints.Fz),
                    unitValueFormatterMoment.CreateDisplayValue(dto.Restraints.Mx),
                    unitValueFormatterMoment.CreateDisplayValue(dto.Restraints.My) });
            }
            else
            {
                WriteDashRow(table);
            }

            table.WriteCell(new string[] { Strings.StringSlavedNodes });

            if (dto.SlavedNodes.IsReactionPresent)
            {
                table.WriteCells(new string[] {
                    unitValueFormatterForce.CreateDisplayValue(dto.SlavedNodes.Fz),
                    unitValueFormatterMoment.CreateDisplayValue(dto.SlavedNodes.Mx),
                    unitValueFormatterMoment.CreateDisplayValue(dto.SlavedNodes.My) });
            }
            else
            {
                WriteDashRow(table);
            }

            // The two total rows are written with no presence check, so they always show formatted
            // numbers.
            table.WriteCells(new string[] { Strings.StringTotalReactions,
                unitValueFormatterForce.CreateDisplayValue(dto.TotalReactions.Fz),
                unitValueFormatterMoment.CreateDisplayValue(dto.TotalReactions.Mx),
                unitValueFormatterMoment.CreateDisplayValue(dto.TotalReactions.My) });

            table.WriteCells(new string[] { Strings.StringTotalLoads,
                unitValueFormatterForce.CreateDisplayValue(dto.TotalLoads.Fz),
                unitValueFormatterMoment.CreateDisplayValue(dto.TotalLoads.Mx),
                unitValueFormatterMoment.CreateDisplayValue(dto.TotalLoads.My) });
        }
    }
}
