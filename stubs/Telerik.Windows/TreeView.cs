// Stand-in for Telerik's tree view (Telerik.Windows.Controls): RadTreeView and its items.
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
    /// <summary>As the real control, an items control (not a WPF tree view) whose containers are <see cref="RadTreeViewItem"/>s.</summary>
    public class RadTreeView : System.Windows.Controls.ItemsControl
    {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(RadTreeView), new FrameworkPropertyMetadata(null));

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public void ExpandAll() => RadTreeViewItem.SetExpanded(this, true);

        public void CollapseAll() => RadTreeViewItem.SetExpanded(this, false);

        /// <summary>The tree's own key handling, which the contours panel calls by name for the arrow keys; this stand-in's keys move nothing.</summary>
        protected virtual void HandleKeyDown(System.Windows.Input.KeyEventArgs e)
        {
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTreeViewItem;
    }

    public class RadTreeViewItem : HeaderedItemsControl
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            nameof(IsSelected), typeof(bool), typeof(RadTreeViewItem), new FrameworkPropertyMetadata(false, OnIsSelectedChanged));

        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            nameof(IsExpanded), typeof(bool), typeof(RadTreeViewItem), new FrameworkPropertyMetadata(false));

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        internal static void SetExpanded(System.Windows.Controls.ItemsControl parent, bool expanded)
        {
            foreach (var item in parent.Items)
            {
                if (parent.ItemContainerGenerator.ContainerFromItem(item) is RadTreeViewItem container)
                {
                    container.IsExpanded = expanded;
                    SetExpanded(container, expanded);
                }
            }
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTreeViewItem;

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (RadTreeViewItem)d;
            var tree = item.ParentOfType<RadTreeView>();
            if ((bool)e.NewValue && tree != null)
            {
                tree.SelectedItem = ItemsControlFromItemContainer(item)?.ItemContainerGenerator.ItemFromContainer(item) ?? item;
            }
        }
    }
}
