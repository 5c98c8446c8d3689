using System.Windows;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Filled polygons given by their outer edges.
    /// </summary>
    public interface IPolygonsDrawingResult : IDrawingResult
    {
        Visibility SurfacesVisibility { get; set; }

        void AddOuterEdge(IPolylineDrawingResult edge);
    }
}
