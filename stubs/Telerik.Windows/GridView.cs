// Stand-in for Telerik's grid view (Telerik.Windows.Controls.GridView): RadGridView, its columns, rows, cells and event arguments.
// The grid view's template holds a WPF DataGrid (GridViewPresenter) that shows the rows in the grid view's columns and turns
// its selection, editing and Delete key into the grid view's own events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>Arguments of a selection change.</summary>
    public class SelectionChangeEventArgs : RadRoutedEventArgs
    {
    }

    /// <summary>Arguments of a selection about to change; setting Cancel keeps the old selection.</summary>
    public class SelectionChangingEventArgs : RadRoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public enum GridViewLengthUnitType
    {
        Auto,
        Pixel,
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

    /// <summary>A column of the grid view; it takes the grid's DataContext (it is the grid's logical child), so its own bindings see the grid's view model.</summary>
    public class GridViewColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(object), typeof(GridViewColumn));

        private GridViewLength width;

        private string uniqueName;

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public Style HeaderCellStyle { get; set; }

        public Style CellStyle { get; set; }

        /// <summary>The name the column is known by; when none is set, a bound column's is its DataMemberBinding's path (e.g. "LoadCaseCoefficients[0].Coefficient").</summary>
        public string UniqueName
        {
            get => uniqueName ?? ((this as GridViewBoundColumnBase)?.DataMemberBinding as Binding)?.Path?.Path;
            set => uniqueName = value;
        }

        public string ColumnGroupName { get; set; }

        /// <summary>The width; a change reaches the shown column at once.</summary>
        public GridViewLength Width
        {
            get => width;
            set
            {
                width = value;
                WidthChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public double MinWidth { get; set; }

        public bool IsSortable { get; set; }

        public bool IsFilterable { get; set; } = true;

        /// <summary>The type of the items the column shows: the element type of its grid's ItemsSource (the column is the grid's logical child).</summary>
        public Type ItemType => (Parent as DataControl)?.ItemsSource?.GetType().GetInterfaces()
            .FirstOrDefault(type => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];

        public bool IsReadOnly { get; set; }

        internal event EventHandler WidthChanged;
    }

    public class GridViewBoundColumnBase : GridViewColumn
    {
        public BindingBase DataMemberBinding { get; set; }
    }

    /// <summary>Column of the DataMemberBinding's value: a text box in edit, or a check box for a true/false value.</summary>
    public class GridViewDataColumn : GridViewBoundColumnBase { }

    /// <summary>Column whose cells pick their value from ItemsSource (the item itself, or its SelectedValueMemberPath), shown by DisplayMemberPath.</summary>
    public class GridViewComboBoxColumn : GridViewBoundColumnBase
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(GridViewComboBoxColumn));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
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
            nameof(SelectedItem), typeof(object), typeof(DataControl), new PropertyMetadata(null, OnItemPropertyChanged));

        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register(
            nameof(CurrentItem), typeof(object), typeof(DataControl), new PropertyMetadata(null, OnItemPropertyChanged));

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

        /// <summary>The selected or the current item was set (by a binding, the code or the control itself).</summary>
        private protected virtual void OnItemPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((DataControl)d).OnItemPropertyChanged(e);
    }

    /// <summary>
    /// The grid view: its template is a GridViewPresenter (a WPF DataGrid) showing the rows of ItemsSource in Columns. Choosing a
    /// row sets SelectedItem and CurrentItem; an edited value is validated (CellValidating) before it reaches the row item;
    /// Delete raises Deleting.
    /// </summary>
    public class RadGridView : DataControl
    {
        private const string PresenterName = "PART_Presenter";

        private static readonly RoutedEvent BeginningEditEvent = Register<GridViewBeginningEditRoutedEventArgs>(nameof(BeginningEdit));

        private static readonly RoutedEvent DeletingEvent = Register<GridViewDeletingEventArgs>(nameof(Deleting));

        private static readonly RoutedEvent CellValidatingEvent = Register<GridViewCellValidatingEventArgs>(nameof(CellValidating));

        private static readonly RoutedEvent CellEditEndedEvent = Register<GridViewCellEditEndedEventArgs>(nameof(CellEditEnded));

        private static readonly RoutedEvent SelectionChangedEvent = Register<SelectionChangeEventArgs>(nameof(SelectionChanged));

        private static readonly RoutedEvent SelectionChangingEvent = Register<SelectionChangingEventArgs>(nameof(SelectionChanging));

        private static readonly ControlTemplate GridViewTemplate = new ControlTemplate(typeof(RadGridView))
        {
            VisualTree = new FrameworkElementFactory(typeof(GridViewPresenter), PresenterName)
        };

        private GridViewPresenter presenter;

        private List<GridViewColumn> logicalColumns = new List<GridViewColumn>();

        public RadGridView()
        {
            Columns.CollectionChanged += (s, e) => OnColumnsChanged();
            Template = GridViewTemplate;
        }

        public Telerik.Windows.Data.RadObservableCollection<GridViewColumn> Columns { get; } = new Telerik.Windows.Data.RadObservableCollection<GridViewColumn>();

        public Telerik.Windows.Data.RadObservableCollection<GridViewColumnGroup> ColumnGroups { get; } = new Telerik.Windows.Data.RadObservableCollection<GridViewColumnGroup>();

        /// <summary>The row whose cell is being edited; null when no cell is in edit.</summary>
        public GridViewRow RowInEditMode { get; internal set; }

        public bool AutoGenerateColumns { get; set; } = true;

        public bool IsReadOnly { get; set; }

        public bool ShowColumnHeaders { get; set; } = true;

        public event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;

        public event EventHandler<GridViewDeletingEventArgs> Deleting;

        public event EventHandler<GridViewCellValidatingEventArgs> CellValidating;

        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded;

        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public event EventHandler<SelectionChangingEventArgs> SelectionChanging;

        protected override IEnumerator LogicalChildren => logicalColumns.GetEnumerator();

        /// <summary>Commits the cell in edit and its row; false when the cell's value is refused.</summary>
        public bool CommitEdit() => presenter?.CommitRow() ?? true;

        /// <summary>Cancels the edit of the cell and its row; the row keeps its values.</summary>
        public bool CancelEdit() => presenter?.CancelRow() ?? true;

        public void ScrollIntoView(object item)
        {
            if (item != null)
            {
                presenter?.ScrollItemIntoView(item);
            }
        }

        /// <summary>Brings the item's row into view, then hands the row (a GridViewRow) to the callback once it is shown.</summary>
        public void ScrollIntoViewAsync(object item, Action<FrameworkElement> scrollFinishedCallback)
        {
            if (presenter == null || item == null)
            {
                scrollFinishedCallback?.Invoke(null);
                return;
            }

            presenter.ScrollItemIntoViewAsync(item, scrollFinishedCallback);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            presenter = GetTemplateChild(PresenterName) as GridViewPresenter;
            presenter?.Attach(this);
        }

        /// <summary>A row of the item, with a cell per column.</summary>
        internal GridViewRow CreateRow(object item)
        {
            var row = new GridViewRow { DataContext = item };
            foreach (var column in Columns)
            {
                row.Cells.Add(new GridViewCell { Owner = this, Column = column, DataContext = item });
            }

            return row;
        }

        internal bool BeginEdit(GridViewCell cell) => presenter?.BeginCellEdit(cell.DataContext, cell.Column) ?? false;

        internal void OnBeginningEdit(GridViewBeginningEditRoutedEventArgs e) => Raise(BeginningEdit, BeginningEditEvent, e);

        internal void OnDeleting(GridViewDeletingEventArgs e) => Raise(Deleting, DeletingEvent, e);

        internal void OnCellValidating(GridViewCellValidatingEventArgs e) => Raise(CellValidating, CellValidatingEvent, e);

        internal void OnCellEditEnded(GridViewCellEditEndedEventArgs e) => Raise(CellEditEnded, CellEditEndedEvent, e);

        internal void OnSelectionChanged(SelectionChangeEventArgs e) => Raise(SelectionChanged, SelectionChangedEvent, e);

        internal void OnSelectionChanging(SelectionChangingEventArgs e) => Raise(SelectionChanging, SelectionChangingEvent, e);

        private protected override void OnItemPropertyChanged(DependencyPropertyChangedEventArgs e) =>
            presenter?.ShowOwnerItem(e.Property == SelectedItemProperty, e.NewValue);

        /// <summary>Owned by a class of their own, not the grid view: XAML would hook a handler named in markup to a routed event of the grid view's, which Raise does not route.</summary>
        private static RoutedEvent Register<T>(string name) =>
            EventManager.RegisterRoutedEvent(name, RoutingStrategy.Bubble, typeof(EventHandler<T>), typeof(EventOwner));

        private static class EventOwner
        {
        }

        /// <summary>
        /// Raises one of the grid's events as the routed event it stands for (the arguments carry it, so that a handler may set
        /// Handled): once a handler marks the arguments handled, the later handlers are skipped.
        /// </summary>
        private void Raise<T>(EventHandler<T> handlers, RoutedEvent routedEvent, T e) where T : RoutedEventArgs
        {
            e.RoutedEvent = e.RoutedEvent ?? routedEvent;
            foreach (var handler in handlers?.GetInvocationList().Cast<EventHandler<T>>() ?? Enumerable.Empty<EventHandler<T>>())
            {
                if (e.Handled)
                {
                    return;
                }

                handler(this, e);
            }
        }

        /// <summary>The columns are the grid's logical children (so they take its DataContext) and are shown anew.</summary>
        private void OnColumnsChanged()
        {
            foreach (var column in logicalColumns.Except(Columns))
            {
                RemoveLogicalChild(column);
            }

            foreach (var column in Columns.Except(logicalColumns))
            {
                AddLogicalChild(column);
            }

            logicalColumns = Columns.ToList();
            presenter?.ShowColumns();
        }
    }

    /// <summary>Arguments of the start of a cell's edit.</summary>
    public class GridViewBeginningEditRoutedEventArgs : RadRoutedEventArgs
    {
    }

    /// <summary>Arguments of the validation of an edited cell; IsValid and ErrorMessage give the result back.</summary>
    public class GridViewCellValidatingEventArgs : RadRoutedEventArgs
    {
        public GridViewCell Cell { get; set; }

        public GridViewRow Row { get; set; }

        public FrameworkElement EditingElement { get; set; }

        public object NewValue { get; set; }

        public bool IsValid { get; set; } = true;

        public string ErrorMessage { get; set; }
    }

    public class GridViewCellEditEndedEventArgs : RadRoutedEventArgs
    {
        /// <summary>The row item of the edited cell.</summary>
        public T GetDataItem<T>() where T : class => Cell?.DataContext as T;

        public GridViewCell Cell { get; set; }

        public GridViewEditAction EditAction { get; set; }

        public object OldData { get; set; }

        public object NewData { get; set; }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewScrollViewer : ScrollViewer { }

    /// <summary>A row of the grid view, as handed to the callers: its DataContext is the row item, with a cell per column.</summary>
    public class GridViewRow : Control
    {
        public IList<GridViewCell> Cells { get; } = new List<GridViewCell>();
    }

    /// <summary>A cell of the grid view: its column, its DataContext the row item.</summary>
    public class GridViewCell : ContentControl
    {
        public Telerik.Windows.Controls.GridViewColumn Column { get; set; }

        internal RadGridView Owner { get; set; }

        /// <summary>Puts the cell in edit in its grid view (its row must be shown); false when it could not.</summary>
        public bool BeginEdit() => Owner?.BeginEdit(this) ?? false;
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

    /// <summary>
    /// The body of a grid view (its template): a WPF DataGrid showing the owner's ItemsSource in the owner's columns. Its
    /// selection and current cell are the owner's SelectedItem and CurrentItem (both ways); the start of a cell's edit raises
    /// BeginningEdit; a committed edit raises CellValidating and writes the value to the row item only when valid (a refused
    /// value keeps the cell in edit, marked with the message, and marks the owner with Validation.HasError), then raises
    /// CellEditEnded; the Delete key raises Deleting.
    /// </summary>
    internal sealed class GridViewPresenter : DataGrid
    {
        private static readonly DependencyProperty CellErrorProperty = DependencyProperty.RegisterAttached(
            "CellError", typeof(object), typeof(GridViewPresenter));

        private RadGridView owner;
        private bool revertingSelection;
        private DataGridCellInfo editingCell;
        private bool writingValue;

        /// <summary>The binding through which a refused cell marks the grid view invalid.</summary>
        private BindingExpressionBase GridError => BindingOperations.GetBindingExpressionBase(owner, CellErrorProperty);

        /// <summary>A refused cell has marked the grid (its other bindings' errors, such as the selected item's, do not count).</summary>
        private bool IsLocked => Validation.GetErrors(owner).Any(error => error.BindingInError == GridError);

        internal void Attach(RadGridView gridView)
        {
            owner = gridView;
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            CanUserDeleteRows = false;
            SelectionMode = DataGridSelectionMode.Single;
            IsReadOnly = owner.IsReadOnly;
            HeadersVisibility = owner.ShowColumnHeaders ? DataGridHeadersVisibility.Column : DataGridHeadersVisibility.None;
            SetBinding(ItemsSourceProperty, new Binding(nameof(owner.ItemsSource)) { Source = owner });
            ShowColumns();
            ShowOwnerItem(true, owner.SelectedItem);
            ShowOwnerItem(false, owner.CurrentItem);

            SelectionChanged += OnSelectionChanged;
            CurrentCellChanged += (s, e) => owner.SetCurrentValue(DataControl.CurrentItemProperty, CurrentItem);
            BeginningEdit += OnBeginningEdit;
            CellEditEnding += OnCellEditEnding;
            owner.PreviewKeyDown += OnPreviewKeyDown;

            // While a refused cell marks the grid invalid its row is not committed: the row's binding group would write the refused value.
            RowEditEnding += (s, e) => e.Cancel |= e.EditAction == DataGridEditAction.Commit && IsLocked;

            // Focus given to the grid view goes to its current cell, so that the keys reach the rows.
            owner.GotKeyboardFocus += (s, e) =>
            {
                if (ReferenceEquals(e.NewFocus, owner))
                {
                    FocusCurrentCell();
                }
            };

            // As the grid view does by default, an edit is committed when the focus leaves the grid.
            owner.IsKeyboardFocusWithinChanged += (s, e) =>
            {
                if (!owner.IsKeyboardFocusWithin)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => CommitRow()));
                }
            };

            // A refused cell marks the grid view itself as invalid (Validation.GetHasError), through this binding.
            BindingOperations.SetBinding(owner, CellErrorProperty, new Binding { Source = string.Empty, Mode = BindingMode.OneTime });
            Validation.SetErrorTemplate(owner, null);
            if (owner.IsKeyboardFocused)
            {
                FocusCurrentCell();
            }
        }

        /// <summary>Shows the owner's columns, in their order.</summary>
        internal void ShowColumns()
        {
            foreach (var column in Columns.OfType<GridViewColumnPresenter>())
            {
                column.Detach();
            }

            Columns.Clear();
            foreach (var column in owner.Columns)
            {
                Columns.Add(new GridViewColumnPresenter(column));
            }
        }

        /// <summary>Selects (or makes current) the item the owner was given.</summary>
        internal void ShowOwnerItem(bool selected, object item)
        {
            if (selected && !Equals(SelectedItem, item))
            {
                SelectedItem = item;
            }
            else if (!selected && !Equals(CurrentItem, item))
            {
                CurrentItem = item;
            }
        }

        internal bool CommitRow()
        {
            // Not while the DataGrid's own commit writes the value (a view model may call CommitEdit or CancelEdit from the setter).
            if (!writingValue) RestoreEditingCell();
            return CommitEdit(DataGridEditingUnit.Row, true);
        }

        internal bool CancelRow()
        {
            if (!writingValue) RestoreEditingCell();
            return CancelEdit(DataGridEditingUnit.Row);
        }

        internal void ScrollItemIntoView(object item)
        {
            if (Items.Contains(item))
            {
                ScrollIntoView(item);
            }
        }

        internal void ScrollItemIntoViewAsync(object item, Action<FrameworkElement> callback)
        {
            ScrollItemIntoView(item);
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => callback?.Invoke(Items.Contains(item) ? owner.CreateRow(item) : null)));
        }

        internal bool BeginCellEdit(object item, GridViewColumn column)
        {
            var shown = Columns.OfType<GridViewColumnPresenter>().FirstOrDefault(c => c.Column == column);
            if (shown == null || !Items.Contains(item))
            {
                return false;
            }

            CurrentCell = new DataGridCellInfo(item, shown);
            return BeginEdit();
        }

        /// <summary>A character typed on a cell out of edit starts its edit with that character, as a DataGrid's text column does.</summary>
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
            if (!e.Handled && !string.IsNullOrEmpty(e.Text) && e.Text != "\u001b")
            {
                e.Handled = BeginEdit(e);
            }
        }

        /// <summary>
        /// A Reset of the items, or the removal of the row in edit, drops a cell in edit without CellEditEnding: the edit is reported
        /// cancelled (unless the change comes from the value being written, whose end is reported by OnCellEditEnding).
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            var dropped = e.Action == NotifyCollectionChangedAction.Reset || (e.OldItems?.Contains(editingCell.Item) ?? false);
            if (dropped && !writingValue && owner?.RowInEditMode != null)
            {
                EndCellEdit(null, owner.RowInEditMode.Cells[Columns.IndexOf(editingCell.Column)], GridViewEditAction.Cancel, null, null);
            }
        }

        /// <summary>
        /// With the focus gone from the grid (or on another of its cells) the DataGrid's current cell is not the cell still in edit:
        /// that cell is made current again, so that it can be committed or cancelled.
        /// </summary>
        private void RestoreEditingCell()
        {
            if (owner.RowInEditMode != null && (CurrentCell.Item != editingCell.Item || CurrentCell.Column != editingCell.Column))
            {
                CurrentCell = editingCell;
            }
        }

        private void FocusCurrentCell()
        {
            var item = SelectedItem ?? CurrentItem;
            var column = CurrentColumn ?? Columns.FirstOrDefault();
            if (item != null && column != null && Items.Contains(item))
            {
                CurrentCell = new DataGridCellInfo(item, column);
                (column.GetCellContent(item)?.Parent as DataGridCell)?.Focus();
            }

            if (!IsKeyboardFocusWithin)
            {
                Focus();
            }
        }

        /// <summary>A row chosen here (by the user, or set through the owner) raises SelectionChanging, which may keep the old row, then SelectionChanged.</summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo boxes of the cells raise their own SelectionChanged, which passes here.
            if (e.OriginalSource != this || revertingSelection)
            {
                return;
            }

            var removed = e.RemovedItems.Cast<object>().ToList();
            var changing = new SelectionChangingEventArgs();
            owner.OnSelectionChanging(changing);
            if (changing.Cancel)
            {
                // The DataGrid is still updating its selected cells: the old row is selected again once it has done.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    revertingSelection = true;
                    SelectedItem = removed.FirstOrDefault();
                    revertingSelection = false;
                    owner.SetCurrentValue(DataControl.SelectedItemProperty, SelectedItem);
                }));
                return;
            }

            owner.SetCurrentValue(DataControl.SelectedItemProperty, SelectedItem);
            owner.OnSelectionChanged(new SelectionChangeEventArgs());
        }

        /// <summary>No other cell begins its edit while a refused cell marks the grid invalid.</summary>
        private void OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (IsLocked)
            {
                e.Cancel = true;
                return;
            }

            owner.OnBeginningEdit(new GridViewBeginningEditRoutedEventArgs());
            owner.RowInEditMode = owner.CreateRow(e.Row.Item);
            editingCell = new DataGridCellInfo(e.Row.Item, e.Column);
        }

        /// <summary>
        /// A committed value is read from the editor in the type of the row item's property and handed to CellValidating; only
        /// when valid is it written to the row item, and CellEditEnded raised. A refused value keeps the cell in edit with the
        /// message. A cancelled edit writes nothing.
        /// </summary>
        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var row = owner.RowInEditMode?.DataContext == e.Row.Item ? owner.RowInEditMode : owner.CreateRow(e.Row.Item);
            var cell = row.Cells[Columns.IndexOf(e.Column)];
            var expression = BindingOperations.GetBindingExpression(e.EditingElement, GridViewColumnPresenter.ValueProperty(e.EditingElement));
            var property = GridViewColumnPresenter.SourceProperty(expression);
            var oldValue = property?.GetValue(expression.ResolvedSource);
            if (e.EditAction == DataGridEditAction.Cancel || expression == null)
            {
                EndCellEdit(expression, cell, GridViewEditAction.Cancel, oldValue, oldValue);
                return;
            }

            var validating = new GridViewCellValidatingEventArgs { Cell = cell, Row = row, EditingElement = e.EditingElement };
            if (GridViewColumnPresenter.TryGetValue(e.EditingElement, expression, property?.PropertyType, out var newValue))
            {
                validating.NewValue = newValue;
                owner.OnCellValidating(validating);
            }
            else
            {
                validating.IsValid = false;
                validating.ErrorMessage = string.Format(CultureInfo.CurrentCulture, "Value '{0}' could not be converted.", (e.EditingElement as TextBox)?.Text);
            }

            if (!validating.IsValid)
            {
                e.Cancel = true;
                MarkInvalid(expression, validating.ErrorMessage);
                MarkInvalid(GridError, validating.ErrorMessage);
                return;
            }

            // The row item may refuse the value itself (INotifyDataErrorInfo): when it did not take it, the editor shows its error and the grid is marked.
            writingValue = true;
            expression.UpdateSource();
            writingValue = false;
            if (Validation.GetHasError(e.EditingElement) && !Equals(property?.GetValue(expression.ResolvedSource), validating.NewValue))
            {
                e.Cancel = true;
                MarkInvalid(GridError, Validation.GetErrors(e.EditingElement)[0].ErrorContent?.ToString());
                return;
            }

            EndCellEdit(expression, cell, GridViewEditAction.Commit, oldValue, validating.NewValue);
        }

        private void EndCellEdit(BindingExpression expression, GridViewCell cell, GridViewEditAction action, object oldValue, object newValue)
        {
            if (expression != null)
            {
                Validation.ClearInvalid(expression);
            }

            Validation.ClearInvalid(GridError);
            owner.RowInEditMode = null;
            owner.OnCellEditEnded(new GridViewCellEditEndedEventArgs { Cell = cell, EditAction = action, OldData = oldValue, NewData = newValue });
        }

        private static void MarkInvalid(BindingExpressionBase expression, string message) =>
            Validation.MarkInvalid(expression, new ValidationError(new DataErrorValidationRule(), expression, message, null));

        /// <summary>Delete, out of edit, raises Deleting with the selected items; unless cancelled or handled, they are removed from ItemsSource.</summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Delete || IsReadOnly || owner.RowInEditMode != null || SelectedItems.Count == 0)
            {
                return;
            }

            e.Handled = true;
            if (!CommitRow())
            {
                return;
            }

            var deleting = new GridViewDeletingEventArgs(SelectedItems.Cast<object>().ToList());
            owner.OnDeleting(deleting);
            if (!deleting.Cancel && !deleting.Handled && owner.ItemsSource is IList list)
            {
                foreach (var item in deleting.Items)
                {
                    list.Remove(item);
                }
            }
        }
    }

    /// <summary>
    /// The DataGrid column showing a grid view column: its header, width and read-only state; a text block (a check box for a
    /// true/false value, a combo box for a combo box column) per cell, and in edit a text box (check box, combo box) whose
    /// binding writes to the row item only when the presenter says so (UpdateSourceTrigger.Explicit).
    /// </summary>
    internal sealed class GridViewColumnPresenter : DataGridColumn
    {
        private static readonly ControlTemplate ErrorTemplate = ControlTemplates.Parse(
            "><StackPanel>" +
            "<Border BorderBrush='Red' BorderThickness='1'><AdornedElementPlaceholder Name='Editor' /></Border>" +
            "<TextBlock Foreground='Red' Background='White' Text='{Binding ElementName=Editor, Path=AdornedElement.(Validation.Errors)[0].ErrorContent}' />" +
            "</StackPanel>");

        private Type dataType;

        public GridViewColumnPresenter(GridViewColumn column)
        {
            Column = column;
            BindingOperations.SetBinding(this, HeaderProperty, new Binding(nameof(column.Header)) { Source = column });
            IsReadOnly = column.IsReadOnly || DataMemberBinding == null;
            CanUserSort = column.IsSortable && DataMemberBinding != null;
            SortMemberPath = DataMemberBinding?.Path?.Path;
            if (column.MinWidth > 0)
            {
                MinWidth = column.MinWidth;
            }

            ShowWidth(column, EventArgs.Empty);
            column.WidthChanged += ShowWidth;
        }

        public GridViewColumn Column { get; }

        private Binding DataMemberBinding => (Column as GridViewBoundColumnBase)?.DataMemberBinding as Binding;

        /// <summary>The editor's (or the cell's) property bound to the column's value.</summary>
        internal static DependencyProperty ValueProperty(FrameworkElement element) => element switch
        {
            TextBox _ => TextBox.TextProperty,
            ToggleButton _ => ToggleButton.IsCheckedProperty,
            ComboBox box when string.IsNullOrEmpty(box.SelectedValuePath) => Selector.SelectedItemProperty,
            ComboBox _ => Selector.SelectedValueProperty,
            _ => TextBlock.TextProperty,
        };

        /// <summary>The property of the row item (or of the object its path leads to) that the binding shows.</summary>
        internal static PropertyDescriptor SourceProperty(BindingExpression expression) =>
            expression?.ResolvedSource == null ? null : TypeDescriptor.GetProperties(expression.ResolvedSource)[expression.ResolvedSourcePropertyName];

        /// <summary>The editor's value in the property's type (a text converted as the binding would); false when the text does not convert.</summary>
        internal static bool TryGetValue(FrameworkElement editor, BindingExpression expression, Type type, out object value)
        {
            value = editor.GetValue(ValueProperty(editor));
            if (editor is ToggleButton box && type == typeof(bool))
            {
                value = box.IsChecked == true;
            }

            if (!(editor is TextBox textBox))
            {
                return true;
            }

            var binding = expression.ParentBinding;
            var culture = binding.ConverterCulture ?? textBox.Language.GetSpecificCulture();
            try
            {
                value = binding.Converter != null ? binding.Converter.ConvertBack(textBox.Text, type, binding.ConverterParameter, culture)
                    : type == null || type.IsAssignableFrom(typeof(string)) ? textBox.Text
                    : TypeDescriptor.GetConverter(type).ConvertFromString(null, culture, textBox.Text);
                return value != DependencyProperty.UnsetValue;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal void Detach() => Column.WidthChanged -= ShowWidth;

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem) => CreateElement(dataItem, false);

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem) => CreateElement(dataItem, true);

        /// <summary>The editor takes the focus; a typed character starts its text, a click opens the combo box or turns the check box.</summary>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            editingElement.Focus();
            switch (editingElement)
            {
                case TextBox textBox when editingEventArgs is TextCompositionEventArgs typed:
                    textBox.Text = typed.Text == "\b" ? string.Empty : typed.Text;
                    textBox.CaretIndex = textBox.Text.Length;
                    break;
                case TextBox textBox:
                    textBox.SelectAll();
                    break;
                case ComboBox comboBox when editingEventArgs is MouseButtonEventArgs:
                    comboBox.IsDropDownOpen = true;
                    break;
                case CheckBox checkBox when editingEventArgs is MouseButtonEventArgs:
                    checkBox.IsChecked = checkBox.IsChecked != true;
                    break;
            }

            return null;
        }

        /// <summary>The presenter has written the value (or refused it) on CellEditEnding.</summary>
        protected override bool CommitCellEdit(FrameworkElement editingElement) => true;

        /// <summary>
        /// Nothing was written to the row item; the editor takes its value back, so that the row's binding group keeps no typed
        /// value to write at the row's commit.
        /// </summary>
        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue) =>
            BindingOperations.GetBindingExpression(editingElement, ValueProperty(editingElement))?.UpdateTarget();

        private FrameworkElement CreateElement(object dataItem, bool editing)
        {
            var binding = DataMemberBinding;
            if (binding == null)
            {
                return new TextBlock();
            }

            FrameworkElement element;
            if (Column is GridViewComboBoxColumn comboColumn)
            {
                var box = new ComboBox { DisplayMemberPath = comboColumn.DisplayMemberPath, SelectedValuePath = comboColumn.SelectedValueMemberPath ?? string.Empty };
                box.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(comboColumn.ItemsSource)) { Source = comboColumn });
                element = box;
            }
            else if (DataType(dataItem) == typeof(bool))
            {
                element = new CheckBox();
            }
            else
            {
                element = editing ? new TextBox() : new TextBlock();
            }

            element.SetBinding(ValueProperty(element), new Binding
            {
                Path = binding.Path,
                Converter = binding.Converter,
                ConverterParameter = binding.ConverterParameter,
                ConverterCulture = binding.ConverterCulture,
                StringFormat = binding.StringFormat,
                Mode = editing ? BindingMode.TwoWay : BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
            });
            if (editing)
            {
                Validation.SetErrorTemplate(element, ErrorTemplate);
            }
            else if (!(element is TextBlock))
            {
                element.IsHitTestVisible = false;
                element.Focusable = false;
            }

            return element;
        }

        /// <summary>The type of the column's values (found once, on a row item), without its Nullable.</summary>
        private Type DataType(object dataItem)
        {
            if (dataType == null && dataItem != null)
            {
                var probe = new FrameworkElement { DataContext = dataItem };
                var expression = (BindingExpression)probe.SetBinding(FrameworkElement.TagProperty, new Binding { Path = DataMemberBinding.Path, Mode = BindingMode.OneWay });
                dataType = SourceProperty(expression)?.PropertyType;
            }

            return dataType == null ? null : Nullable.GetUnderlyingType(dataType) ?? dataType;
        }

        private void ShowWidth(object sender, EventArgs e)
        {
            var width = Column.Width;
            Width = width.UnitType switch
            {
                GridViewLengthUnitType.Pixel => new DataGridLength(width.Value),
                GridViewLengthUnitType.Star => new DataGridLength(width.Value, DataGridLengthUnitType.Star),
                _ => DataGridLength.Auto,
            };
        }
    }
}
