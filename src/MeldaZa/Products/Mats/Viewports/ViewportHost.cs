using System;
using System.Windows;
using System.Windows.Controls;
using MeldaZa.Products.Mats.Viewports.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// The docking pane a viewport is shown in, with the overlay that covers the viewport while
    /// its content is outdated (e.g. the analytical model before it is recalculated).
    /// </summary>
    public sealed class ViewportHost : ContentControl
    {
        private readonly Grid content = new Grid();
        private ViewportDisplayMode displayMode = ViewportDisplayMode.Regular;

        /// <summary>
        /// A host placed in a view's markup; it has no pane or overlay of its own.
        /// </summary>
        public ViewportHost()
        {
            this.Content = this.content;
        }

        internal ViewportHost(IViewportOverlayViewModel overlay, string header) : this()
        {
            this.Overlay = overlay;
            this.Pane = new RadPane { Header = header, Content = this };
            this.InvalidateDisplayMode();
        }

        /// <summary>
        /// Whether the viewport stays attached while its pane is inactive (set in markup).
        /// </summary>
        public bool AttachAndDetachWhileInactive { get; set; }

        /// <summary>
        /// The layout the host is shown in (set in markup).
        /// </summary>
        public ViewportLayoutMode DisplayMode { get; set; }

        public RadPane Pane { get; }

        public RadPaneGroup PaneGroup { get; private set; }

        public RadSplitContainer Container { get; private set; }

        internal IViewportOverlayViewModel Overlay { get; }

        public string Header
        {
            get => this.Pane.Header as string;
            set => this.Pane.Header = value;
        }

        /// <summary>
        /// Regular shows the viewport; Overlay covers it with the overlay's message and button.
        /// </summary>
        public ViewportDisplayMode DiplayMode
        {
            get => this.displayMode;
            set
            {
                this.displayMode = value;
                this.InvalidateDisplayMode();
            }
        }

        internal static ViewportHost CreateEmpty(IViewportOverlayFactory overlayFactory, string header)
        {
            if (overlayFactory == null)
            {
                throw new ArgumentNullException(nameof(overlayFactory));
            }

            return new ViewportHost(overlayFactory.CreateOverlay(), header);
        }

        /// <summary>
        /// Puts the pane into a pane group inside the split container.
        /// </summary>
        public void InitializeParents(RadSplitContainer container, RadPaneGroup paneGroup, Orientation orientation)
        {
            this.Container = container ?? throw new ArgumentNullException(nameof(container));
            this.PaneGroup = paneGroup ?? throw new ArgumentNullException(nameof(paneGroup));
            container.Orientation = orientation;
            if (!paneGroup.Items.Contains(this.Pane))
            {
                paneGroup.Items.Add(this.Pane);
            }

            if (!container.Items.Contains(paneGroup))
            {
                container.Items.Add(paneGroup);
            }
        }

        /// <summary>
        /// Shows the viewport's view with the overlay above it.
        /// </summary>
        public void Show(object view)
        {
            this.content.Children.Clear();
            if (view is UIElement element)
            {
                this.content.Children.Add(element);
            }

            if (this.Overlay?.View is UIElement overlayView)
            {
                this.content.Children.Add(overlayView);
            }
        }

        public void InvalidateDisplayMode()
        {
            if (this.Overlay != null)
            {
                this.Overlay.Visibility = this.displayMode == ViewportDisplayMode.Overlay ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Takes the display mode and overlay state of another host, e.g. when a viewport is cloned.
        /// </summary>
        internal void CopyOptions(ViewportHost other)
        {
            if (other?.Overlay != null && this.Overlay != null)
            {
                this.Overlay.Message = other.Overlay.Message;
                this.Overlay.ButtonText = other.Overlay.ButtonText;
                this.Overlay.ButtonVisibility = other.Overlay.ButtonVisibility;
            }

            this.DiplayMode = other?.DiplayMode ?? ViewportDisplayMode.Regular;
        }
    }

    /// <summary>
    /// The layouts of the viewports area.
    /// </summary>
    public enum ViewportLayoutMode
    {
        SingleViewport
    }

    /// <summary>
    /// The pane group viewports are docked in.
    /// </summary>
    internal sealed class CustomRadPaneGroup : RadPaneGroup
    {
    }
}
