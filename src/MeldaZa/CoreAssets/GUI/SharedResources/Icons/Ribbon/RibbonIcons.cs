using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MeldaZa.CoreAssets.GUI.SharedResources.Icons.Ribbon
{
    /// <summary>
    /// The icons of the ribbon buttons.
    /// </summary>
    public static class RibbonIcons
    {
        /// <summary>
        /// An empty (transparent) 32 x 32 icon.
        /// </summary>
        public static ImageSource Blank { get; } = BitmapSource.Create(32, 32, 96, 96, PixelFormats.Bgra32, null, new byte[32 * 32 * 4], 32 * 4);
    }
}
