/*
 * Writes a three-column label, value and unit table of mesh settings and mesh statistics. It
 * covers the maximum allowed mesh size and circle segment count from solver input, then, after an
 * empty row, a bold mesh status line followed by the element count, minimum and maximum element
 * size and maximum aspect ratio from the analytical model. Cells are written one at a time, three
 * per row, and the alignment is set before each cell: labels left, values right, units left.
 */
using System;
using Aspose.Words;
using MeldaZa.CoreAssets.Localizer;

namespace MeshReport
{
    internal sealed class MeshSettingsTable : MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.MatsTableBase
    {
        public MeshSettingsTable(MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model.MatsReportingModel model) : base(model)
        {
        }

        public override void Write(Reports.TableWriting.ITableWriterFactory renderer)
        {
            var formatter = Units.GeometryDimension.DefaultUnit.UnitValueFormatter;
            var maxAllowedMeshSize = Model.Input.SolverParameters.MaximumMeshSize;
            // Missing model sizes and aspect ratio are shown as 0 rather than left blank.
            var minELementSize = AnalyticalModel.MinElementSize ?? 0;
            var maxElementSize = AnalyticalModel.MaxElementSize ?? 0;
            var maxAspectRatio = AnalyticalModel.MaxAspectRatio ?? 0;
            // The widths 90, 120 and 20 are passed as given, without normalization.
            using (var writer = renderer.Create(0, new double[] {90, 120, 20}))
            {
                ReportFormatting.BorderKind.ApplyTo(writer);
                writer.SetAlignment(ParagraphAlignment.Left);
                writer.WriteCells(Strings.StringMaxAllowedMeshSize);
                writer.SetAlignment(ParagraphAlignment.Right);
                writer.WriteCells(formatter.CreateDisplayValue(maxAllowedMeshSize));
                writer.SetAlignment(ParagraphAlignment.Left);
                writer.WriteCells(GetUnitSymbol(Units.GeometryDimension));
                writer.SetAlignment(ParagraphAlignment.Left);
                writer.WriteCells(Strings.StringCircleSegments);
                writer.SetAlignment(ParagraphAlignment.Right);
                // The segment count is plain integer text with no unit formatting, so the third
                // cell of this row is left empty.
                writer.WriteCells(Model.Input.ModelInfo.NumberOfSegmentsInCircle.ToString());
                writer.WriteCells(String.Empty);

                // The empty row separates the input settings from the mesh status block.
                writer.WriteEmptyRow();

                writer.SetAlignment(ParagraphAlignment.Left);
                // Bold is not reset later in this method, so every following cell written with the
                // current style is also bold.
                writer.CurrentStyle.Bold = true;
                writer.WriteCells(Strings.StringMeshStatus);
                // Two blank cells complete the three-cell mesh status row.
                writer.WriteCells(String.Empty);
                writer.WriteCells(String.Empty);
                writer.SetAlignment(ParagraphAlignment.Left);
                writer.WriteCells(Strings.StringNumberOFElements);
                writer.SetAlignment(ParagraphAlignment.Right);
                // The element count is passed straight to WriteCells, without the unit formatter.
                writer.WriteCells(AnalyticalModel.NumberOfElements);
                writer.WriteCells(String.Empty);
                writer.SetAlignment(ParagraphAlignment.Left);
                writer.WriteCells(Strings.StringMinimumElementSize);
                writer.SetAlignment(ParagraphAlignment.Right);
                writer.WriteCells(formatter.CreateDisplayValue(minELementSize));
                writer.SetAlignment(ParagraphAlignment.Left);
                writer.WriteCells(GetUnitSymbol(Units.GeometryDimension));
                writer.SetAlignment(ParagraphAlignment.Left);
                writer.WriteCells(Strings.StringMaximumElementSize);
                writer.SetAlignment(ParagraphAlignment.Right);
                writer.WriteCells(formatter.CreateDisplayValue(maxElementSize));
                writer.SetAlignment(ParagraphAlignment.Left);
                writer.WriteCells(GetUnitSymbol(Units.GeometryDimension));
                writer.SetAlignment(ParagraphAlignment.Left);
                writer.WriteCells(Strings.StringMaxAspectRatio);
                writer.SetAlignment(ParagraphAlignment.Right);
                // The aspect ratio is formatted with the geometry-dimension formatter, and its
                // unit cell is left empty.
                writer.WriteCells(formatter.CreateDisplayValue(maxAspectRatio));
                writer.WriteCells(String.Empty);
            }
        }
    }
}
