/*
 * Provides the shared logic for a grid-based panel that edits a list of definitions: it holds the
 * row collection, the selected row and the grid commands, and it routes grid events into
 * validation and form updates. Activation rebinds the rows, restores the earlier selection by
 * label and scrolls to a pending row, and deactivation or a model change detaches the collection
 * handlers again. Cell validation copies the edited value onto the row's model copy through
 * reflection, using the column's unique name as a property path, and reports the first error back
 * to the grid. Derived panels supply new rows and can override the form, removal, assignment and
 * collection hooks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using JetBrains.Annotations;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.CoreAssets.GUI.DesktopControls.Utils;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using System.Windows.Controls.Primitives;
using MeldaZa.Products.Mats.Core.Application;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.Core
{
    internal abstract class DefinitionViewModelBase<TRow, TView>
        : ProjectDataPanelViewModelBase<TView>, IDefinitionPanelViewModel
        where TView : class, IDefinitionPanelView
        where TRow : class, IDefinition
    {
        /// <summary>
        /// Backing field for SelectedItem; it is only written through the setter so the refresh
        /// chain there runs each time.
        /// </summary>
        private TRow selectedItem;
        /// <summary>
        /// When true, ScrollTo falls back to the first row if no match is found, so the panel is
        /// not left without a selection.
        /// </summary>
        protected bool KeepAnyItemSelected { get; set; } = true;
        protected abstract TRow CreateNewRow();
        private bool isAutoSizeColumnWidthEnabled;
        /// <summary>
        /// Hash of ItemsData recorded at the last activation; a different value on the next
        /// activation is treated as a changed model and forces the grid to rebind.
        /// </summary>
        private int? lastItemsDataHash;

        private CustomObservableCollection<TRow> itemsData = new CustomObservableCollection<TRow>();

        protected DefinitionViewModelBase([NotNull] Lazy<TView> view, [NotNull] IViewModelServices services)
            : base(view, services)
        {
            AddNewRowCommand = new DelegateCommand(ExecuteAddNewRowCommand, CanAddNewRow);
            RemoveRowCommand = new DelegateCommand(RemoveRow, CanRemoveRow);
            CellValidatedCommand = new DelegateCommand(CellValidated);
            GridSelectionChangedCommand = new DelegateCommand(GridSelectionChanged);
            AutoSizeColumnsCommand = new DelegateCommand(MyExecuteAutoSizeColumnsCommand);
            KeepMaximumColumnWidthCommand = new DelegateCommand(MyExecuteKeepMaximumColumnWidthCommand);
            CellEditEndedCommand = new DelegateCommand(CellEditEnded);
            BeginningEditCommand = new DelegateCommand(BeginningEdit);
            // Handlers are detached before the project model changes so the collection being
            // replaced stops calling into this view model.
            Services.ProjectContext.ModelChanging += ProjectContext_ModelChanging;
        }

        /// <summary>
        /// When false, CanRemoveRow keeps at least one row by requiring more than one row before
        /// removal is allowed.
        /// </summary>
        public bool AllowRemoveAllRows { get; protected set; }
        /// <summary>
        /// Set to true around the first ItemsData change notification in OnPanelActivated and
        /// cleared with the second one.
        /// </summary>
        protected bool ReturnNullItemsData { get; set; }
        public virtual CustomObservableCollection<TRow> ItemsData
        {
            get
            {
                return itemsData;
            }
            set { itemsData = value; }
        }
        public TRow SelectedItem
        {
            get => selectedItem;
            set
            {
                // Only a different reference triggers the refresh, so setting the current row
                // again does nothing.
                if (!ReferenceEquals(selectedItem, value))
                {
                    // Flag stays true while the form and commands refresh, so overrides can tell
                    // that they are running because of a selection change.
                    ChangingSelectedItem = true;
                    selectedItem = value;
                    RaisePropertyChanged(() => SelectedItem);
                    InvalidateCommands();
                    UpdateForm();
                    RefreshFormState();
                    UpdateHasValidationErrors();
                    ChangingSelectedItem = false;
                }
            }
        }

        /// <summary>
        /// Derived from the view on each access; it must only be used once the view exists.
        /// </summary>
        public BaseGridControl Grid => View.DefinitionGrid;

        public DelegateCommand AddNewRowCommand { get; }
        public DelegateCommand RemoveRowCommand { get; }
        public DelegateCommand CellValidatedCommand { get; }
        public DelegateCommand GridSelectionChangedCommand { get; }
        public DelegateCommand AutoSizeColumnsCommand { get; }
        public DelegateCommand KeepMaximumColumnWidthCommand { get; }
        public DelegateCommand CellEditEndedCommand { get; }
        public DelegateCommand BeginningEditCommand { get; }

        public bool IsAutoSizeColumnWidthEnabled
        {
            get => isAutoSizeColumnWidthEnabled;
            private set
            {
                if (isAutoSizeColumnWidthEnabled != value)
                {
                    isAutoSizeColumnWidthEnabled = value;
                    RaisePropertyChanged("IsAutoSizeColumnWidthEnabled");
                }
            }
        }

        /// <summary>
        /// True only for the duration of the SelectedItem setter's refresh chain.
        /// </summary>
        protected bool ChangingSelectedItem { get; set; }

        protected virtual string DefinitionIsUsedOrAssignedMessage
        {
            get { return Strings.StringDefinitionUsedInTheModelOrOtherDefinitionSCannotBeDeleted.Dot(); }
        }

        public bool HasGridValidationErrors
        {
            // Reflects only the selected row; a row with no selection counts as having no errors.
            get { return (SelectedItem as IDefinition)?.HasErrors ?? false; }
        }

        private TRow ScrollToRow { get; set; }

        /// <summary>
        /// Load cases are matched by their Case value and all other rows by Label, each read
        /// through reflection. A null value on a stored row matches only a null value.
        /// </summary>
        public void ScrollTo([CanBeNull] object item)
        {
            // load cases are matched by their case, all other definitions by their label
            bool alwaysPickFirst = typeof(TRow) == typeof(LoadCaseDefinitionModel);

            // An item that is not a TRow skips the lookup but still clears ScrollToRow; a TRow
            // with no matching Case or Label sets SelectedItem to null, which the fallback below
            // can then replace.
            if (item is TRow currentItem && ItemsData != null)
            {
                SelectedItem =
                    alwaysPickFirst
                    ? ItemsData.FirstOrDefault(data => object.Equals(ReflectionHelper.GetPropertyValue(data, "Case"), ReflectionHelper.GetPropertyValue(currentItem, "Case")))
                    : ItemsData.FirstOrDefault(data => object.Equals(ReflectionHelper.GetPropertyValue(data, "Label"), ReflectionHelper.GetPropertyValue(currentItem, "Label")));
            }

            // Stored for OnPanelActivated, which scrolls to this row instead of the selection and
            // then clears it.
            ScrollToRow = item as TRow;
            if (SelectedItem == null && KeepAnyItemSelected)
            {
                SelectedItem = ItemsData?.FirstOrDefault();
            }
        }

        public object GetLastSelectedItem()
        {
            // Returns a model copy of the selected row, or null when nothing is selected.
            return (SelectedItem as IDefinition)?.ModelCopy();
        }

        public override bool CheckHasErrors()
        {
            // True when either the grid reports binding errors or any row reports its own errors;
            // a missing grid or collection counts as no errors.
            return Grid?.HasValidationErrors() == true || (ItemsData?.Any(item => item.HasErrors) == true);
        }

        public override void OnPanelActivated()
        {
            base.OnPanelActivated();
            // The hash is compared before being overwritten, so the first activation, where the
            // stored value is null, always counts as a change.
            var modelChanged = lastItemsDataHash != ItemsData?.GetHashCode();
            lastItemsDataHash = ItemsData?.GetHashCode();
            // Despite its name, this call leaves exactly one CollectionChanged handler attached,
            // because it removes the handler before adding it.
            UnsubscribeItemsDataEvents();

            // Captured before rebinding so the same row can be found again by label once the grid
            // has re-read the collection.
            string lastSelected = (SelectedItem as IDefinitionWithLabel)?.Label;

            // Two ItemsData notifications, one now and one on the next application-thread pass,
            // make bindings re-read the collection after a change.
            if (modelChanged)
            {
                ReturnNullItemsData = true;
                RaisePropertyChanged("ItemsData");
            }
            // The remaining steps are queued on the application thread so they run after the grid
            // has processed the rebinding above.
            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                if (modelChanged)
                {
                    ReturnNullItemsData = false;
                    RaisePropertyChanged("ItemsData");
                }

                SubscribeItemsDataEvents();

                // Restores the row whose label matches the one captured earlier; rows without a
                // label never match.
                SelectedItem = ItemsData?.OfType<IDefinitionWithLabel>().FirstOrDefault(item => item.Label == lastSelected) as TRow;
                if (SelectedItem == null)
                {
                    SelectedItem = ItemsData?.FirstOrDefault();
                }
                RefreshFormState();
                // A row requested through ScrollTo takes priority over the selection and is
                // consumed here so it only applies once.
                var rowToScroll = ScrollToRow ?? SelectedItem;
                ScrollToRow = null;
                Grid?.ScrollIntoViewAsync(rowToScroll, f => RefreshFormState());
                // Queued again so the window is invalidated after the scroll request has been
                // issued.
                LayoutHelper.BeginInvokeOnApplicationThread(() => Services.DialogService.InvalidateWindow(View.DefinitionGrid.ParentOfType<Window>()));
                InvalidateCommands();
            });
        }

        protected void UnsubscribeItemsDataEvents()
        {
            // Removing before adding keeps a single handler even when this is called repeatedly.
            if (ItemsData != null)
            {
                ItemsData.CollectionChanged -= ItemsData_CollectionChanged;
                ItemsData.CollectionChanged += ItemsData_CollectionChanged;
            }
        }

        /// <summary>
        /// Both handlers end up attached once; with clearOnly set, only the CollectionChanged
        /// handler is attached.
        /// </summary>
        protected void SubscribeItemsDataEvents(bool clearOnly = false)
        {
            if (ItemsData == null)
            {
                return;
            }

            UnsubscribeItemsDataEvents();

            if (!clearOnly)
            {
                ItemsData.ItemChanged -= ItemsData_OnItemChanged;
                ItemsData.ItemChanged += ItemsData_OnItemChanged;
            }
        }

        public override void OnPanelDeactivated()
        {
            base.OnPanelDeactivated();

            // A selected row with errors is dropped on leaving the panel, so the next activation
            // falls back to another row.
            if (SelectedItem != null && SelectedItem.HasErrors)
            {
                SelectedItem = default(TRow);
            }
            ClearErrors();
            if (ItemsData != null)
            {
                // Both handlers are removed here and attached again by SubscribeItemsDataEvents on
                // the next activation.
                ItemsData.CollectionChanged -= ItemsData_CollectionChanged;
                ItemsData.ItemChanged -= ItemsData_OnItemChanged;
            }
        }

        protected override void OnViewInitialized([NotNull] TView view)
        {
            base.OnViewInitialized(view);

            // Grid columns start in max-width mode, which also turns the auto-size toggle off.
            MyExecuteKeepMaximumColumnWidthCommand(null);
            // Deleting is hooked so the grid's own delete key goes through RemoveRow and its
            // checks.
            Grid.Deleting += Grid_Deleting;
            Grid.CellValidating += MainGrid_OnCellValidating;
            Grid.EditCanceled += Grid_EditCanceled;
            Grid.Loaded += Grid_Loaded;
            Grid.ApplyMaxWidthConstraints();
            Grid.Focus();
        }
        /// <summary>
        /// Moves the handlers from the old collection to the new one; removing before adding on the
        /// new collection prevents double handling when both arguments are the same instance.
        /// </summary>
        protected virtual void HandleNewItemsData(CustomObservableCollection<TRow> oldItems,
                                                  CustomObservableCollection<TRow> newItems)
        {
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= ItemsData_CollectionChanged;
                oldItems.ItemChanged -= ItemsData_OnItemChanged;
            }

            if (newItems != null)
            {
                newItems.CollectionChanged -= ItemsData_CollectionChanged;
                newItems.ItemChanged -= ItemsData_OnItemChanged;
                
                newItems.CollectionChanged += ItemsData_CollectionChanged;
                newItems.ItemChanged += ItemsData_OnItemChanged;
            }
        }

        protected virtual void UpdateForm()
        {
        }

        protected virtual void RemoveRow(object parameter)
        {
            // A row still used elsewhere is kept and the user sees a warning instead.
            if (IsSelectedItemAssigned())
            {
                Services.DialogService.Show(Services.DialogService.ActiveWindow, DefinitionIsUsedOrAssignedMessage, Services.ApplicationInfo.ApplicationName,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                return;
            }

            // The index is taken before removal so the row that moves into that position can be
            // selected. For example, removing index 2 of 5 rows leaves 4, so the new row at index
            // 2 is selected; removing index 4 leaves 4 rows, so the last row (index 3) is
            // selected; removing the only row selects null.
            var index = ItemsData.IndexOf(SelectedItem);
            ItemsData.Remove(SelectedItem);
            SelectedItem = index < ItemsData.Count ? ItemsData[index] : ItemsData.LastOrDefault();

            if (SelectedItem != null)
            {
                // when the last item is selected, scroll the view down by one viewport before bringing it into view
                if (SelectedItem == ItemsData.LastOrDefault())
                {
                    // Scrolling one viewport down first helps bring the last row fully into view
                    // before the asynchronous scroll.
                    GridViewScrollViewer gridScrollViewer = this.Grid.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
                    gridScrollViewer?.ScrollToVerticalOffset(gridScrollViewer.VerticalOffset + gridScrollViewer.ViewportHeight);
                    Grid.ScrollIntoViewAsync(SelectedItem, f => { });
                }
                else
                {
                    Grid.ScrollIntoView(SelectedItem);
                }
            }
            Grid.Focus();
        }
        /// <summary>
        /// Override to return true when the selected definition is referenced and must not be
        /// removed.
        /// </summary>
        protected virtual bool IsSelectedItemAssigned()
        {
            return false;
        }
        /// <summary>
        /// Only the add and remove commands are re-evaluated; the other commands have no
        /// can-execute check.
        /// </summary>
        protected override void InvalidateCommands()
        {
            AddNewRowCommand.InvalidateCanExecute();
            RemoveRowCommand.InvalidateCanExecute();
        }

        protected virtual void OnItemsCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // Any add, remove or reset of rows clears existing row errors without running
            // validation again.
            ClearItemsValidation();
        }

        protected virtual void OnItemChanged(CollectionItemChangedEventArgs args)
        {
        }

        /// <summary>
        /// Override point for where a new row is placed; the default appends it.
        /// </summary>
        protected virtual void AddRowToCollection(TRow row)
        {
            ItemsData.Add(row);
        }
        
        protected virtual void BeginningEdit(object parameter)
        {
        }

        protected virtual bool CanAddNewRow(object parameter)
        {
            return true;
        }

        protected virtual void CellEditEnded(object parameter)
        {
            // The selected row may already have been removed from the collection, in which case
            // nothing is updated.
            if (SelectedItem != null && !ItemsData.Contains(SelectedItem))
            {
                return;
            }

            // The form is updated only when neither the grid nor any row has errors, so it does
            // not show values from an invalid edit.
            if (!CheckHasErrors())
            {
                UpdateForm();
            }
            (SelectedItem as IDefinition)?.ClearValidationErrors();
            UpdateHasValidationErrors();
        }

        /// <summary>
        /// The first cell enters edit mode once the grid has created the row's container.
        /// </summary>
        protected virtual void ScrollToTheNewDefinition(TRow newRow)
        {
            Grid.ScrollIntoViewAsync(newRow, f =>
            {
                if (f is GridViewRow row)
                {
                    row.Cells[0].BeginEdit();
                }
            });
        }

        protected virtual bool CanRemoveRow(object parameter)
        {
            // Returns false when no row is selected or, without AllowRemoveAllRows, when there is
            // at most one row; a null collection compares as false.
            return ((AllowRemoveAllRows || ItemsData?.Count > 1) && (SelectedItem != null));
        }

        public void RefreshItemsValidation()
        {
            // Clears and re-runs validation on each row, so previous errors do not linger beside
            // new ones.
            ItemsData?.ForEachItem(i =>
            {
                i.ClearValidationErrors();
                i.ValidateAllProperties();
            });
        }

        public void ClearItemsValidation()
        {
            ItemsData?.ForEachItem(definition =>
            {
                if (definition.HasErrors)
                {
                    definition.ClearValidationErrors();
                }
            });
        }
        /// <summary>
        /// The row is added before it is selected so the selection always refers to an item in the
        /// collection.
        /// </summary>
        protected virtual void ExecuteAddNewRowCommand(object parameter)
        {
            var newRow = CreateNewRow();
            AddRowToCollection(newRow);
            SelectedItem = newRow;
            ScrollToTheNewDefinition(newRow);
        }
        /// <summary>
        /// Both collection handlers call the virtual hook first and then post a refresh of
        /// HasGridValidationErrors.
        /// </summary>
        protected void ItemsData_OnItemChanged(object sender, CollectionItemChangedEventArgs e)
        {
            OnItemChanged(e);
            UpdateHasValidationErrors();
        }

        protected void ItemsData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnItemsCollectionChanged(e);
            UpdateHasValidationErrors();
        }

        /// <summary>
        /// Scrolls to the selection once the grid has loaded, which also applies the
        /// KeepAnyItemSelected fallback.
        /// </summary>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            ScrollTo(SelectedItem);
        }

        protected virtual void RefreshFormState()
        { }

        private void ProjectContext_ModelChanging(object sender, ModelChangedEventArgs e)
        {
            if (ItemsData != null)
            {
                ItemsData.CollectionChanged -= ItemsData_CollectionChanged;
                ItemsData.ItemChanged -= ItemsData_OnItemChanged;
            }
        }

        private void MainGrid_OnCellValidating(object sender, GridViewCellValidatingEventArgs e)
        {
            // Rows whose data is not a TRow give null here; a row that is no longer in the
            // collection is not validated.
            var row = e.Row.DataContext as TRow;
            if (ReferenceEquals(row, sender))
            {
                return;
            }
            
            if (row != null && !ItemsData.Contains(row))
            {
                return;
            }

            // NOTE: This is the copy associated with the row
            var model = (row as IDefinition)?.ModelCopy();
            var definition = model as TRow;

            // NOTE: what is being validated compared to the current value on the definition
            object currentPropertyValue = null;
            // The column's unique name is used as a property path on the copy, which may include
            // indexers and dots.
            if (definition != null && e.Cell.Column.UniqueName != null)
            {
                currentPropertyValue = ReflectionHelper.GetPropertyValue(definition, e.Cell.Column.UniqueName, true);
            }

            // Columns whose current value is null are skipped, apart from the slab columns handled
            // in ShouldValidateValue.
            if (ShouldValidateValue(currentPropertyValue, e.Cell))
            {
                if (e.EditingElement is CustomTextBox textBox)
                {
                    // Pushing the text box's binding first makes binding-level errors visible in
                    // the check below.
                    BindingHelper.UpdateBindingSource(textBox);
                }

                var expression = e.EditingElement.GetBindingExpression(UnitValueTextBox.UnitValueProperty);
                if (expression?.ValidationErrors != null)
                {
                    // Only errors from rules other than NotifyDataErrorValidationRule stop
                    // validation here; errors from the data itself are collected further down.
                    if (expression.ValidationErrors.Any(item => !(item.RuleInError is NotifyDataErrorValidationRule)))
                    {
                        e.IsValid = false;
                        e.ErrorMessage = expression.ValidationErrors.FirstOrDefault()?.ErrorContent?.ToString();
                        return;
                    }
                }

                // This is a reference comparison, so equal boxed values are still written back to
                // the copy.
                if (!ReferenceEquals(currentPropertyValue, e.NewValue))
                {
                    try
                    {
                        // A failing write is written to the console and validation continues with
                        // the copy's previous value.
                        ReflectionHelper.SetPropertyValue(definition, e.Cell.Column.UniqueName, e.NewValue, true);
                    }
                    catch (Exception exception)
                    {
                        Console.WriteLine(exception);
                    }
                }

                // The bound row is passed along so the copy can be validated against it.
                definition.ValidateAllProperties(row);

                // An indexed path such as "Items[3].Value" reports errors under the collection
                // name, so "Items" is looked up instead of the full path.
                var errors =
                    definition.GetErrors(CheckIfPropertyIsItemFromCollection(e.Cell.Column.UniqueName)
                                          ? GetPropertyNameBeforeIndex(e.Cell.Column.UniqueName)
                                          : e.Cell.Column.UniqueName)
                               ?.OfType<string>()
                               .ToList();
                // A value of a collection item, such as "LoadCaseCoefficients[0].Coefficient", is
                // validated by that item, which reports its errors under its own property name.
                var itemPathEnd = e.Cell.Column.UniqueName.LastIndexOf('.');
                // The item lookup applies only when the definition reported no errors, the path is
                // indexed and a dot follows the closing bracket, as in
                // "LoadCaseCoefficients[0].Coefficient", which splits into the path
                // "LoadCaseCoefficients[0]" and the property "Coefficient".
                if (errors?.Count == 0 && CheckIfPropertyIsItemFromCollection(e.Cell.Column.UniqueName) && itemPathEnd > e.Cell.Column.UniqueName.IndexOf(']'))
                {
                    errors = (ReflectionHelper.GetPropertyValue(definition, e.Cell.Column.UniqueName.Substring(0, itemPathEnd), true) as System.ComponentModel.INotifyDataErrorInfo)
                        ?.GetErrors(e.Cell.Column.UniqueName.Substring(itemPathEnd + 1))?.OfType<string>().ToList();
                }
                // Only the first error is shown, and the failing row is selected so the form shows
                // it.
                if (errors != null && errors.Count > 0)
                {
                    e.IsValid = false;
                    e.ErrorMessage = errors.FirstOrDefault();
                    SelectedItem = row;
                }
                UpdateHasValidationErrors();
            }
        }

        private void Grid_EditCanceled(object sender, EventArgs e)
        {
            // Cancelling an edit clears the selected row's errors unless that row is no longer in
            // the collection.
            if (SelectedItem != null && !ItemsData.Contains(SelectedItem))
            {
                return;
            }

            (SelectedItem as IDefinition)?.ClearValidationErrors();
            UpdateHasValidationErrors();
        }

        private void Grid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // The grid's own delete is always cancelled; the row is removed through RemoveRow only
            // when CanRemoveRow allows it.
            e.Handled = true;
            e.Cancel = true;
            if (CanRemoveRow(null))
            {
                RemoveRow(null);
            }
        }

        private static bool CheckIfPropertyIsItemFromCollection(string propertyName)
        {
            // Matches a bracketed integer index anywhere in the path, such as "Items[12]".
            string pattern = @"\[\d+\]";
            return Regex.IsMatch(propertyName, pattern);
        }

        /// <summary>
        /// Returns the text before the first '['; callers only pass names that matched the index
        /// pattern, so the bracket exists.
        /// </summary>
        private static string GetPropertyNameBeforeIndex(string propertyName)
        {
            var index = propertyName.IndexOf('[');
            return propertyName.Substring(0, index);
        }

        /// <summary>
        /// Posted to the application thread so the notification is raised after the current edit or
        /// collection event has finished.
        /// </summary>
        private void UpdateHasValidationErrors()
        {
            LayoutHelper.BeginInvokeOnApplicationThread(() => { RaisePropertyChanged("HasGridValidationErrors"); });
        }

        private bool ShouldValidateValue(object validatedValue, GridViewCell cell)
        {
            var column = cell.Column;
            // These three slab columns are validated even when their current value is null.
            if (column.ItemType == typeof(SlabDefinitionModel))
            {
                if (string.Equals(column.UniqueName, "Concrete") || string.Equals(column.UniqueName, "DesignParameters") || string.Equals(column.UniqueName, "Reinforcement"))
                {
                    return true;
                }
            }

            return validatedValue != null;
        }

        private void MyExecuteKeepMaximumColumnWidthCommand(object parameter)
        {
             try
            {
                // Max-width mode and the auto-size toggle are exclusive, so the toggle is reset
                // here.
                IsAutoSizeColumnWidthEnabled = false;
                Grid.ColumnsSizeMode = ColumnsSizeMode.MaintainMaxSize;
                Grid.KeepMaxWidthColumns();
            }
            catch (Exception exception)
            {
                Services.ErrorsHandler.HandleUnexpectedException("Could not size columns".Dot(), exception, new OperationSourceInfo(Strings.StringGrid));
            }
        }

        private void MyExecuteAutoSizeColumnsCommand(object parameter)
        {
            try
            {
                // Each call flips the toggle: on sets automatic sizing and sizes the columns once,
                // off sets no sizing mode.
                IsAutoSizeColumnWidthEnabled = !IsAutoSizeColumnWidthEnabled;
                if (IsAutoSizeColumnWidthEnabled)
                {
                    Grid.ColumnsSizeMode = ColumnsSizeMode.AdjustAutomatically;
                    Grid.AutoSizeColumns();
                }
                else
                {
                    Grid.ColumnsSizeMode = ColumnsSizeMode.None;
                }
            }
            catch (Exception exception)
            {
                Services.ErrorsHandler.HandleUnexpectedException("Could not autosize columns".Dot(), exception, new OperationSourceInfo(Strings.StringGrid));
            }
        }

        /// <summary>
        /// Both commands only refresh the form; derived panels supply the form logic through
        /// UpdateForm.
        /// </summary>
        private void CellValidated(object parameter)
        {
            UpdateForm();
        }

        private void GridSelectionChanged(object parameter)
        {
            UpdateForm();
        }
    }
}
