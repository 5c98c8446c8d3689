/*
 * Produces a report table of nodal vertical displacement and two rotations for one service or
 * ultimate load combination, and flags nodes whose downward displacement goes past the allowed
 * limit. The constructor fixes the combination kind and index and builds the matching table
 * specification from them. Write then sets five columns and emits two header rows followed by one
 * row per node result. The narrow middle column carries only the exceedance mark.
 */
using Aspose.Words;
using Reports.TableWriting;
using Io;
using Model;
using ReportFormatting;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.Localizer;
using System.Collections.Generic;

namespace DisplacementTables
{
    internal sealed class CombinationDisplacementTable : SpecificationTableBase
    {
        /// <summary>
        /// Chooses both the ResultKind in the specification and which set of displacement vectors
        /// WriteData reads.
        /// </summary>
        private readonly CombinationType combinationType;
        /// <summary>
        /// Position of the combination in the service or ultimate list; it indexes the displacement
        /// vectors directly.
        /// </summary>
        private readonly int combinationIndex;
        private readonly TableSpecification specification;

        public CombinationDisplacementTable(MatsReportingModel model, CombinationType comboType, int combinationIndex) : base(model)
        {
            combinationType = comboType;
            this.combinationIndex = combinationIndex;
            // Any kind other than Ultimate maps to ResultKind.Service, so this specification
            // describes node displacement-vector results for exactly this combination index.
            specification = new TableSpecification
            {
                AffectedItem = AffectedItemKind.Node,

                TableType = TableKind.DisplacementVector,
                CombinationIndex = combinationIndex,
                ResultType = comboType == CombinationType.Ultimate ? ResultKind.Ultimate : ResultKind.Service,
            };
        }

        public override TableSpecification Specification => specification;

        public override void Write(ITableWriterFactory builder)
        {
            // The relative widths 7, 7, 1, 7, 7 line up with the five cells every row writes:
            // node, Dz, mark, Rx, Ry, with the width-1 column holding the mark.
            ColumnWidths layout = new ColumnWidths(new double[] { 7, 7, 1, 7, 7 });

            using (ITableWriter writer = builder.Create(2, layout.GetWidths()))
            {
                // The preferred width is 55 on landscape pages and 50 otherwise.
                TableLayout.SetPreferredWidth(writer, LayoutOptions.IsLandscape(writer) ? 55 : 50);

                WriteHeader(writer);

                WriteData(writer);
            }
        }

        public override IEnumerable<string> GetExcludedFields()
        {
            // These two note lines are returned as the excluded fields of this table.
            return new[]
            {
                "NOTES:",
                "[x] Indicates maximum displacement is exceeded."
            };
        }

        private void WriteHeader(ITableWriter writer)
        {
            // The second header row shows units: the translation symbol under Dz and the rotation
            // symbol under both rotation columns, leaving the node and mark columns blank.
            string displacementDisplayVector = GetUnitSymbol(Units.DisplacementTranslation);
            string rotationDisplayVector = GetUnitSymbol(Units.DisplacementRotation);

            // Alignment is set before the header rows are written, so it applies to the header
            // cells.
            writer.SetAlignment(ParagraphAlignment.Right);
            writer.WriteRow(
                Strings.StringNode,
                Strings.StringDispDz,
                string.Empty,
                Strings.StringXRotRx,
                Strings.StringYRotRy);

            writer.WriteRow(
                string.Empty,
                displacementDisplayVector,
                string.Empty,
                rotationDisplayVector,
                rotationDisplayVector);
        }

        private void WriteData(ITableWriter writer)
        {
            // Row values use each quantity's default-unit formatter.
            var rotationFormatter = Units.DisplacementRotation.DefaultUnit.UnitValueFormatter;
            var translationFormatter = Units.DisplacementTranslation.DefaultUnit.UnitValueFormatter;

            // The limit is compared against the negated Dz below.
            double maxDisp = Model.Input.SolverParameters.MaximumAllowedServiceDisplacement;
            
            // Service selects the service vectors and any other kind selects the ultimate ones;
            // combinationIndex picks that combination's list of node results.
            IEnumerable<NodalDisplacement> items = combinationType == CombinationType.Service ? Model.Results.ServiceDisplacementVectors[combinationIndex] : Model.Results.UltimateDisplacementVectors[combinationIndex];
            foreach (NodalDisplacement item in items)
            {
                // Null entries and nodes that IsInNodeRange rejects produce no row.
                if (item != null && IsInNodeRange(writer, item.NodeId))
                {
                    // Only downward movement past the limit is marked: with a limit of 25, Dz of
                    // -30 gives "x", while -20 or +30 leave the cell empty.
                    string mark = item.DispDz < -1 * maxDisp ? "x" : string.Empty;
                    writer.WriteRow(
                        item.NodeId.ToString(),
                        translationFormatter.CreateDisplayValue(item.DispDz),
                        mark,
                        rotationFormatter.CreateDisplayValue(item.XRotRx),
                        rotationFormatter.CreateDisplayValue(item.YRotRy));
                }
            }
        }
    }
}
