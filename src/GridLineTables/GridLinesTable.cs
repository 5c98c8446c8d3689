/*
 * Lists the grid lines of one orientation in a three-column table of label, location and spacing,
 * with values in the geometry unit. Write creates the table, WriteHeader adds a caption row and a
 * unit row, and WriteData adds one row per grid line whose IsHorizontal equals the constructor
 * flag, in model order.
 */
using System.Linq;
using Reports.TableWriting;
using Aspose.Words;
using ReportFormatting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Localizer;

namespace GridLineTables
{
    internal sealed class GridLinesTable : MatsTableBase
    {
        private readonly bool horizontalLines; // Output horizontal lines.

        public GridLinesTable(MatsReportingModel model, bool horizontalLines)
            : base(model)
        {
            this.horizontalLines = horizontalLines;
        }

        public override void Write(ITableWriterFactory writer)
        {
            // The label column gets 3 parts and the coordinate and spacing columns get 4 parts
            // each, before normalizing.
            var columnSpans = new ColumnWidths(new double[] { 3, 4, 4 });
            using (var tableBuilder = writer.Create(2, columnSpans.Normalize()))
            {
                WriteHeader(tableBuilder);
                WriteData(tableBuilder);
                // The 50 percent preferred width is applied after all rows are written.
                TableLayout.SetPreferredWidthPercent(tableBuilder, 50f);
            }
        }

        private void WriteHeader(ITableWriter table)
        {
            // Horizontal lines are headed with the Y coordinate and vertical lines with the X
            // coordinate.
            var coordinate = horizontalLines ? Strings.StringCoordinate_Y : Strings.StringCoordinate_X;
            var unit = GetUnitSymbol(Units.GeometryDimension);

            table.AlignColumns(ParagraphAlignment.Right);
            table.WriteCells(Strings.StringLabel, coordinate, Strings.StringSpacing);
            // The label column has no unit, so its unit cell is blank.
            table.WriteCells(string.Empty, unit, unit);
        }

        private void WriteData(ITableWriter table)
        {
            // The Where filter is lazy; it is evaluated while the loop enumerates.
            var gridLines = Model.Input.GridLines.Where(MatchesOrientation);
            var formatter = Model.Units.GeometryDimension.DefaultUnit.UnitValueFormatter;

            foreach (var gridLine in gridLines)
            {
                table.WriteCell(LabelExtensions.TruncatedText(gridLine.Label));
                table.WriteCell(formatter.CreateDisplayValue(gridLine.Location));
                table.WriteCell(formatter.CreateDisplayValue(gridLine.Spacing));
            }
        }

        private bool MatchesOrientation(GridLine gridLine)
        {
            return gridLine.IsHorizontal == horizontalLines;
        }
    }
}
