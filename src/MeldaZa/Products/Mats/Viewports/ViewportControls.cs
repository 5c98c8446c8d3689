using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using devDept.Eyeshot;

namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// The commands of the buttons beside a viewport; the viewports manager carries them out on the
    /// active editor, wherever in the main window the buttons are.
    /// </summary>
    public static class ViewportCommands
    {
        /// <summary>
        /// Looks at the model from the direction given (a viewType) and fits it.
        /// </summary>
        public static readonly RoutedUICommand SetView = new RoutedUICommand("View", nameof(SetView), typeof(ViewportCommands));

        /// <summary>
        /// Sets what the mouse does in the viewport (an actionType: None edits with the scope's tool).
        /// </summary>
        public static readonly RoutedUICommand SetMode = new RoutedUICommand("Mode", nameof(SetMode), typeof(ViewportCommands));
    }

    /// <summary>
    /// The camera view buttons beside a viewport.
    /// </summary>
    public sealed class ViewportCameraSelector : StackPanel
    {
        public ViewportCameraSelector()
        {
            foreach (var view in new[] { viewType.Top, viewType.Front, viewType.Right, viewType.Isometric })
            {
                this.Children.Add(new Button { Content = view.ToString(), Command = ViewportCommands.SetView, CommandParameter = view });
            }
        }
    }

    /// <summary>
    /// The mouse mode buttons beside a viewport: editing, pan, zoom, zoom window, rotate.
    /// </summary>
    public sealed class ViewportModeSelector : StackPanel
    {
        public ViewportModeSelector()
        {
            foreach (var mode in new[] { actionType.None, actionType.Pan, actionType.Zoom, actionType.ZoomWindow, actionType.Rotate })
            {
                this.Children.Add(new Button { Content = mode == actionType.None ? "Edit" : mode.ToString(), Command = ViewportCommands.SetMode, CommandParameter = mode });
            }
        }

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
