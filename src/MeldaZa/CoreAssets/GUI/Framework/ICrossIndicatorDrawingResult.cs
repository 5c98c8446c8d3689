using System.Windows.Media;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// A cross marking a point, drawn at a fixed size on screen through its scale.
    /// </summary>
    public interface ICrossIndicatorDrawingResult : IDrawingResult
    {
        Point3D CenterPoint { get; set; }

        Color LineColor { get; set; }

        double LineThickness { get; set; }

        double CrossSegmentDefaultLength { get; set; }

        bool GapInCenter { get; set; }

        double Scale { get; set; }
    }
}
