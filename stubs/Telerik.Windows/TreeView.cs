// Stand-in for Telerik's tree view (Telerik.Windows.Controls): RadTreeView and its items.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// As the real control, an items control (not a WPF tree view) whose containers are <see cref="RadTreeViewItem"/>s. One item
    /// is selected at a time, by a click on its header or by the arrow keys; SelectedItem is the selected data item, and setting
    /// it (from its binding) selects that item's container.
    /// </summary>
    public class RadTreeView : System.Windows.Controls.ItemsControl
    {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(RadTreeView), new FrameworkPropertyMetadata(null, OnSelectedItemChanged));

        /// <summary>The items scroll; the items panel is the items control's own stack panel.</summary>
        private static readonly ControlTemplate TreeTemplate = ControlTemplates.Parse(
            @"TargetType=""ItemsControl"">
                <ScrollViewer Focusable=""False"" HorizontalScrollBarVisibility=""Auto"" VerticalScrollBarVisibility=""Auto"">
                  <ItemsPresenter />
                </ScrollViewer>");

        /// <summary>The item the arrow keys or a press moved to last when the bound selection refused it (a header in the contours tree): the next key moves on from there.</summary>
        internal RadTreeViewItem current;

        public RadTreeView() => Template = TreeTemplate;

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public void ExpandAll() => SetExpanded(this, true);

        public void CollapseAll() => SetExpanded(this, false);

        /// <summary>
        /// The tree's own key handling, also called by name by the contours panel for the arrow keys: Up and Down select the
        /// previous or next item shown, Right expands the item or goes to its first child, Left collapses it or goes to its parent.
        /// </summary>
        protected virtual void HandleKeyDown(KeyEventArgs e)
        {
            var shown = Containers(this, true).ToList();
            if (shown.Count == 0 || (e.Key != Key.Up && e.Key != Key.Down && e.Key != Key.Left && e.Key != Key.Right)) return;

            var from = shown.Contains(current) ? current : shown.FirstOrDefault(item => item.IsSelected);
            int index = shown.IndexOf(from);
            RadTreeViewItem to = null;
            if (from == null)
            {
                to = shown[0];
            }
            else if (e.Key == Key.Up || e.Key == Key.Down)
            {
                to = shown.ElementAtOrDefault(e.Key == Key.Up ? index - 1 : index + 1);
            }
            else if (from.HasItems && from.IsExpanded != (e.Key == Key.Right))
            {
                from.SetCurrentValue(RadTreeViewItem.IsExpandedProperty, e.Key == Key.Right);
            }
            else if (e.Key == Key.Right)
            {
                to = shown.ElementAtOrDefault(index + 1) is RadTreeViewItem next && ItemsControlFromItemContainer(next) == from ? next : null;
            }
            else
            {
                to = ItemsControlFromItemContainer(from) as RadTreeViewItem;
            }

            if (to != null)
            {
                to.SetCurrentValue(RadTreeViewItem.IsSelectedProperty, true);
                to.BringIntoView();
                current = to.IsSelected ? null : to;
            }

            e.Handled = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled) HandleKeyDown(e);
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTreeViewItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            (element as RadTreeViewItem)?.Prepare(this, item);
        }

        /// <summary>The containers made so far under the parent, in the order shown; with shownOnly, those shown and enabled, below expanded items only.</summary>
        private static IEnumerable<RadTreeViewItem> Containers(System.Windows.Controls.ItemsControl parent, bool shownOnly)
        {
            foreach (var container in Children(parent))
            {
                if (shownOnly && (container.Visibility != Visibility.Visible || !container.IsEnabled)) continue;
                yield return container;
                if (shownOnly && !container.IsExpanded) continue;
                foreach (var descendant in Containers(container, shownOnly)) yield return descendant;
            }
        }

        private static IEnumerable<RadTreeViewItem> Children(System.Windows.Controls.ItemsControl parent) =>
            Enumerable.Range(0, parent.Items.Count).Select(parent.ItemContainerGenerator.ContainerFromIndex).OfType<RadTreeViewItem>();

        /// <summary>Each container is laid out once expanded, so that its children's containers exist for the next level.</summary>
        private static void SetExpanded(System.Windows.Controls.ItemsControl parent, bool expanded)
        {
            foreach (var container in Children(parent).ToList())
            {
                container.SetCurrentValue(RadTreeViewItem.IsExpandedProperty, expanded);
                if (expanded) container.UpdateLayout();
                SetExpanded(container, expanded);
            }
        }

        /// <summary>Only the container of the new item stays selected (each container's IsSelected pushes on to its item's binding).</summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tree = (RadTreeView)d;
            tree.current = null;
            foreach (var container in Containers(tree, false).ToList())
            {
                container.SetCurrentValue(RadTreeViewItem.IsSelectedProperty, Equals(container.Item, tree.SelectedItem));
            }
        }
    }

    /// <summary>As the real item, a headered items control: its header shown through the tree's item template, a toggle for IsExpanded, and its children below while expanded.</summary>
    public class RadTreeViewItem : HeaderedItemsControl
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            nameof(IsSelected), typeof(bool), typeof(RadTreeViewItem), new FrameworkPropertyMetadata(false, OnIsSelectedChanged));

        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            nameof(IsExpanded), typeof(bool), typeof(RadTreeViewItem), new FrameworkPropertyMetadata(false));

        /// <summary>The header row (toggle, then the header highlighted while selected) over the children, indented and shown while expanded.</summary>
        private static readonly ControlTemplate ContainerTemplate = ControlTemplates.Parse(
            @"TargetType=""HeaderedItemsControl"">
                <ControlTemplate.Resources>
                  <BooleanToVisibilityConverter x:Key=""VisibleWhenTrue"" />
                </ControlTemplate.Resources>
                <StackPanel>
                  <DockPanel x:Name=""HeaderRow"" Background=""Transparent"">
                    <Grid DockPanel.Dock=""Left"" Width=""16"">
                      <ToggleButton Content=""+"" Focusable=""False""
                                    IsChecked=""{Binding IsExpanded, RelativeSource={RelativeSource TemplatedParent}, Mode=TwoWay}""
                                    Visibility=""{Binding HasItems, RelativeSource={RelativeSource TemplatedParent}, Converter={StaticResource VisibleWhenTrue}}"" />
                    </Grid>
                    <Grid>
                      <Rectangle Fill=""{x:Static SystemColors.HighlightBrush}"" Opacity=""0.3""
                                 Visibility=""{Binding IsSelected, RelativeSource={RelativeSource TemplatedParent}, Converter={StaticResource VisibleWhenTrue}}"" />
                      <ContentPresenter Content=""{TemplateBinding Header}"" ContentTemplate=""{TemplateBinding HeaderTemplate}""
                                        ContentTemplateSelector=""{TemplateBinding HeaderTemplateSelector}"" />
                    </Grid>
                  </DockPanel>
                  <ItemsPresenter Margin=""16,0,0,0""
                                  Visibility=""{Binding IsExpanded, RelativeSource={RelativeSource TemplatedParent}, Converter={StaticResource VisibleWhenTrue}}"" />
                </StackPanel>");

        public RadTreeViewItem() => Template = ContainerTemplate;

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

        /// <summary>The tree this container was made for; null until it is prepared (the item container style applies before).</summary>
        internal RadTreeView Tree { get; private set; }

        /// <summary>The data item this container shows.</summary>
        internal object Item { get; private set; }

        /// <summary>A new container is selected as the tree's SelectedItem says, whatever its item's own IsSelected held.</summary>
        internal void Prepare(RadTreeView tree, object item)
        {
            Tree = tree;
            Item = item;
            SetCurrentValue(IsSelectedProperty, Equals(item, tree.SelectedItem));
        }

        /// <summary>
        /// A press on the header row (the toggle and check boxes take their own) focuses the tree, for the arrow keys, selects the item
        /// and makes it the one the keys start from. A disabled child's press, which WPF hands to its enabled parent, is outside the
        /// parent's header row and selects nothing.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (e.Handled || Tree == null || !(GetTemplateChild("HeaderRow") is FrameworkElement row && new Rect(row.RenderSize).Contains(e.GetPosition(row)))) return;
            Tree.Focus();
            SetCurrentValue(IsSelectedProperty, true);
            Tree.current = IsSelected ? null : this;
            e.Handled = true;
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTreeViewItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (Tree != null) (element as RadTreeViewItem)?.Prepare(Tree, item);
        }

        /// <summary>A container whose item the tree's SelectedItem did not take (its binding refused it: WPF restores the value unchanged) is unselected again.</summary>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (RadTreeViewItem)d;
            if ((bool)e.NewValue && item.Tree != null)
            {
                item.Tree.SetCurrentValue(RadTreeView.SelectedItemProperty, item.Item);
                if (!Equals(item.Tree.SelectedItem, item.Item)) item.SetCurrentValue(IsSelectedProperty, false);
            }
        }
    }
}
