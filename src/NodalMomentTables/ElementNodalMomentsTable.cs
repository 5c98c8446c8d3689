/*
 * Writes per-node moments for each finite element in one combination: Mxx, Myy, Mxy, Mr1, Mr2, the
 * angle, and Mux and Muy for top and bottom. Write builds a twelve-column table, writes three
 * header rows, then one row per element node. The element id appears only on each element's first
 * node row. The data always come from Results.ElementNodalMoments at the stored index.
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
using System.Linq;

namespace NodalMomentTables
{
    internal sealed class ElementNodalMomentsTable : SpecificationTableBase
    {
        private readonly CombinationType comboType;
        private readonly int combinationIndex;
        private readonly TableSpecification specification;

        public ElementNodalMomentsTable(MatsReportingModel model, CombinationType comboType, int combinationIndex) : base(model)
        {
            this.comboType = comboType;
            this.combinationIndex = combinationIndex;
            // ResultType is fixed to Force for every combination kind.
            specification = new TableSpecification
            {
                CombinationIndex = combinationIndex,
                TableType = TableKind.ElementMoments,
                AffectedItem = AffectedItemKind.FiniteElements,
                ResultType = ResultKind.Force
            };
        }

        public override TableSpecification Specification => specification;

        public override void Write(ITableWriterFactory writer)
        {
            // Twelve equal weights, one per column; the first argument to Create matches the three
            // header rows written next.
            double[] tablePreferredWidths = new ColumnWidths(Enumerable.Repeat(1d, 12).ToArray()).Normalize();
            bool shouldWriteEndSpans = LayoutOptions.ShouldWriteEndSpans(writer);
            using (var table = writer.Create(3, tablePreferredWidths))
            {
                // Right borders after column 7 (Angle) and column 9 (top Muy) separate the Top
                // pair in columns 8-9 from the Bottom pair in columns 10-11.
                table.SetColumnBorders(BorderKind.Right, new int[] { 7, 9 });

                WriteTableHeader(table);
                WriteData(table, shouldWriteEndSpans);
            }

        }

        private void WriteTableHeader(ITableWriter table)
        {
            string momentUnitAbbreviation =
                GetUnitSymbol(Units.InternalForceIntensityMomentPerLength);

            string angleUnitAbbreviation =
                GetUnitSymbol(Units.GeometryAngle);

            table.AlignColumns(ParagraphAlignment.Right, Array.Empty<int>());

            // The first header row has eight blank cells, then two merged spans of two for Top and
            // Bottom, which fills all twelve columns.
            table.WriteCells(Enumerable.Repeat(string.Empty, 8).ToArray());

            table.WriteMergedCells(2, ParagraphAlignment.Center, new string[] { Strings.StringTop });

            table.WriteMergedCells(2, ParagraphAlignment.Center, new string[] { Strings.StringBottom });

            table.WriteCells(new string[] { Strings.StringElement, Strings.StringNode,
                    Strings.StringMxx, Strings.StringMyy, Strings.StringMxy, Strings.StringMr1,
                    Strings.StringMr2, Strings.StringAngle, Strings.StringMux, Strings.StringMuy,
                    Strings.StringMux, Strings.StringMuy });

            // The third row starts with two blanks under Element and Node, then ten unit symbols:
            // five moments, the angle unit, then four moments.
            table.WriteCells(new string[] { string.Empty, string.Empty });

            table.WriteCells(new string[] { momentUnitAbbreviation, momentUnitAbbreviation,
                    momentUnitAbbreviation, momentUnitAbbreviation, momentUnitAbbreviation, angleUnitAbbreviation,
                    momentUnitAbbreviation, momentUnitAbbreviation, momentUnitAbbreviation, momentUnitAbbreviation });
        }

        private void WriteData(ITableWriter table, bool printEndSpans)
        {
            IUnitValueFormatter momentUnitFormatter = Units.InternalForceIntensityMomentPerLength.DefaultUnit.UnitValueFormatter;
            IUnitValueFormatter angleUnitFormatter = Units.GeometryAngle.DefaultUnit.UnitValueFormatter;
            // Each ElementNodalMoments holds an element id and its node entries; every node entry
            // becomes one twelve-cell row.
            foreach (ElementNodalMoments nodalMoment in Results.ElementNodalMoments[combinationIndex])
            {
                for (int i = 0; i < nodalMoment.NodalElements.Count; i++)
                {
                    // The range test depends only on the element id, so all node rows of an
                    // element are either written together or skipped together.
                    if (IsInElementRange(table, nodalMoment.ElementId))
                    {
                        // The first column gets true and the element id for the node at i == 0,
                        // and false with an empty string for later nodes. An element with four
                        // nodes gives four rows, with the id on the first row only.
                        CellWriter.WriteFirstColumnInMergeArea(table, i == 0, nodalMoment.ElementId.ToString(), string.Empty);
                        table.WriteCell(nodalMoment.NodalElements[i].NodeId);
                        // The remaining eleven cells follow the header order; only the angle uses
                        // the angle formatter.
                        table.WriteCell(new string[] { momentUnitFormatter.CreateDisplayValue(nodalMoment.NodalElements[i].Mxx) });
                        table.WriteCell(new string[] { momentUnitFormatter.CreateDisplayValue(nodalMoment.NodalElements[i].Myy) });
                        table.WriteCell(new string[] { momentUnitFormatter.CreateDisplayValue(nodalMoment.NodalElements[i].Mxy) });
                        table.WriteCell(new string[] { momentUnitFormatter.CreateDisplayValue(nodalMoment.NodalElements[i].Mr1) });
                        table.WriteCell(new string[] { momentUnitFormatter.CreateDisplayValue(nodalMoment.NodalElements[i].Mr2) });
                        table.WriteCell(new string[] { angleUnitFormatter.CreateDisplayValue(nodalMoment.NodalElements[i].Angle) });
                        table.WriteCell(new string[] { momentUnitFormatter.CreateDisplayValue(nodalMoment.NodalElements[i].TopMux) });
                        table.WriteCell(new string[] { momentUnitFormatter.CreateDisplayValue(nodalMoment.NodalElements[i].TopMuy) });
                        table.WriteCell(new string[] { momentUnitFormatter.CreateDisplayValue(nodalMoment.NodalElements[i].BottomMux) });
                        table.WriteCell(new string[] { momentUnitFormatter.CreateDisplayValue(nodalMoment.NodalElements[i].BottomMuy) });
                    }
                }
            }
        }
    }
}
