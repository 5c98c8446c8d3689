using System.Windows;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    public static class WindowExtensions
    {
        /// <summary>
        /// True for a window that exists and is loaded (shown and not closed).
        /// </summary>
        public static bool IsValid(this Window window) => window != null && window.IsLoaded;
    }
}
