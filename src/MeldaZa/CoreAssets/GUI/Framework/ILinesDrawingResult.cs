/*
 * Gives a line drawing its color, thickness and the points it passes through; the dashed multiline
 * reads these positions in pairs.
 */
using System.Collections.Generic;
using System.Windows.Media;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Lines drawn through the given positions.
    /// </summary>
    public interface ILinesDrawingResult : IDrawingResult
    {
        Color LineColor { get; set; }

        double LineThickness { get; set; }

        IEnumerable<Point3D> Positions { get; set; }
    }
}
