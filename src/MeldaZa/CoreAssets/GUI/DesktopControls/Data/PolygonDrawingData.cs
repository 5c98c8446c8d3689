using System.Collections.Generic;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Data
{
    /// <summary>
    /// One polygon to draw: its points and whether it is an opening cut out of the polygons around it.
    /// </summary>
    public sealed class PolygonDrawingData
    {
        public PolygonDrawingData(IReadOnlyList<Point> points, bool isOpening)
        {
            Points = points;
            IsOpening = isOpening;
        }

        public IReadOnlyList<Point> Points { get; }

        public bool IsOpening { get; }
    }
}
