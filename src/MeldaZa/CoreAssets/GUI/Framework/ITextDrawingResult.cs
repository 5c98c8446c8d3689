using System.Windows.Media;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// A text lying in the model.
    /// </summary>
    public interface ITextDrawingResult : IDrawingResult
    {
        string Text { get; set; }

        Point3D Position { get; set; }

        double FontSize { get; set; }

        Color TextColor { get; set; }
    }
}
