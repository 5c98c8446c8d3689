using System.Windows;
using System.Windows.Controls;

namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// The camera view buttons beside a viewport.
    /// </summary>
    public sealed class ViewportCameraSelector : Control
    {
    }

    /// <summary>
    /// The viewport layout buttons beside a viewport.
    /// </summary>
    public sealed class ViewportModeSelector : Control
    {
        public ViewportLayoutMode DisplayMode { get; set; }
    }

    /// <summary>
    /// The sliding panel with a viewport's display settings; it is shown while open.
    /// </summary>
    public sealed class ViewportSettingsPanel : ContentControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(ViewportSettingsPanel),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ViewportSettingsPanel)d).UpdateVisibility()));

        public ViewportSettingsPanel()
        {
            this.UpdateVisibility();
        }

        public bool IsOpen
        {
            get => (bool)this.GetValue(IsOpenProperty);
            set => this.SetValue(IsOpenProperty, value);
        }

        public Dock Place { get; set; }

        public bool IsAutoCloseEnabled { get; set; }

        public bool IsPinned { get; set; }

        public bool IsAnimationEnabled { get; set; }

        private void UpdateVisibility() => this.Visibility = this.IsOpen ? Visibility.Visible : Visibility.Collapsed;
    }
}
