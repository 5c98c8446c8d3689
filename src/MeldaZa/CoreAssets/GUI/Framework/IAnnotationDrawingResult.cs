using System.Windows.Media;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// The round label of a grid line.
    /// </summary>
    public interface IAnnotationDrawingResult : IDrawingResult
    {
        string Text { get; set; }

        Point3D Position { get; set; }

        void SetAnnotationRadius(double radius);

        /// <summary>
        /// Changes between BeginInit and EndInit are drawn at once.
        /// </summary>
        void BeginInit();

        void EndInit();

        void SetAnnotationBackground(Color color);

        void SetAnnotationBorder(Color color);

        void SetAnnotationForeground(Color color);
    }
}
