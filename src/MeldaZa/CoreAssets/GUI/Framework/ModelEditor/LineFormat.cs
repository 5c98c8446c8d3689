using System.Windows.Media;

namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor
{
    /// <summary>
    /// Colour and thickness of drawn lines.
    /// </summary>
    public sealed class LineFormat
    {
        public LineFormat(Color color, double thickness)
        {
            Color = color;
            Thickness = thickness;
        }

        public Color Color { get; }

        public double Thickness { get; }
    }
}
