// Stand-in for Telerik's grid view (Telerik.Windows.Controls.GridView): RadGridView, its columns, rows, cells and event arguments.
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
