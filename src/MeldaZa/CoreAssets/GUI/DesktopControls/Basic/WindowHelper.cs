using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    public static class WindowHelper
    {
        /// <summary>
        /// True when a window of the application is shown modally (ShowDialog).
        /// </summary>
        public static bool IsAnyModalWindowOpen() =>
            Application.Current != null && Application.Current.Windows.OfType<Window>().Any(window => window.IsVisible && ComponentDispatcher.IsThreadModal);
    }
}
