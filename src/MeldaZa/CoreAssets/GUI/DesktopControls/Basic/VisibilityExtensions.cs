using System.Windows;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    public static class VisibilityExtensions
    {
        /// <summary>
        /// Visible for true, Collapsed for false.
        /// </summary>
        public static Visibility ToVisibility(this bool visible) => visible ? Visibility.Visible : Visibility.Collapsed;
    }
}
