using System.Windows;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    /// <summary>
    /// Size and screen position a docking pane takes when it floats.
    /// </summary>
    public static class DockingHelper
    {
        public static readonly DependencyProperty FloatingSizeProperty = DependencyProperty.RegisterAttached(
            "FloatingSize", typeof(Size), typeof(DockingHelper), new PropertyMetadata(Size.Empty));

        public static readonly DependencyProperty FloatingLocationProperty = DependencyProperty.RegisterAttached(
            "FloatingLocation", typeof(Point), typeof(DockingHelper), new PropertyMetadata(default(Point)));

        public static void SetFloatingSize(DependencyObject pane, Size size) => pane.SetValue(FloatingSizeProperty, size);

        public static Size GetFloatingSize(DependencyObject pane) => (Size)pane.GetValue(FloatingSizeProperty);

        public static Point GetFloatingLocation(DependencyObject pane) => (Point)pane.GetValue(FloatingLocationProperty);

        /// <summary>
        /// Places the floating pane of the given size in the middle of the window (top-left corner of
        /// the window when there is none).
        /// </summary>
        public static void PositionFloatingInCenter(Window window, DependencyObject pane, Size size)
        {
            var location = window == null
                ? new Point(0, 0)
                : new Point(window.Left + (window.ActualWidth - size.Width) / 2, window.Top + (window.ActualHeight - size.Height) / 2);
            pane.SetValue(FloatingLocationProperty, location);
        }
    }
}
