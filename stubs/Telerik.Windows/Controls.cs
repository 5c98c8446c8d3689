// Stand-in for the Telerik.Windows.Controls WPF controls: plain WPF controls with the members the code and XAML use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Docking")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Data")]

namespace Telerik.Windows
{
    /// <summary>Routed event arguments of the Telerik controls.</summary>
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs() { }

        public RadRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>Visual tree look-ups: descendants and ancestors of a given type.</summary>
    public static class ChildrenOfTypeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null) yield break;
            int count = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(element) : 0;
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match) yield return match;
                foreach (var descendant in child.ChildrenOfType<T>()) yield return descendant;
            }
        }

        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var parent = GetParent(element); parent != null; parent = GetParent(parent))
            {
                if (parent is T match) return match;
            }

            return null;
        }

        /// <summary>The ancestors of the element, nearest first.</summary>
        public static IEnumerable<DependencyObject> GetParents(this DependencyObject element)
        {
            for (var parent = GetParent(element); parent != null; parent = GetParent(parent))
            {
                yield return parent;
            }
        }

        public static T GetVisualParent<T>(this DependencyObject element) where T : DependencyObject => element.ParentOfType<T>();

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element == null) return null;
            var parent = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : null;
            return parent ?? (element as FrameworkElement)?.Parent ?? LogicalTreeHelper.GetParent(element);
        }
    }

    public class RadButton : Button { }

    public class RadToggleButton : ToggleButton { }

    public class RadRadioButton : RadioButton { }

    public class RadDropDownButton : RadButton
    {
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(RadDropDownButton));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(RadDropDownButton), new PropertyMetadata(false, OnIsOpenChanged));

        public event RoutedEventHandler DropDownOpened;

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (RadDropDownButton)d;
            if ((bool)e.NewValue) button.DropDownOpened?.Invoke(button, new RoutedEventArgs());
        }
    }

    public class RadComboBox : ComboBox { }

    public class RadListBox : ListBox { }

    public class RadExpander : Expander { }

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

    public class RadWatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkContentProperty =
            DependencyProperty.Register(nameof(WatermarkContent), typeof(object), typeof(RadWatermarkTextBox));

        public object WatermarkContent
        {
            get => GetValue(WatermarkContentProperty);
            set => SetValue(WatermarkContentProperty, value);
        }
    }

    public class RadNumericUpDown : RangeBase { }

    public class RadSlider : Slider { }

    /// <summary>As the real item, a headered items control and a command source (not a WPF menu item).</summary>
    public class RadMenuItem : HeaderedItemsControl, System.Windows.Input.ICommandSource
    {
        public static readonly DependencyProperty IsSeparatorProperty =
            DependencyProperty.Register(nameof(IsSeparator), typeof(bool), typeof(RadMenuItem));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(RadMenuItem));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(RadMenuItem));

        public static readonly DependencyProperty IsCheckableProperty =
            DependencyProperty.Register(nameof(IsCheckable), typeof(bool), typeof(RadMenuItem));

        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(nameof(IsChecked), typeof(bool), typeof(RadMenuItem));

        public System.Windows.Input.ICommand Command
        {
            get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public IInputElement CommandTarget => null;

        public bool IsCheckable
        {
            get => (bool)GetValue(IsCheckableProperty);
            set => SetValue(IsCheckableProperty, value);
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public bool IsSeparator
        {
            get => (bool)GetValue(IsSeparatorProperty);
            set => SetValue(IsSeparatorProperty, value);
        }
    }

    /// <summary>Arguments of a selection change: the items added to and removed from the selection.</summary>
    public class SelectionChangeEventArgs : RadRoutedEventArgs
    {
        public SelectionChangeEventArgs(RoutedEvent routedEvent, IList<object> removedItems, IList<object> addedItems)
            : base(routedEvent, null)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }
    }

    /// <summary>Arguments of a selection about to change; setting Cancel keeps the old selection.</summary>
    public class SelectionChangingEventArgs : RadRoutedEventArgs
    {
        public SelectionChangingEventArgs(RoutedEvent routedEvent, IList<object> removedItems, IList<object> addedItems)
            : base(routedEvent, null)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }

        public bool Cancel { get; set; }
    }

    public enum GridViewLengthUnitType
    {
        Auto,
        Pixel,
        SizeToCells,
        SizeToHeader,
        Star
    }

    public struct GridViewLength
    {
        public GridViewLength(double value, GridViewLengthUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public double Value { get; }

        public GridViewLengthUnitType UnitType { get; }

        public GridViewLength(double pixels)
            : this(pixels, GridViewLengthUnitType.Pixel)
        {
        }

        public static implicit operator GridViewLength(double pixels) => new GridViewLength(pixels);
    }

    public enum GridViewEditAction
    {
        Cancel,
        Commit
    }

    public class GridViewColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(object), typeof(GridViewColumn));

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public Style HeaderCellStyle { get; set; }

        public Style CellStyle { get; set; }

        public string UniqueName { get; set; }

        public string ColumnGroupName { get; set; }

        public GridViewLength Width { get; set; }

        public double MinWidth { get; set; }

        public bool IsSortable { get; set; }

        public bool IsFilterable { get; set; } = true;

        /// <summary>The type of the items the column shows.</summary>
        public Type ItemType { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsVisible { get; set; } = true;
    }

    public class GridViewBoundColumnBase : GridViewColumn
    {
        public System.Windows.Data.BindingBase DataMemberBinding { get; set; }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase { }

    /// <summary>Column whose cells pick their value from ItemsSource (the item itself, or its SelectedValueMemberPath), shown by DisplayMemberPath.</summary>
    public class GridViewComboBoxColumn : GridViewBoundColumnBase
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(System.Collections.IEnumerable), typeof(GridViewComboBoxColumn));

        public System.Collections.IEnumerable ItemsSource
        {
            get => (System.Collections.IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string DisplayMemberPath { get; set; }

        public string SelectedValueMemberPath { get; set; }
    }

    public class GridViewColumnGroup
    {
        public string Name { get; set; }

        public object Header { get; set; }

        public Style HeaderStyle { get; set; }

        public Telerik.Windows.Data.RadObservableCollection<GridViewColumnGroup> ChildGroups { get; } = new Telerik.Windows.Data.RadObservableCollection<GridViewColumnGroup>();
    }

    /// <summary>Base of the Telerik data controls (as the real one, a control, not a WPF items control): carries the items source, the selected and the current item.</summary>
    public abstract class DataControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(object), typeof(DataControl));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(DataControl));

        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register(
            nameof(CurrentItem), typeof(object), typeof(DataControl));

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public object CurrentItem
        {
            get => GetValue(CurrentItemProperty);
            set => SetValue(CurrentItemProperty, value);
        }
    }

    public class RadGridView : DataControl
    {
        public Telerik.Windows.Data.RadObservableCollection<GridViewColumn> Columns { get; } = new Telerik.Windows.Data.RadObservableCollection<GridViewColumn>();

        public Telerik.Windows.Data.RadObservableCollection<GridViewColumnGroup> ColumnGroups { get; } = new Telerik.Windows.Data.RadObservableCollection<GridViewColumnGroup>();

        public GridView.GridViewRow RowInEditMode { get; protected set; }

        public bool AutoGenerateColumns { get; set; } = true;

        public bool IsReadOnly { get; set; }

        public bool ShowColumnHeaders { get; set; } = true;

        public event EventHandler<GridView.GridViewDeletingEventArgs> Deleting;

        public event EventHandler<GridViewCellValidatingEventArgs> CellValidating;

        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded;

        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public event EventHandler<SelectionChangingEventArgs> SelectionChanging;

        public bool CommitEdit() => true;

        public bool CancelEdit() => true;

        public void ScrollIntoView(object item) { }

        public void ScrollIntoViewAsync(object item, Action<FrameworkElement> scrollFinishedCallback) => scrollFinishedCallback?.Invoke(null);
    }

    /// <summary>Arguments of the validation of an edited cell; IsValid and ErrorMessage give the result back.</summary>
    public class GridViewCellValidatingEventArgs : RadRoutedEventArgs
    {
        public GridView.GridViewCell Cell { get; set; }

        public GridView.GridViewRow Row { get; set; }

        public FrameworkElement EditingElement { get; set; }

        public object OldValue { get; set; }

        public object NewValue { get; set; }

        public bool IsValid { get; set; } = true;

        public string ErrorMessage { get; set; }
    }

    public class GridViewCellEditEndedEventArgs : RadRoutedEventArgs
    {
        /// <summary>The row item of the edited cell.</summary>
        public T GetDataItem<T>() where T : class => Cell?.DataContext as T;

        public GridView.GridViewCell Cell { get; set; }

        public GridViewEditAction EditAction { get; set; }

        public object OldData { get; set; }

        public object NewData { get; set; }
    }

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

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewScrollViewer : ScrollViewer { }

    public class GridViewRow : Control
    {
        public object Item => DataContext;

        public IList<GridViewCell> Cells { get; } = new List<GridViewCell>();
    }

    public class GridViewCell : ContentControl
    {
        public Telerik.Windows.Controls.GridViewColumn Column { get; set; }

        public object Value { get; set; }

        public bool IsInEditMode { get; private set; }

        /// <summary>Puts the cell in edit mode; true when it was not already.</summary>
        public bool BeginEdit()
        {
            var wasEditing = IsInEditMode;
            IsInEditMode = true;
            return !wasEditing;
        }
    }

    /// <summary>Arguments of the deletion of rows; setting Cancel keeps them.</summary>
    public class GridViewDeletingEventArgs : RadRoutedEventArgs
    {
        public GridViewDeletingEventArgs(IEnumerable<object> items)
        {
            Items = items;
        }

        public IEnumerable<object> Items { get; }

        public bool Cancel { get; set; }
    }
}
