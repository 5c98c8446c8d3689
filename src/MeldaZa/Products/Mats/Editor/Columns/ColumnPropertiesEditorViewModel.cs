/*
 * Backs the column properties panel of the editor, in two modes set by IsInSelectMode. Outside
 * select mode, the user picks the column definition used for new columns. In select mode, the
 * panel shows and changes the definition and position of the columns selected in the viewport.
 * Message bus, project and viewport events feed Refresh and Handle methods, which rebuild
 * ColumnDefinitions and SelectedItem. Setting SelectedItem rebuilds the ColumnForm, and setting
 * TempColumn finds or creates a matching definition. Flags such as updateSelectedItemSilently and
 * updateColumnPositionSilently let refreshes write bound properties without acting on the model.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Select;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Core.Application;
using Telerik.Windows.Controls;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.Products.Mats.Editor.Columns
{
    internal sealed class ColumnPropertiesEditorViewModel : PropertiesEditorViewModelBase
    {
        #region Fields
        private readonly IDefinitionsMainViewModel definitionsMainViewModel;
        private readonly IColumnPropertiesEditor view;

        /// <summary>
        /// Working definition built from the form's dimensions; assigning it through TempColumn
        /// starts the search for a matching definition.
        /// </summary>
        private ColumnDefinitionModel tempColumn = new ColumnDefinitionModel();

        private string _emptyComboBoxText;
        private ImageSource _displayedImagePath = Resources.Images.MatsImages.ColumnRectangle_100X100;
        private bool _imageVisibility = true;
        /// <summary>
        /// Backing field of AreAnyColumnsSelected; HandleColumnsSelectionChanged sets it from
        /// whether the editor selection holds any column.
        /// </summary>
        private bool areAnyColumnsSelected;
        /// <summary>
        /// True from the moment selected columns get a definition whose label is not yet in the
        /// project model until HandleColumnsSelectionChanged resets it, which commits that
        /// definition.
        /// </summary>
        private bool columnDefinitionIsChangingInSelectMode;
        /// <summary>
        /// While true, MyExecuteSelectionChangedCommand returns at once, so the reselection done in
        /// RefreshColumnDefinitionsAndSelectedItem never reassigns columns.
        /// </summary>
        private bool updateSelectedItemSilently;
        /// <summary>
        /// Label of the last definition chosen outside select mode; refreshes use it to restore
        /// that choice when the current item is gone.
        /// </summary>
        private string lastSelectedItemLabel;
        private ColumnForm columnForm;
        private double singleSelectedColumnXPosition;
        private double singleSelectedColumnYPosition;
        /// <summary>
        /// While true, the position setters store the value without moving the column, so refreshes
        /// can mirror the model without feeding back into it.
        /// </summary>
        private bool updateColumnPositionSilently;
        /// <summary>
        /// Set only while the SelectedItem setter runs, so ChooseRightColumnType changes the form
        /// type without applying default dimensions.
        /// </summary>
        private bool changingSelectedItem;
        private Visibility sectionExpanderVisibility;
        private Visibility positionExpanderVisibility;
        #endregion

        #region Constructors & Initialization
        /// <summary>
        /// Subscribes to the message bus, project model and viewport events that drive every
        /// refresh in this class; the editor context itself is set later by Activate or a viewport
        /// change.
        /// </summary>
        public ColumnPropertiesEditorViewModel(IViewModelServices services, IDefinitionsMainViewModel definitionsMainViewModel, IColumnPropertiesEditor view) : base(services, view)
        {
            this.definitionsMainViewModel = definitionsMainViewModel;
            this.view = view;

            GoToTheDefinitionCommand = new DelegateCommand(MyExecuteGoToTheDefinitionCommand, MyCanExecuteGoToTheDefinitionCommand);
            SelectionChangedCommand = new DelegateCommand(MyExecuteSelectionChangedCommand, MyCanExecuteSelectionChangedCommand);
            ChangeCurrentColumnTypeCommand = new DelegateCommand(MyExecuteChangeCurrentColumnTypeCommand);

            Services.MessageBus.EditorColumnsSelectionChanged += MessageBus_EditorColumnsSelectionChanged;
            Services.MessageBus.EditorColumnMoved += MessageBus_EditorColumnMoved;
            Services.MessageBus.DefinitionsChanged += MessageBus_DefinitionsChanged;
            this.Project.ModelChanged += Project_PropertyChanged;
            Services.Viewports.ActiveViewportChanged += Viewports_ActiveViewportChanged;
        }
        #endregion

        #region Commands & Events
        public DelegateCommand GoToTheDefinitionCommand { get; }
        public DelegateCommand SelectionChangedCommand { get; }
        public DelegateCommand ChangeCurrentColumnTypeCommand { get; }
        #endregion

        #region Properties
        public ObservableCollection<ColumnDefinitionModel> ColumnDefinitions { get; } = new ObservableCollection<ColumnDefinitionModel>();

        private IEditorContext editorContext;
        public IEditorContext EditorContext
        {
            get
            {
                return editorContext;
            }
            set
            {
                SetProperty(ref editorContext, value);
            }
        }

        public Visibility SectionExpanderVisibility
        {
            get { return sectionExpanderVisibility; }
            set { SetProperty(ref sectionExpanderVisibility, value); }
        }

        public Visibility PositionExpanderVisibility
        {
            get { return positionExpanderVisibility; }
            set { SetProperty(ref positionExpanderVisibility, value); }
        }

        public ImageSource DisplayedImagePath
        {
            get { return _displayedImagePath; }
            set
            {
                SetProperty(ref _displayedImagePath, value);
            }
        }

        private ColumnDefinitionModel selectedItem;
        /// <summary>
        /// Current definition in the combo box; null means no single definition applies, such as
        /// when nothing or a mix of definitions is selected.
        /// </summary>
        public ColumnDefinitionModel SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                // The follow-up steps run only when the value really changes, so assigning the
                // same definition does not rebuild the form.
                if (SetProperty(ref selectedItem, value))
                {
                    // Guards ChooseRightColumnType below so that showing an existing definition
                    // keeps its own dimensions instead of defaults.
                    changingSelectedItem = true;
                    HandleColumnFormStateUpdate(SelectedItem == null);
                    NotifyCurrentColumnSelectionChanged();
                    InvalidateActiveEditor();
                    // Only the drawing mode records the label and syncs the form type; in select
                    // mode the selection decides the item.
                    if (!IsInSelectMode)
                    {
                        lastSelectedItemLabel = SelectedItem?.Label;
                        if (SelectedItem != null)
                        {
                            ChooseRightColumnType(SelectedItem.Type == ColumnType.Rectangle);
                        }
                    }

                    ChangeDisplayedColumnImage((SelectedItem == null) || SelectedItem.Type == ColumnType.Rectangle);
                    changingSelectedItem = false;
                }
            }
        }

        public bool AreAnyColumnsSelected
        {
            get
            {
                return areAnyColumnsSelected;
            }
            set
            {
                SetProperty(ref areAnyColumnsSelected, value);
            }
        }

        /// <summary>
        /// Setting this back to false commits the pending definition. If the model has no
        /// definition with that label it is added, otherwise SelectedItem switches to the model's
        /// definition with the same label so that two definitions never share one label.
        /// </summary>
        public bool ColumnDefinitionIsChangingInSelectMode
        {
            get
            {
                return columnDefinitionIsChangingInSelectMode;
            }
            set
            {
                if (columnDefinitionIsChangingInSelectMode != value)
                {
                    columnDefinitionIsChangingInSelectMode = value;
                    if (!value)
                    {
                        if (!this.Project.Model.ColumnDefinitions.Any(col => string.Equals(col.Label, SelectedItem.Label)))
                        {
                            this.Project.Model.ColumnDefinitions.Add(SelectedItem);
                        }
                        else
                        {
                            var duplicatedColumn = this.Project.Model.ColumnDefinitions.FirstOrDefault(col => string.Equals(col.Label, SelectedItem.Label));
                            SelectedItem = duplicatedColumn ?? SelectedItem;
                        }
                    }
                }
            }
        }

        public ColumnForm ColumnForm
        {
            get
            {
                return columnForm;
            }
            set
            {
                SetProperty(ref columnForm, value);
            }
        }

        /// <summary>
        /// Assigning a different instance runs HandleCurrentColumnParameterChange, which selects an
        /// existing matching definition or a new labelled one.
        /// </summary>
        public ColumnDefinitionModel TempColumn
        {
            get
            {
                return tempColumn;
            }
            set
            {
                if (SetProperty(ref tempColumn, value))
                {
                    HandleCurrentColumnParameterChange();
                }
            }
        }

        /// <summary>
        /// The value is stored only when it lies within plus or minus one million and passes
        /// StructureDimensionChanged; the &amp;&amp; chain stops at the first false, so an
        /// out-of-range value leaves the old position and records an error. The column is moved
        /// only when not silent.
        /// </summary>
        public double SingleSelectedColumnXPosition
        {
            get
            {
                return singleSelectedColumnXPosition;
            }
            set
            {
                if (CheckIfValueIsInRange(nameof(SingleSelectedColumnXPosition), value) && MatsModelHelper.StructureDimensionChanged(Project, singleSelectedColumnXPosition, value) &&
                    SetProperty(ref singleSelectedColumnXPosition, value) && !updateColumnPositionSilently)
                {
                    HandleColumnPositionChange(new Point(SingleSelectedColumnXPosition, SingleSelectedColumnYPosition));
                }
            }
        }

        /// <summary>
        /// Same chain as the X setter; both build the target point from the current X and Y, so the
        /// column moves to the full new position.
        /// </summary>
        public double SingleSelectedColumnYPosition
        {
            get
            {
                return singleSelectedColumnYPosition;
            }
            set
            {
                if (CheckIfValueIsInRange(nameof(SingleSelectedColumnYPosition), value) && MatsModelHelper.StructureDimensionChanged(Project, singleSelectedColumnYPosition, value) &&
                    SetProperty(ref singleSelectedColumnYPosition, value) && !updateColumnPositionSilently)
                {
                    HandleColumnPositionChange(new Point(SingleSelectedColumnXPosition, SingleSelectedColumnYPosition));
                }
            }
        }

        public string EmptyComboBoxText
        {
            get { return _emptyComboBoxText; }
            set { SetProperty(ref _emptyComboBoxText, value); }
        }

        public bool ImageVisibility
        {
            get { return _imageVisibility; }
            private set
            {
                SetProperty(ref _imageVisibility, value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Takes the editor context of the active editor before anything reads EditorContext, since
        /// the refresh steps below go through its selection.
        /// </summary>
        public void Activate()
        {
            EditorContext = Services.Viewports?.ActiveEditor.EditorContext;
            UpdateImageVisibility();
            IsActive = true;
            if (IsInSelectMode)
            {
                HandleColumnsSelectionChanged();
            }
            else
            {
                PositionExpanderVisibility = Visibility.Collapsed;
                SectionExpanderVisibility = Visibility.Visible;
                RefreshColumnDefinitionsAndSelectedItem();
            }

            // Removing before adding keeps exactly one handler when Activate runs twice without
            // Deactivate.
            EditorContext.Selection.Columns.ObjectsSelectionCleared -= ColumnsSelection_ObjectsSelectionCleared;
            EditorContext.Selection.Columns.ObjectsSelectionCleared += ColumnsSelection_ObjectsSelectionCleared;
        }

        /// <summary>
        /// Refreshes the list and selection from the model after IsActive is cleared, so the panel
        /// matches the model when shown again.
        /// </summary>
        public void Deactivate()
        {
            IsActive = false;
            RefreshColumnDefinitionsAndSelectedItem();
            EditorContext.Selection.Columns.ObjectsSelectionCleared -= ColumnsSelection_ObjectsSelectionCleared;
        }

        protected override void InvalidateCommands()
        {
            GoToTheDefinitionCommand.InvalidateCanExecute();
            SelectionChangedCommand.InvalidateCanExecute();
            ChangeCurrentColumnTypeCommand.InvalidateCanExecute();
        }

        /// <summary>
        /// Forces a rebuild of the list even when the items compare equal, because a definition may
        /// have changed in place.
        /// </summary>
        private void MessageBus_DefinitionsChanged(object sender, EventArgs e)
        {
            RefreshColumnDefinitionsAndSelectedItem(forceRefreshDefinitions: true);
            if (IsInSelectMode && IsActive)
            {
                HandleColumnsSelectionChanged();
            }
        }

        private void ColumnsSelection_ObjectsSelectionCleared(object sender, EventArgs e)
        {
            if (IsInSelectMode)
            {
                HandleColumnsSelectionChanged();
            }
        }

        private void MessageBus_EditorColumnsSelectionChanged(object sender, EventArgs e)
        {
            if (IsInSelectMode && IsActive)
            {
                HandleColumnsSelectionChanged();
            }
        }

        /// <summary>
        /// Only the position fields change when a column is dragged, so just they are refreshed.
        /// </summary>
        private void MessageBus_EditorColumnMoved(object sender, EventArgs e)
        {
            if (IsActive)
            {
                RefreshPositionData();
            }
        }

        private void Project_PropertyChanged(object sender, ModelChangedEventArgs e)
        {
            if (IsActive)
            {
                RefreshColumnDefinitionsAndSelectedItem();
            }
        }

        /// <summary>
        /// A viewport that is not a model editor yields null here, and
        /// MyCanExecuteSelectionChangedCommand then returns false.
        /// </summary>
        private void Viewports_ActiveViewportChanged(object sender, ActiveViewportChangedEventArgs e)
        {
            EditorContext = (e.NewViewport as IModelEditorViewport)?.EditorContext;
        }

        /// <summary>
        /// In select mode the chosen item describes selected columns, not the current drawing
        /// definition, so other listeners are not told.
        /// </summary>
        private void NotifyCurrentColumnSelectionChanged()
        {
            if (!IsInSelectMode)
            {
                Services.MessageBus.NotifyColumnSelectionChanged(SelectedItem);
            }
        }

        private bool MyCanExecuteGoToTheDefinitionCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Opens the definitions dialog on the current item, or on the first definition when none
        /// is chosen.
        /// </summary>
        private void MyExecuteGoToTheDefinitionCommand(object parameter)
        {
            definitionsMainViewModel.OpenDialog(ProjectDataType.DefineColumns, SelectedItem ?? ColumnDefinitions.FirstOrDefault());
        }

        /// <summary>
        /// True only in select mode with at least one selected column, a chosen item, and at least
        /// one selected column whose definition differs from it. For example, three columns all
        /// using definition A with A chosen give false; if one uses B, they give true.
        /// </summary>
        private bool MyCanExecuteSelectionChangedCommand(object parameter)
        {
            if (EditorContext == null)
            {
                return false;
            }

            var selectedItemsShape = EditorContext.Selection.Columns.SelectedObjects;
            if (IsInSelectMode && selectedItemsShape.Any() && SelectedItem != null)
            {
                if (selectedItemsShape.Count == 1 && !selectedItemsShape.First().Assignments.ColumnDefinition.Equals(SelectedItem))
                {
                    return true;
                }

                return selectedItemsShape.Count > 1 && SelectedItem != null && !selectedItemsShape.All(item => item.Assignments.ColumnDefinition.Equals(SelectedItem));
            }

            return false;
        }

        /// <summary>
        /// Assigns SelectedItem to every selected column through the temporary assignments, then
        /// redraws and runs the post-change step.
        /// </summary>
        private void MyExecuteSelectionChangedCommand(object parameter)
        {
            if (updateSelectedItemSilently)
            {
                return;
            }

            // Copied to a list so the assignments below iterate a fixed set of columns.
            var selectedItemsShape = EditorContext.Selection.Columns.SelectedObjects.ToList();

            // A label missing from the model marks the definition as pending; it is committed when
            // the selection next changes.
            if (!this.Project.Model.ColumnDefinitions.Any(item => string.Equals(item.Label, SelectedItem.Label)))
            {
                ColumnDefinitionIsChangingInSelectMode = true;
            }

            selectedItemsShape.ForEach(item => this.Project.TemporaryAssignments.AssignColumn(item, SelectedItem));
            // The section expander is shown again once all selected columns share one label and
            // only columns are selected.
            if (HaveSelectedColumnsTheSamelabel(selectedItemsShape) && EditorContext.Selection.State.Columns.OnlySelected)
            {
                SectionExpanderVisibility = Visibility.Visible;
            }

            MatsColumnsHelper.RedrawAfterColumnChange(Services.Viewports.Renderer);
            MatsModelHelper.PostModelChangeAction(Project.Model, Services.Renderer);
        }

        /// <summary>
        /// The command parameter must be a boxed ColumnType; null is ignored.
        /// </summary>
        private void MyExecuteChangeCurrentColumnTypeCommand(object parameter)
        {
            if (parameter == null)
            {
                return;
            }

            var isRectangle = (ColumnType)parameter == ColumnType.Rectangle;
            ChooseRightColumnType(isRectangle);
        }

        /// <summary>
        /// The old form's events are released before it is replaced, so it no longer reacts to
        /// changes; with no item the form is simply cleared.
        /// </summary>
        private void HandleColumnFormStateUpdate(bool isSelectedItemNull)
        {
            if (isSelectedItemNull)
            {
                ColumnForm = null;
            }
            else
            {
                ColumnForm?.UnsubscribeAllEvents();
                ColumnForm = null;
                ColumnForm = new ColumnForm(this, view, SelectedItem);
                ColumnForm.UpdateForm();
            }
        }

        /// <summary>
        /// Does nothing while no form exists. On a user change of type, default dimensions for the
        /// new type are applied to TempColumn and copied into the form.
        /// </summary>
        private void ChooseRightColumnType(bool rectangle)
        {
            if (ColumnForm == null)
            {
                return;
            }

            try
            {
                ColumnForm.Type = rectangle ? ColumnType.Rectangle : ColumnType.Round;
                if (!changingSelectedItem)
                {
                    MatsModelDefaults.ApplyDefaultColumnDimensions(TempColumn, Project.Model);
                    ColumnForm.UpdateDimensions(TempColumn);
                }
            }
            catch
            {
                // ignored
            }
        }

        private void ChangeDisplayedColumnImage(bool toRectangle)
        {
            DisplayedImagePath = toRectangle ? Resources.Images.MatsImages.ColumnRectangle_100X100 : Resources.Images.MatsImages.ColumnRound_100X100;
        }

        /// <summary>
        /// Looks for a model definition with the same type and dimensions, within 1e-7; round
        /// columns are matched on Y only, since X is ignored for them. For example, a round temp
        /// column with Y 0.3 matches a round definition with Y 0.3 and any X.
        /// </summary>
        private void HandleCurrentColumnParameterChange()
        {
            // Reloads the list from the model first; if the lists differ, such as when an unsaved
            // temp column was appended earlier, that column is dropped before the search.
            RefreshColumnDefinitions();

            var matchedColumn = Project.Model.ColumnDefinitions.FirstOrDefault(item => item.Type == tempColumn.Type
                                                                         && Math.Abs(item.YDimension - tempColumn.YDimension) < 1.0e-7
                                                                         && (item.Type == ColumnType.Round || Math.Abs(item.XDimension - tempColumn.XDimension) < 1.0e-7));

            if (matchedColumn != null)
            {
                SelectedItem = matchedColumn;
            }
            else
            {
                // With no match, the temp column gets the next free label from the model's labels
                // and is appended to the displayed list only, not to the project model.
                var existingLabels = Project.Model.ColumnDefinitions.Select(item => item.Label).ToList();
                tempColumn.Label = UniquenessHelper.GetNextLabel(existingLabels, ColumnDefinition.LabelPrefix);
                if (!ColumnDefinitions.Any(column => column.Label.Equals(tempColumn.Label)))
                {
                    ColumnDefinitions.Add(tempColumn);
                }

                SelectedItem = ColumnDefinitions.First(item => item.Label.Equals(tempColumn.Label));
            }

            // In select mode, when updating the temporary assignments reports a change, the
            // selected columns are reassigned at once through the command.
            if (IsInSelectMode && Project.TemporaryAssignments.UpdateColumn(SelectedItem))
            {
                SelectionChangedCommand.Execute(null);
            }
        }

        /// <summary>
        /// Bounds are inclusive: 1000000 passes, 1000000.5 fails. A passing value clears an earlier
        /// error for the property, and a failing one adds the range message.
        /// </summary>
        private bool CheckIfValueIsInRange(string propertyName, double value)
        {
            if (value <= 1.0e6 && value >= -1.0e6)
            {
                RemoveError(propertyName);
                return true;
            }

            AddError(propertyName, Strings.StringValueShallBeBetweenAAndB.FormatText(-1000000, 1000000));
            return false;
        }

        /// <summary>
        /// Moves by the offset of the first selected column. For example, with that column at (2,
        /// 3) and end point (5, 3), the change is (3, 0), and the helper gets the whole selection
        /// as well.
        /// </summary>
        private void HandleColumnPositionChange(Point endPoint)
        {
            var column = EditorContext.Selection.Columns.SelectedObjects.First();
            var change = new Point(endPoint.X - column.Location.X, endPoint.Y - column.Location.Y);
            var selectionsToUpdate = new List<NodeModel>();
            MatsModelHelper.EnsureDefinitionsConsistency(Project, null);

            // Running the move inside UndoAction.Run lets the undo manager reverse it.
            UndoAction.Run(Services.UndoManager, () =>
            {
                MatsModelHelper.PutColumnAtRightPosition(EditorContext.ProjectContext.Model, column, change, selectionsToUpdate, EditorContext.Selection.Columns.SelectedObjects);
            });

            // The helper fills selectionsToUpdate with nodes whose selection must be refreshed
            // after the move.
            if (selectionsToUpdate.Count > 0)
            {
                EditorContext.Selection.Columns.UpdateSelections(selectionsToUpdate);
            }

            // Snapping cache, node drawing and selection drawing are refreshed after the move so
            // that snapping and display use the new positions.
            EditorContext.Snapping.Cache.UpdateSnappingCache(Project);
            Services.Viewports.Renderer.RedrawNodesAndAssignments();
            Services.Viewports.ActiveEditor?.Renderer.ColumnsRenderer.InvalidateSelection();
            MatsModelHelper.PostModelChangeAction(Project.Model, Services.Renderer);
        }

        /// <summary>
        /// Outside select mode the image always shows. In select mode it shows only when only
        /// columns are selected and each shares the first column's type; with an empty selection
        /// All is true, so only OnlySelected decides and the image itself stays unchanged.
        /// </summary>
        private void UpdateImageVisibility()
        {
            var selection = EditorContext.Selection.State.Columns;
            var firstColumn = EditorContext.Selection.Columns.SelectedObjects.FirstOrDefault();
            var firstType = firstColumn == null ? (ColumnType?)null : Project.TemporaryAssignments.GetColumn(firstColumn).Type;

            ImageVisibility = !IsInSelectMode || (selection.OnlySelected && EditorContext.Selection.Columns.SelectedObjects
                .All(item => firstType != null && Project.TemporaryAssignments.GetColumn(item)?.Type == firstType));

            if (ImageVisibility && firstType != null)
            {
                ChangeDisplayedColumnImage((ColumnType)firstType == ColumnType.Rectangle);
            }
        }

        /// <summary>
        /// Resets the pending state first so that a definition created for the previous selection
        /// is committed before the list is reloaded.
        /// </summary>
        private void HandleColumnsSelectionChanged()
        {
            ColumnDefinitionIsChangingInSelectMode = false;
            RefreshColumnDefinitions();

            var selectedItemsShape = EditorContext.Selection.Columns.SelectedObjects;
            AreAnyColumnsSelected = selectedItemsShape.Any();

            // Position fields are cleared silently first, then refilled only for a single
            // selection of one definition.
            ResetPositionData();
            // Three cases: no columns selected shows "--", columns sharing one label show that
            // definition, and mixed labels show "- var -" with both expanders hidden.
            if (selectedItemsShape.Count == 0)
            {
                SelectedItem = null;
                EmptyComboBoxText = "--";
                SectionExpanderVisibility = EditorContext.Selection.State.Columns.OnlySelected.ToVisibility();
                PositionExpanderVisibility = EditorContext.Selection.State.Columns.OnlySelected.ToVisibility();
            }
            else if (HaveSelectedColumnsTheSamelabel(selectedItemsShape))
            {
                SelectedItem = selectedItemsShape.First().Assignments.ColumnDefinition;
                SectionExpanderVisibility = EditorContext.Selection.State.Columns.OnlySelected.ToVisibility();
                // Position can be edited only when exactly one column, and nothing else, is
                // selected.
                PositionExpanderVisibility = selectedItemsShape.Count == 1 && EditorContext.Selection.State.Columns.OnlySelected ? Visibility.Visible : Visibility.Collapsed;
                RefreshPositionData();
            }
            else
            {
                SelectedItem = null;
                EmptyComboBoxText = "- var -";
                SectionExpanderVisibility = Visibility.Collapsed;
                PositionExpanderVisibility = Visibility.Collapsed;
            }

            UpdateImageVisibility();
        }

        /// <summary>
        /// Restores the selection after a reload. It first looks for the previous item's label,
        /// then for lastSelectedItemLabel, and finally falls back to the first definition or null.
        /// </summary>
        private void RefreshColumnDefinitionsAndSelectedItem(bool forceRefreshDefinitions = false)
        {
            var lastSelected = SelectedItem;
            RefreshColumnDefinitions(forceRefreshDefinitions);

            // Silent mode stops these assignments from reassigning selected columns through
            // MyExecuteSelectionChangedCommand.
            updateSelectedItemSilently = true;
            SelectedItem = ColumnDefinitions.FirstOrDefault(item => lastSelected != null && LabelComparer.AreEqual(item?.Label, lastSelected.Label));

            // The reference check catches a SelectedItem that is not an instance from the reloaded
            // list.
            if (SelectedItem == null || ColumnDefinitions.All(item => item != SelectedItem))
            {
                SelectedItem = string.IsNullOrEmpty(lastSelectedItemLabel) || !ColumnDefinitions.Any(item => LabelComparer.AreEqual(item.Label, lastSelectedItemLabel))
                    ? ColumnDefinitions.FirstOrDefault()
                    : ColumnDefinitions.FirstOrDefault(item => LabelComparer.AreEqual(item.Label, lastSelectedItemLabel));
            }

            NotifyCurrentColumnSelectionChanged();
            updateSelectedItemSilently = false;
            // An empty model gets a default definition through TempColumn, so a usable item exists
            // for drawing.
            if (!Project.Model.ColumnDefinitions.Any())
            {
                ApplyDefaultColumnProperties();
            }

            InvalidateCommands();
        }

        /// <summary>
        /// Mirrors the location of a single selected column into the position fields without moving
        /// it; other selection sizes leave the fields unchanged.
        /// </summary>
        private void RefreshPositionData()
        {
            var selectedColumns = EditorContext.Selection.Columns.SelectedObjects;
            if (selectedColumns.Count == 1)
            {
                updateColumnPositionSilently = true;
                SingleSelectedColumnXPosition = selectedColumns.First().Location.X;
                SingleSelectedColumnYPosition = selectedColumns.First().Location.Y;
                updateColumnPositionSilently = false;
            }
        }

        /// <summary>
        /// Rebuilds the list only when forced or when its items differ from the model's, avoiding
        /// needless clears of the bound collection.
        /// </summary>
        private void RefreshColumnDefinitions(bool force = false)
        {
            IList<ColumnDefinitionModel> copied = ColumnDefinitions.ToList();

            if (force || !CollectionsComparer.AreListsEqual(copied, Project.Model.ColumnDefinitions))
            {
                ColumnDefinitions.Clear();
                ColumnDefinitions.AddRange(Project.Model.ColumnDefinitions);
            }
        }

        /// <summary>
        /// Sets both positions to zero silently; each value still passes through the range and
        /// StructureDimensionChanged checks before it is stored.
        /// </summary>
        private void ResetPositionData()
        {
            updateColumnPositionSilently = true;
            SingleSelectedColumnYPosition = 0.0f;
            SingleSelectedColumnXPosition = 0.0f;
            updateColumnPositionSilently = false;
        }

        /// <summary>
        /// Counts distinct labels from the temporary assignments. An empty selection gives zero and
        /// returns false; columns whose definitions all have no label count as one null value and
        /// return true.
        /// </summary>
        private bool HaveSelectedColumnsTheSamelabel(IEnumerable<NodeModel> selectedColumns)
        {
            var distinctHatches = selectedColumns.Select(item => Project.TemporaryAssignments.GetColumn(item)?.Label).Distinct().ToList();
            return distinctHatches.Count == 1;
        }

        /// <summary>
        /// Assigning TempColumn runs HandleCurrentColumnParameterChange, which gives the default
        /// definition a free label and selects it.
        /// </summary>
        private void ApplyDefaultColumnProperties()
        {
            HandleColumnFormStateUpdate(SelectedItem == null);
            TempColumn = Services.DefaultDefinitions.GetDefaultColumnDefinition();
        }
        #endregion
    }
}
