/*
 * Declares a drawing result that shows a set of 3D points as dots, all of one colour and one size.
 */
using System.Collections.Generic;
using System.Windows.Media;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Points drawn as dots.
    /// </summary>
    public interface IPointsDrawingResult : IDrawingResult
    {
        Color PointColor { get; set; }

        double PointSize { get; set; }

        IEnumerable<Point3D> Points { get; set; }
    }
}
