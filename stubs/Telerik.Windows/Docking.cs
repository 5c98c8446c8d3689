// Stand-in for Telerik's docking (Telerik.Windows.Controls.Docking): RadDocking, its split containers, pane groups and panes.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// As the real control, an items control of split containers; here they lie side by side over its whole area (no
    /// floating windows or document host). It keeps the active pane: setting ActivePane (as a pane made active does)
    /// deactivates the previous pane and raises ActivePaneChanged.
    /// </summary>
    public class RadDocking : ItemsControl
    {
        public static readonly DependencyProperty ActivePaneProperty = DependencyProperty.Register(
            nameof(ActivePane), typeof(RadPane), typeof(RadDocking), new FrameworkPropertyMetadata(null, OnActivePaneChanged));

        public RadDocking()
        {
            ItemsPanel = RadSplitContainer.SideBySide;
        }

        public RadPane ActivePane
        {
            get => (RadPane)GetValue(ActivePaneProperty);
            set => SetValue(ActivePaneProperty, value);
        }

        public RetainSizeMode RetainPaneSizeMode { get; set; }

        public event EventHandler<Docking.ActivePangeChangedEventArgs> ActivePaneChanged;

        /// <summary>Raised when a pane in the layout is hidden (a hidden pane leaves its group, so showing it again raises nothing); the pane is the arguments' OriginalSource.</summary>
        public event EventHandler<RadRoutedEventArgs> PaneStateChange;

        /// <summary>Raised when a pane is closed: hidden by its close button or by setting its IsHidden.</summary>
        public event EventHandler<Docking.StateChangeEventArgs> Close;

        internal void OnPaneStateChange(RadPane pane) => PaneStateChange?.Invoke(this, new RadRoutedEventArgs(null, pane));

        internal void OnClose(RadPane pane) => Close?.Invoke(this, new Docking.StateChangeEventArgs(new[] { pane }));

        private static void OnActivePaneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var docking = (RadDocking)d;
            var oldPane = (RadPane)e.OldValue;
            var newPane = (RadPane)e.NewValue;
            if (oldPane != null) oldPane.IsActive = false;
            if (newPane != null) newPane.IsActive = true;
            docking.ActivePaneChanged?.Invoke(docking, new Docking.ActivePangeChangedEventArgs(newPane));
        }
    }

    public enum RetainSizeMode
    {
        DockingAndFloating
    }

    /// <summary>
    /// As the real control, an items control of pane groups and split containers; it splits its area between them in
    /// equal parts along <see cref="Orientation"/> (Horizontal: side by side), and is hidden while none of them is shown.
    /// </summary>
    public class RadSplitContainer : ItemsControl
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            nameof(Orientation), typeof(Orientation), typeof(RadSplitContainer), new FrameworkPropertyMetadata(Orientation.Horizontal, OnOrientationChanged));

        /// <summary>The items panels: a uniform grid of one row or one column, which gives each shown item an equal part and collapsed ones none.</summary>
        internal static readonly ItemsPanelTemplate SideBySide = UniformPanel(UniformGrid.RowsProperty);

        private static readonly ItemsPanelTemplate Stacked = UniformPanel(UniformGrid.ColumnsProperty);

        public RadSplitContainer()
        {
            ItemsPanel = SideBySide;
        }

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public Docking.DockState InitialPosition { get; set; }

        private static ItemsPanelTemplate UniformPanel(DependencyProperty single)
        {
            var panel = new FrameworkElementFactory(typeof(UniformGrid));
            panel.SetValue(single, 1);
            return new ItemsPanelTemplate(panel);
        }

        private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((RadSplitContainer)d).ItemsPanel = (Orientation)e.NewValue == Orientation.Vertical ? Stacked : SideBySide;

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            UpdateVisibility(this);
        }

        /// <summary>Shows a pane group or split container, and each one above it, while any of its items is shown.</summary>
        internal static void UpdateVisibility(ItemsControl parent)
        {
            for (; parent is RadPaneGroup || parent is RadSplitContainer; parent = parent.Parent as ItemsControl)
            {
                parent.Visibility = parent.Items.OfType<UIElement>().Any(item => item.Visibility != Visibility.Collapsed) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }

    /// <summary>
    /// As the real control, a selector of panes (a tab control there); here its panes fill its whole area (the code puts one
    /// pane in each group), and it is hidden while all its panes are.
    /// </summary>
    public class RadPaneGroup : Selector
    {
        private static readonly ItemsPanelTemplate FillPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Grid)));

        public RadPaneGroup()
        {
            ItemsPanel = FillPanel;
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            RadSplitContainer.UpdateVisibility(this);
        }
    }

    /// <summary>
    /// As the real control, a headered content control: a header row with the Header and, while the user may close the
    /// pane, a close button, and the content filling the rest. Pressing the mouse inside the pane makes it active, as
    /// setting IsActive does: it becomes its docking's ActivePane. The close button hides the pane; a hidden pane leaves
    /// its group (so the layout no longer holds it) and is closed (its docking raises Close).
    /// </summary>
    public class RadPane : HeaderedContentControl
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(RadPane), new FrameworkPropertyMetadata(false, OnIsActiveChanged));

        public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.Register(
            nameof(IsHidden), typeof(bool), typeof(RadPane), new FrameworkPropertyMetadata(false, OnIsHiddenChanged));

        public static readonly DependencyProperty CanUserCloseProperty = DependencyProperty.Register(
            nameof(CanUserClose), typeof(bool), typeof(RadPane), new FrameworkPropertyMetadata(true));

        private static readonly ControlTemplate PaneTemplate = CreateTemplate();

        public RadPane()
        {
            Template = PaneTemplate;
        }

        public bool IsFloating { get; set; }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public bool IsHidden
        {
            get => (bool)GetValue(IsHiddenProperty);
            set => SetValue(IsHiddenProperty, value);
        }

        public bool CanUserClose
        {
            get => (bool)GetValue(CanUserCloseProperty);
            set => SetValue(CanUserCloseProperty, value);
        }

        public bool CanFloat { get; set; } = true;

        public bool CanUserPin { get; set; } = true;

        public DataTemplate ContextMenuTemplate { get; set; }

        public void RemoveFromParent()
        {
            if (Parent is ItemsControl parent) parent.Items.Remove(this);
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            IsActive = true;
        }

        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pane = (RadPane)d;
            var docking = pane.ParentOfType<RadDocking>();
            if (pane.IsActive && docking != null) docking.ActivePane = pane;
        }

        private static void OnIsHiddenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pane = (RadPane)d;
            var docking = pane.ParentOfType<RadDocking>();
            pane.Visibility = pane.IsHidden ? Visibility.Collapsed : Visibility.Visible;
            RadSplitContainer.UpdateVisibility(pane.Parent as ItemsControl);
            // Out of its group before Close, so that the closing viewport's layout removal finds nothing above the pane to climb.
            if (pane.IsHidden) pane.RemoveFromParent();
            docking?.OnPaneStateChange(pane);
            if (pane.IsHidden) docking?.OnClose(pane);
        }

        private static void OnCloseClick(object sender, RoutedEventArgs e)
        {
            if (((FrameworkElement)sender).TemplatedParent is RadPane pane)
            {
                pane.IsHidden = true;
                e.Handled = true;
            }
        }

        private static ControlTemplate CreateTemplate()
        {
            var closeButton = new FrameworkElementFactory(typeof(Button));
            closeButton.SetValue(DockPanel.DockProperty, Dock.Right);
            closeButton.SetValue(ContentControl.ContentProperty, "x");
            // Not focusable: the press activating an inactive pane moves the focus to its editor, which would otherwise un-press the button.
            closeButton.SetValue(FocusableProperty, false);
            closeButton.SetBinding(VisibilityProperty, new Binding(nameof(CanUserClose)) { RelativeSource = RelativeSource.TemplatedParent, Converter = new BooleanToVisibilityConverter() });
            closeButton.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnCloseClick));

            var header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(Header)) { RelativeSource = RelativeSource.TemplatedParent });

            var headerRow = new FrameworkElementFactory(typeof(DockPanel));
            headerRow.SetValue(DockPanel.DockProperty, Dock.Top);
            headerRow.AppendChild(closeButton);
            headerRow.AppendChild(header);

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(Content)) { RelativeSource = RelativeSource.TemplatedParent });

            var root = new FrameworkElementFactory(typeof(DockPanel));
            root.AppendChild(headerRow);
            root.AppendChild(content);
            return new ControlTemplate(typeof(RadPane)) { VisualTree = root };
        }
    }
}

namespace Telerik.Windows.Controls.Docking
{
    public enum DockState
    {
        Floating
    }

    public class ActivePangeChangedEventArgs : RadRoutedEventArgs
    {
        public ActivePangeChangedEventArgs(Telerik.Windows.Controls.RadPane newPane)
        {
            NewPane = newPane;
        }

        public Telerik.Windows.Controls.RadPane NewPane { get; }
    }

    /// <summary>Arguments of a change of the state of panes (closing them among others).</summary>
    public class StateChangeEventArgs : RadRoutedEventArgs
    {
        public StateChangeEventArgs(IEnumerable<Telerik.Windows.Controls.RadPane> panes)
        {
            Panes = panes.ToList();
        }

        public IEnumerable<Telerik.Windows.Controls.RadPane> Panes { get; }
    }
}
