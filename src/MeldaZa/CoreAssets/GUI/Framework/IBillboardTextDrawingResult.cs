using System.Windows;
using System.Windows.Media;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// A label that always faces the screen; changes between BeginUpdate and EndUpdate are drawn at once.
    /// </summary>
    public interface IBillboardTextDrawingResult : IDrawingResult
    {
        string Text { get; set; }

        Point3D Position { get; set; }

        double FontSize { get; set; }

        Brush Foreground { get; set; }

        Brush Background { get; set; }

        Brush BorderBrush { get; set; }

        Thickness Margin { get; set; }

        Thickness Padding { get; set; }

        HorizontalAlignment HorizontalAlignment { get; set; }

        VerticalAlignment VerticalAlignment { get; set; }

        void BeginUpdate();

        void EndUpdate();
    }
}
