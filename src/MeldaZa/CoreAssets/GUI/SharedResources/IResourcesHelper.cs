using System.Drawing;
using System.Windows.Input;
using System.Windows.Media;

namespace MeldaZa.CoreAssets.GUI.SharedResources
{
    /// <summary>
    /// Turns the tools' cursor and icon resources into what the WPF editor shows.
    /// </summary>
    public interface IResourcesHelper
    {
        Cursor CreateCursor(Cursor cursor);

        ImageSource ImageFromResourceBitmap(Bitmap bitmap);
    }
}
