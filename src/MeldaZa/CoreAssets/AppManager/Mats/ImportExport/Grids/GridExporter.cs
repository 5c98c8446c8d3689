/*
 * Writes the model's grid lines as text under a GRID category, vertical lines first and then
 * horizontal. Each block holds a count, a blank line, and then a label, a location and a blank
 * line for each grid line. Export returns the writer's whole content, so anything written to the
 * writer earlier is included.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Grids
{
    public sealed class GridExporter : ExportFormatBase
    {
        public string Export(ExportWriter writer, MainStorageModel model)
        {
            List<GridLine> verticalGridLines = model.GridLines.Where(g => !g.IsHorizontal).ToList();
            List<GridLine> horizontalGridLines = model.GridLines.Where(g => g.IsHorizontal).ToList();

            // Write information about the grid lines
            writer.WriteCategory("GRID");
            SaveGridData(verticalGridLines, writer, model);
            SaveGridData(horizontalGridLines, writer, model);

            // Get current content of the string buffer
            return writer.GetContent();
        }

        private void SaveGridData(IList<GridLine> gridDirectionLines, ExportWriter writer, MainStorageModel model)
        {
            // Number of grid lines
            writer.WriteLine(gridDirectionLines.Count());

            writer.WriteEmptyLine();
            // The format string comes from the model precision. For example, precision 3 gives
            // "F3", which writes 2.5 as "2.500". Invariant culture keeps '.' as the decimal
            // separator.
            string pattern = "F" + model.ModelAttributes.GeometryDimension.Precision.ToString(CultureInfo.InvariantCulture);

            foreach (GridLine gridLine in gridDirectionLines)
            {
                writer.WriteLine(gridLine.Label);
                writer.WriteLine(gridLine.Location.ToString(pattern, CultureInfo.InvariantCulture));
                writer.WriteEmptyLine();
            }

        }
    }
}
