using System.Collections.Generic;
using System.Windows.Media;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor
{
    /// <summary>
    /// How to draw a shape: its polygons, their fill, edges and vertices, and the heights they are drawn at.
    /// </summary>
    public sealed class PolygonsDrawingData
    {
        public PolygonsDrawingData(IReadOnlyList<PolygonDrawingData> polygons)
        {
            Polygons = polygons;
        }

        public IReadOnlyList<PolygonDrawingData> Polygons { get; }

        public Color? OuterSurfacesFillColor { get; set; }

        public LineFormat OuterLinesFormat { get; set; }

        public LineFormat InnerLinesFormat { get; set; }

        public Color PointColor { get; set; }

        public double PointSize { get; set; }

        public double VerticalOffsetOfShape { get; set; }

        public double VerticalOffsetOfEdge { get; set; }

        public double VerticalOffsetOfNode { get; set; }
    }
}
