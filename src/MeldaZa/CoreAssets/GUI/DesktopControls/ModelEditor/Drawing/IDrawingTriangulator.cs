using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing
{
    /// <summary>
    /// Splits the polygons of a drawing into triangles at a given height.
    /// </summary>
    public interface IDrawingTriangulator
    {
        IReadOnlyList<SystemTriangleData> Triangulate(IReadOnlyList<PolygonDrawingData> polygonsDrawingData, double offset);
    }
}
