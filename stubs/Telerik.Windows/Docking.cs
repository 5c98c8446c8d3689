// Stand-in for Telerik's docking (Telerik.Windows.Controls.Docking): RadDocking, its split containers, pane groups and panes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadDocking : ItemsControl
    {
        public RadPane ActivePane { get; set; }

        public RetainSizeMode RetainPaneSizeMode { get; set; }

        public event EventHandler<Docking.ActivePangeChangedEventArgs> ActivePaneChanged;

        public event EventHandler<RadRoutedEventArgs> PaneStateChange;

        public event EventHandler<Docking.StateChangeEventArgs> Close;
    }

    public enum RetainSizeMode
    {
        None,
        Floating,
        DockingAndFloating
    }

    public class RadSplitContainer : ItemsControl
    {
        public Orientation Orientation { get; set; }

        public Docking.DockState InitialPosition { get; set; }
    }

    public class RadPaneGroup : System.Windows.Controls.Primitives.Selector { }

    public class RadPane : HeaderedContentControl
    {
        public bool IsFloating { get; set; }

        public bool IsActive { get; set; }

        public bool IsHidden { get; set; }

        public bool IsPinned { get; set; } = true;

        public bool CanUserClose { get; set; } = true;

        public bool CanFloat { get; set; } = true;

        public bool CanUserPin { get; set; } = true;

        public DataTemplate ContextMenuTemplate { get; set; }

        public void RemoveFromParent()
        {
            if (Parent is ItemsControl parent) parent.Items.Remove(this);
        }
    }
}

namespace Telerik.Windows.Controls.Docking
{
    public enum DockState
    {
        DockedLeft,
        DockedBottom,
        DockedRight,
        DockedTop,
        Floating
    }

    public class ActivePangeChangedEventArgs : RadRoutedEventArgs
    {
        public ActivePangeChangedEventArgs(Telerik.Windows.Controls.RadPane oldPane, Telerik.Windows.Controls.RadPane newPane)
        {
            OldPane = oldPane;
            NewPane = newPane;
        }

        public Telerik.Windows.Controls.RadPane OldPane { get; }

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
