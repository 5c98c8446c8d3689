/*
 * Builds an envelope table of design moments and required reinforcement for each element, for
 * either the top or the bottom face as chosen at construction. Write sizes the columns from the
 * solver's reinforcement-basis setting and creates one writer. It then writes the header and the
 * data through that writer, so both must add the same number of cells per row. Each element fills
 * one row with an x half (left load combination, Mux, Asxx, flag) and a y half (right load
 * combination, Muy, Asyy, flag). Node columns are added only in maximum-moment mode, and the flag
 * letters match the legend from GetExcludedFields.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using static MeldaZa.CoreAssets.Localizer.Strings;
using static App.ReportingTables.ReportTableStrings;
using System.Globalization;
using System.Linq;
using Aspose.Words;
using Reports.TableWriting;
using Model;
using ReportFormatting;
using ResultTables;

namespace App.ReportingTables
{
    internal sealed class ElementDesignMomentsTable : SpecificationTableBase
    {
        /// <summary>
        /// Chooses both the result collection read in WriteData and the TableKind in the
        /// specification, so top and bottom tables stay distinct.
        /// </summary>
        private readonly bool _isTop;
        private readonly TableSpecification _specification;

        public ElementDesignMomentsTable(MatsReportingModel model, bool isTop) 
            : base(model)
        {
            _isTop = isTop;
            _specification = new TableSpecification()
                             {
                                 AffectedItem = AffectedItemKind.Element, 
                                 CombinationIndex = -1,
                                 TableType = (isTop) ? TableKind.ElementDesignMomentTop : TableKind.ElementDesignMomentBottom, 
                                 ResultType = ResultKind.Envelope,
                             };
        }

        public override TableSpecification Specification => _specification;

        public override void Write(ITableWriterFactory grid)
        {
            // The width count must equal the cells each row adds. Maximum-moment mode has 11
            // columns: element, then node, combination, moment, area and flag for x, then the same
            // five for y. Any other mode has 9, because it drops the two node columns. The narrow
            // width-2 columns hold the status flag.
            var widths = (Model.Input.SolverParameters.ComputeRequiredReinforcementBasedOn == ComputeRequiredReinforcementBasedOn.MaximumMomentWithinAnElement)
                         ? new ColumnWidths(7, 7, 7, 7, 7, 2, 7, 7, 7, 7, 2)
                         : new ColumnWidths(7, 7, 7, 7, 2, 7, 7, 7, 2);

            using (var writer = grid.Create(2, widths.ToArray()))
            {
                WriteHeader(writer);
                WriteData(writer);
            }
        }

        public override IEnumerable<string> GetExcludedFields()
        {
            // Legend lines shown with the table; the bracketed letters are the flags GetStatusText
            // writes into the narrow columns.
            return new List<string> { "NOTE:\t [m] Minimum controls", "\t [x] Exceeds maximum", "\t [*] Cannot compute" };
        }

        private void WriteHeader(ITableWriter writer)
        {
            // Unit symbols for the second header row, taken from the same unit kinds whose default
            // formatters WriteData uses for the values.
            string momentUnitSymbol = GetUnitSymbol(Units.InternalForceIntensityMomentPerLength);
            string areaUnitSymbol = GetUnitSymbol(Units.ReinforcementAreaPerLength);
            bool isMaximum = (Model.Input.SolverParameters.ComputeRequiredReinforcementBasedOn == ComputeRequiredReinforcementBasedOn.MaximumMomentWithinAnElement);
            // Only the caption changes with the mode; WriteData fills these columns from AvgMux
            // and AvgMuy in both modes.
            string mxx = (isMaximum) ? StringMaxMux : StringAvgMux;
            string myy = (isMaximum) ? StringMaxMuy : StringAvgMuy;

            writer.SetAlignment(ParagraphAlignment.Right);
            writer.AddCell(StringElem);
            // Each AddCellIf here mirrors a node cell that WriteData adds under the same
            // condition, so captions stay over the right columns.
            CellWriter.AddCellIf(writer, isMaximum, StringNode);
            writer.AddRowCells(StringLdComb, mxx, StringAsxx, string.Empty);
            CellWriter.AddCellIf(writer, isMaximum, StringNode);
            writer.AddRowCells(StringLdComb, myy, StringAsyy, string.Empty);

            // Second header row: blanks under the text columns, a unit symbol under each moment
            // and area column, and blanks under the flags.
            writer.AddCell(string.Empty);
            CellWriter.AddCellIf(writer, isMaximum, string.Empty);
            writer.AddRowCells(string.Empty, momentUnitSymbol, areaUnitSymbol, string.Empty);
            CellWriter.AddCellIf(writer, isMaximum, string.Empty);
            writer.AddRowCells(string.Empty, momentUnitSymbol, areaUnitSymbol, string.Empty);
        }
        
        private void WriteData(ITableWriter writer)
        {
            // Top or bottom face results, as fixed by the constructor.
            ResultCollection<ElementMoments> results = (_isTop) ? Results.ElementTopDesignMomentsAndReinforcements : Results.ElementBottomDesignMomentsAndReinforcements;

            var momentFormatter = Units.InternalForceIntensityMomentPerLength.DefaultUnit.UnitValueFormatter;
            var reinforcementAreaFormatter = Units.ReinforcementAreaPerLength.DefaultUnit.UnitValueFormatter;
            ComputeRequiredReinforcementBasedOn computeReinfBasedOn = Model.Input.SolverParameters.ComputeRequiredReinforcementBasedOn;

            foreach (var item in results)
            {
                // An element that IsInElementRange rejects for this writer adds no cells at all,
                // so the rows stay whole.
                if (IsInElementRange(writer, item.Elem))
                {
                    string elemId = item.Elem.ToString();
                    string leftLdComb = item.LeftLdComb;
                    string rightLdComb = item.RightLdComb;
                    string avgMux = momentFormatter.CreateDisplayValue(item.AvgMux);
                    string avgMuy = momentFormatter.CreateDisplayValue(item.AvgMuy);
                    // For CannotComputeWrong or MoreThanMaximum the area shows "--" and the flag
                    // shows "*" or "x". OkLesserThanMinimum still prints the value, paired with
                    // "m".
                    string asxx = (item.Asxx.Status == DesignStatus.CannotComputeWrong || item.Asxx.Status == DesignStatus.MoreThanMaximum) ? "--" : reinforcementAreaFormatter.CreateDisplayValue(item.Asxx.Value);
                    string asyy = (item.Asyy.Status == DesignStatus.CannotComputeWrong || item.Asyy.Status == DesignStatus.MoreThanMaximum) ? "--" : reinforcementAreaFormatter.CreateDisplayValue(item.Asyy.Value);
                    string asxxStatus = GetStatusText(item.Asxx.Status);
                    string asyyStatus = GetStatusText(item.Asyy.Status);

                    // The left node goes with the x half and the right node with the y half. Nodes
                    // are formatted with the invariant culture, so the digits do not depend on the
                    // report's locale.
                    writer.AddCell(elemId);
                    CellWriter.AddCellIf(writer,
                                         computeReinfBasedOn == ComputeRequiredReinforcementBasedOn.MaximumMomentWithinAnElement,
                                         item.LeftNode.ToString(CultureInfo.InvariantCulture));
                    writer.AddRowCells(leftLdComb, avgMux, asxx, asxxStatus);
                    CellWriter.AddCellIf(writer,
                                         computeReinfBasedOn == ComputeRequiredReinforcementBasedOn.MaximumMomentWithinAnElement,
                                         item.RightNode.ToString(CultureInfo.InvariantCulture));
                    writer.AddRowCells(rightLdComb, avgMuy, asyy, asyyStatus);
                }
            }
        }

        /// <summary>
        /// Maps a design status to its one-letter flag. OkInRange and any status not listed give an
        /// empty flag cell.
        /// </summary>
        private string GetStatusText(DesignStatus status)
        {
            switch (status)
            {
                case DesignStatus.OkLesserThanMinimum: return "m";
                case DesignStatus.OkInRange: return string.Empty;
                case DesignStatus.CannotComputeWrong: return "*";
                case DesignStatus.MoreThanMaximum: return "x";
                default: return string.Empty;
            }
        }
    }
}
