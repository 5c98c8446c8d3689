/*
 * Writes soil displacement Dz and pressure Qz for finite elements in one combination, with two
 * nodes side by side on each row. Each node's values are followed by a marker column that is set
 * when the allowable pressure is exceeded. Write sets up nine columns, writes two header rows
 * through StartRow, then writes the data. GetExcludedFields supplies the note that explains the
 * marker. The data always come from the service soil results at the stored index.
 */
using Reports.TableWriting;
using Aspose.Words;
using Io;
using Model;
using ReportFormatting;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units.Formatters;
using System;
using System.Collections.Generic;

namespace SoilPressureTables
{
    internal sealed class SoilDisplacementTable : SpecificationTableBase
    {
        private readonly CombinationType comboType;
        private readonly int combinationIndex;
        private readonly TableSpecification specification;

        public SoilDisplacementTable(MatsReportingModel model, CombinationType comboType, int combinationIndex)
            : base(model)
        {
            this.comboType = comboType;
            this.combinationIndex = combinationIndex;
            // ResultType is Reaction for every combination kind.
            specification = new TableSpecification
            {
                AffectedItem = AffectedItemKind.FiniteElements,
                TableType = TableKind.SoilDisplacementAndPressure,
                CombinationIndex = combinationIndex,
                ResultType = ResultKind.Reaction
            };
        }

        public override TableSpecification Specification => specification;
        
        public override IEnumerable<string> GetExcludedFields()
        {
            return new[] { "NOTES:", "[x] Indicates allowable pressure is exceeded." };
        }

        public override void Write(ITableWriterFactory writer)
        {
            // The columns are Element, then node, Dz, Qz and marker for the left node, then the
            // same four for the right node; the two marker columns get weight 1 against 7 for the
            // others.
            var tablePreferredWidths = new ColumnWidths(new double[] { 7, 7, 7, 7, 1, 7, 7, 7, 1 });
            using (var table = writer.Create(2, tablePreferredWidths.Normalize()))
            {
                // Right borders after column 0 and column 4 separate the element id from the left
                // node group, and the left group from the right.
                table.SetColumnBorders(BorderKind.Right, new int[] { 0, 4 });

                StartRow(table);

                WriteData(table);
            }
        }

        /// <summary>
        /// Writes the two header rows: column names, then unit symbols, with blanks above the
        /// marker columns and under the id columns.
        /// </summary>
        private void StartRow(ITableWriter table)
        {
            string displacementUnitAbbr =
              GetUnitSymbol(Units.DisplacementTranslation);

            string allowablePressureUnitAbbr =
                GetUnitSymbol(Units.SoilAllowablePressure);

            table.AlignColumns(ParagraphAlignment.Right, Array.Empty<int>());

            table.WriteCells(new string[] {
                    Strings.StringElement, Strings.StringNode, Strings.StringDispDz,
                    Strings.StringPressureQz, string.Empty, Strings.StringNode,
                    Strings.StringDispDz, Strings.StringPressureQz, string.Empty });

            table.WriteCells(new string[] {
                    string.Empty, string.Empty, displacementUnitAbbr, allowablePressureUnitAbbr,
                    string.Empty, string.Empty, displacementUnitAbbr, allowablePressureUnitAbbr, string.Empty });
        }

        private void WriteData(ITableWriter table)
        {
            IUnitValueFormatter unitValueFormatterDisplacement = Units.DisplacementTranslation.DefaultUnit.UnitValueFormatter;
            IUnitValueFormatter allowablePressure = Units.SoilAllowablePressure.DefaultUnit.UnitValueFormatter;
            ResultCollection<ElementDzQz> nodalDisplacements = Results.ServiceSoilDisplacementAndPressure[combinationIndex];

            for (int i = 0; i < nodalDisplacements.Count; i++)
            {
                ElementDzQz nodalDisplacement = nodalDisplacements[i];
                // The filter uses the element of the first entry in this entry's group. Integer
                // division rounds i down to a multiple of ItemsPerRow, so with ItemsPerRow 3, i =
                // 5 gives 5 / 3 * 3 = 3. A null element there counts as 0, and ItemsPerRow must be
                // non-zero.
                if (IsInElementRange(table,
                    nodalDisplacements[i / nodalDisplacements.ItemsPerRow * nodalDisplacements.ItemsPerRow].Element ?? 0))
                {
                    // A null Element prints as an empty cell, so entries with no element id of
                    // their own show a blank first column.
                    table.WriteCell(new string[] { nodalDisplacement.Element?.ToString() ?? string.Empty });
                    table.WriteCell(nodalDisplacement.LeftDzQz.Node);
                    table.WriteCell(new string[] { unitValueFormatterDisplacement.CreateDisplayValue(nodalDisplacement.LeftDzQz.Dz) });
                    table.WriteCell(new string[] { allowablePressure.CreateDisplayValue(nodalDisplacement.LeftDzQz.Qz.Value) });
                    // The marker cell holds StringXLowercase only when that node's Qz is flagged
                    // Exceeded, matching the note from GetExcludedFields.
                    table.WriteCell(new string[] { nodalDisplacement.LeftDzQz.Qz.Exceeded ? Strings.StringXLowercase : string.Empty });
                    table.WriteCell(nodalDisplacement.RightDzQz.Node);
                    table.WriteCell(new string[] { unitValueFormatterDisplacement.CreateDisplayValue(nodalDisplacement.RightDzQz.Dz) });
                    table.WriteCell(new string[] { allowablePressure.CreateDisplayValue(nodalDisplacement.RightDzQz.Qz.Value) });
                    table.WriteCell(new string[] { nodalDisplacement.RightDzQz.Qz.Exceeded ? Strings.StringXLowercase : string.Empty });
                }
            }
        }
    }
}
