/*
 * Drives the table editor for one direction of the project's grid lines, chosen by the Horizontal
 * constructor flag. The table shows a filtered collection over the project model's grid lines that
 * is re-pointed whenever the model changes. Adds, removals, cell edits and relabeling change the
 * project model inside undo actions, then refresh the snapping cache and renderer. Selection flows
 * both ways: table selection goes to the editor selection and the message bus, and bus selection
 * comes back into the table with raiseEvents off. A cell edit is bracketed by a composite memento
 * action that BeginningEdit opens and CellEditEnded commits or discards.
 */
using MeldaZa.CoreAssets.AppManager.Mats;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Viewports.API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.ViewModels.Core.API;

namespace MeldaZa.Products.Mats.Editor.Grid
{
    internal abstract class GridLinesEditorViewModelBase<TView> : DefinitionViewModelBase<GridLineModel, TView>, IGridLinesEditorViewModelBase<TView>
        where TView : class, IGridLinesEditorView
    {
        /// <summary>
        /// Table rows: the project's grid lines kept only when IsHorizontal equals this editor's
        /// Horizontal; its source list is replaced in Initialize.
        /// </summary>
        private readonly FilteredObservableCollection<GridLineModel> collection;
        private readonly IGridEditorScopeToolbarManager toolbar;
        private readonly IMatsLimits matsLimits;
        /// <summary>
        /// True between BeginningEdit and CellEditEnded, marking that a composite memento action is
        /// open and the undo manager is disabled.
        /// </summary>
        private bool isEditing;
        private bool isActive;
        /// <summary>
        /// Turned off only while a message-bus selection is applied, so
        /// DefinitionGrid_SelectionChanged skips republishing to the bus during that time.
        /// </summary>
        private bool raiseEvents = true;

        protected GridLinesEditorViewModelBase(Lazy<TView> view, IViewModelServices services, bool horizontal, IGridEditorScopeToolbarManager toolbar, IMatsLimits matsLimits)
            : base(view, services)
        {
            this.toolbar = toolbar;
            this.matsLimits = matsLimits;
            this.Horizontal = horizontal;
            // Every model change runs Initialize, which points the collection at the new model's
            // grid lines.
            this.Services.ProjectContext.ModelChanged += this.ProjectContext_PropertyChanged;
            this.Services.MessageBus.GridSelectionChanged += this.MessageBus_GridSelectionChanged;
            this.AllowRemoveAllRows = true;
            this.KeepAnyItemSelected = false;
            // Built before Initialize, which calls ChangeSource on it.
            this.collection = new FilteredObservableCollection<GridLineModel>(new CustomObservableCollection<GridLineModel>(), (item => item.IsHorizontal == this.Horizontal), "IsHorizontal");

            this.Initialize();
            this.ReorderLabelCommand = new DelegateCommand(this.ReorderLabels, this.CanReorderLabels);

            // Undo and redo can change labels, so the reorder command's enabled state is
            // re-evaluated after each undo stack change.
            this.UndoManager.CompositeActionCompleted += (s, e) => this.InvalidateCommands();
            this.UndoManager.UndoStackChanged += (s, e) => this.InvalidateCommands();
        }

        /// <summary>
        /// Null when the active viewport is not a model editor viewport.
        /// </summary>
        public IEditorContext EditorContext => (this.Services.Viewports.ActiveViewport as IModelEditorViewport)?.EditorContext;

        public bool Horizontal { get; }

        public bool IsActive
        {
            get { return isActive; }
            set { this.SetProperty(ref isActive, value); }
        }

        public DelegateCommand ReorderLabelCommand { get; }

        public override CustomObservableCollection<GridLineModel> ItemsData => collection;

        /// <summary>
        /// Horizontal lines get the Y coordinate header, vertical lines the X header.
        /// </summary>
        public string CoordinateColumnHeader => this.Horizontal ? Strings.StringCoordinate_Y : Strings.StringCoordinate_X;

        protected override void OnViewInitialized(TView view)
        {
            base.OnViewInitialized(view);
        }

        protected override void InvalidateCommands()
        {
            base.InvalidateCommands();
            this.ReorderLabelCommand.InvalidateCanExecute();
        }

        public void ClearSelectedItem()
        {
            this.SelectedItem = null;
        }

        public override void OnPanelDeactivated()
        {
            base.OnPanelDeactivated();
            this.IsActive = false;
        }

        /// <summary>
        /// Passing null arguments replays the current table selection into the editor selection and
        /// the bus; command refresh is queued on the application thread.
        /// </summary>
        public void ActivatePanel(bool keepSelectedItem)
        {
            this.IsActive = true;
            if (!keepSelectedItem)
            {
                this.ClearSelectedItem();
            }
            this.DefinitionGrid_SelectionChanged(null, null);

            LayoutHelper.BeginInvokeOnApplicationThread(this.InvalidateCommands);
        }

        /// <summary>
        /// Requires a selected row: the cast and gridLine.IsHorizontal are used without a null
        /// check.
        /// </summary>
        protected override void RemoveRow(object parameter)
        {
            if (this.toolbar.IsInSelectMode)
            {
                var moveWrapper = this.toolbar.MoveWrapper?.Tool as IChildMatsEditorTool;
                if (moveWrapper != null && moveWrapper.IsEnabled)
                {
                    moveWrapper.Cancel();
                }
            }
            // The index is taken before removal so the row that moves into that slot is selected
            // next. Example: removing index 2 of 5 rows selects the former index 3; removing index
            // 2 of 3 leaves 2 rows, so LastOrDefault picks index 1; removing the only row selects
            // null.
            var index = this.ItemsData.IndexOf((GridLineModel)this.Grid.SelectedItem);
            var gridLine = (GridLineModel)this.Grid.SelectedItem;
            var horizontal = gridLine.IsHorizontal; // keep before deletion
            // Spacing is recomputed after removal, inside the same undo action.
            UndoAction.Run(this.UndoManager, () =>
            {
                this.Project.Model.GridLines.Remove(gridLine);
                MatsGridHelper.ReApplySpacing(this.Project.Model, horizontal);
            });
            this.SelectedItem = index < this.ItemsData.Count ? this.ItemsData[index] : this.ItemsData.LastOrDefault();
            if (this.SelectedItem != null)
            {
                this.Grid.ScrollIntoView(this.SelectedItem);
            }
            // After the model change, the editor's grid selection is cleared, snapping and drawing
            // are refreshed, and the new table selection is republished.
            this.EditorContext.Selection.Grid.ClearAll();
            this.Services.SnappingCache.UpdateSnappingCache(this.Services.ProjectContext);
            this.Services.Renderer.RedrawGridAndDependencies();
            this.Services.Renderer.Invalidate();
            this.DefinitionGrid_SelectionChanged(null, null);
            this.Grid.Focus();
        }

        /// <summary>
        /// The row goes into the project model inside an undo action; it shows in the table because
        /// the collection filters the model's GridLines.
        /// </summary>
        protected override void AddRowToCollection(GridLineModel row)
        {
            UndoAction.Run(this.UndoManager,
                () =>
                {
                    MatsModelHelper.PutAtRightPosition(this.Services.ProjectContext.Model, row, true);
                });
            this.EditorContext.SnappingCache.UpdateSnappingCache(this.Project);
            this.Services.Renderer.RedrawGridAndDependencies();
            this.Services.Renderer.Invalidate();
        }

        /// <summary>
        /// On a committed, changed value it applies the spacing change, re-spaces the lines of this
        /// direction, then defers repositioning and closes the composite action; on cancel or an
        /// unchanged value the composite action is discarded and closed. Each path re-enables the
        /// undo manager and clears isEditing.
        /// </summary>
        protected override void CellEditEnded(object parameter)
        {
            base.CellEditEnded(parameter);
            var cellEditEnded = parameter as GridViewCellEditEndedEventArgs;
            if (cellEditEnded == null)
            {
                return;
            }
            if (this.isEditing)
            {
                // The selected row is preferred; the edited cell's data context is the fallback.
                var gridLine = this.SelectedItem ?? cellEditEnded.Cell.DataContext as GridLineModel;
                if (cellEditEnded.EditAction == GridViewEditAction.Commit &&
                    !Equals(cellEditEnded.OldData, cellEditEnded.NewData))
                {
                    if (cellEditEnded.Cell.Column.UniqueName == "Spacing" && gridLine != null)
                    {
                        // The Spacing column's old and new values are unboxed to double, so both
                        // must be boxed doubles.
                        MatsGridHelper.HandleSpacingChange(this.Project.Model, gridLine, (double)cellEditEnded.OldData, (double)cellEditEnded.NewData);
                    }
                    MatsGridHelper.ReApplySpacing(this.Project.Model, this.Horizontal);
                    var row = cellEditEnded.GetDataItem<GridLineModel>();
                    if (row != null)
                    {
                        // Repositioning runs later on the application thread, so the composite
                        // action is closed there, after IsEnabled is set back to true below;
                        // finally closes it even when repositioning throws.
                        LayoutHelper.BeginInvokeOnApplicationThread(() =>
                        {
                            try
                            {
                                MatsModelHelper.PutAtRightPosition(this.Services.ProjectContext.Model, row, false);
                                this.EditorContext.SnappingCache.UpdateSnappingCache(this.Project);
                                this.Services.Renderer.RedrawGridAndDependencies();
                                this.Services.Renderer.Invalidate();
                            }
                            finally
                            {
                                this.Services.UndoManager.CompleteCompositeMementoAction();
                            }
                        });
                    }
                    else
                    {
                        this.Services.UndoManager.CompleteCompositeMementoAction();
                    }
                }
                else
                {
                    this.Services.UndoManager.DiscardLastCompositeUndoAction();
                    this.Services.UndoManager.CompleteCompositeMementoAction();
                }
                this.Services.UndoManager.IsEnabled = true;
                this.isEditing = false;
            }
        }

        /// <summary>
        /// A second BeginningEdit before the edit ends opens no nested composite action.
        /// </summary>
        protected override void BeginningEdit(object parameter)
        {
            base.BeginningEdit(parameter);
            if (!this.isEditing)
            {
                this.Services.UndoManager.BeginCompositeMementoAction();
                this.Services.UndoManager.IsEnabled = false;
                this.isEditing = true;
            }
        }

        /// <summary>
        /// The label is the next one after the existing labels under this direction's order and
        /// type setting. The new line sits one spacing past the line with the greatest location:
        /// with lines at 0 and 6000 and a new-line spacing of S, it is placed at 6000 + S with
        /// spacing S. With an empty table, location falls back to 0 and spacing stays 0.
        /// </summary>
        protected override GridLineModel CreateNewRow()
        {
            List<string> labels = MatsGridHelper.GetLabels(collection);
            LabelOrderAndType orderingType = this.Horizontal ? this.Project.Model.ModelInfo.HorizontalLabelOrderAndType : this.Project.Model.ModelInfo.VerticalLabelOrderAndType;
            var label = AssignmentsHelper.GetNextGridLabel(labels, orderingType);
            double spacing = 0;
            double location = this.ItemsData.MaxBy(item => item.Location)?.Location ?? 0;
            if (this.ItemsData.Any() && this.ItemsData.MaxBy(item => item.Location) is GridLineModel maxPosGridLine)
            {
                spacing = MatsGridHelper.GetNewGridLineSpacing(this.Project);
                location = maxPosGridLine.Location;
            }
            var newRow = new GridLineModel((location + spacing), spacing, Horizontal, label);
            return newRow;
        }
        protected override void ScrollToTheNewDefinition(GridLineModel newRow)
        {
            // SelectedItem change is raised again only once the asynchronous scroll finishes.
            this.Grid.ScrollIntoViewAsync(newRow, f => this.RaisePropertyChanged("SelectedItem"));
        }

        /// <summary>
        /// Adding is also blocked once the model holds the per-direction limit of lines of this
        /// direction. Example: with a limit of 50 and 50 horizontal lines, only the vertical editor
        /// can still add.
        /// </summary>
        protected override bool CanAddNewRow(object parameter)
        {
            return base.CanAddNewRow(parameter) && this.Project.Model.GridLines.Count(item => item.IsHorizontal == this.Horizontal) < this.matsLimits.GridLinesPerDirection;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        private void ProjectContext_PropertyChanged(object sender, ModelChangedEventArgs e)
        {
            this.Initialize();
        }
        /// <summary>
        /// A single selected line of this direction becomes the table selection and is scrolled to;
        /// a single line of the other direction clears the selection; an empty or multi-line
        /// selection also clears the grid's current item.
        /// </summary>
        private void MessageBus_GridSelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                this.raiseEvents = false;
                GridLineModel first = e.GridLines.FirstOrDefault();
                if (first != null && e.GridLines.Count <= 1)
                {
                    GridLineModel newSelection = e.GridLines.FirstOrDefault();
                    if (newSelection == this.SelectedItem)
                    {
                        // The early return still runs finally, so raiseEvents is restored.
                        return;
                    }
                    var isHorizontalNullable = newSelection?.IsHorizontal;
                    var thisOnHorizontalNullable = this.Horizontal;
                    if (isHorizontalNullable == thisOnHorizontalNullable)
                    {
                        this.SelectedItem = newSelection;
                        if (this.SelectedItem != null)
                        {
                            this.ScrollToTheNewDefinition(this.SelectedItem);
                        }
                        // A second SelectedItem change is raised later on the application thread.
                        LayoutHelper.BeginInvokeOnApplicationThread(() => this.RaisePropertyChanged(nameof(this.SelectedItem)));
                    }
                    else
                    {
                        this.SelectedItem = null;
                    }
                }
                else
                {
                    this.Grid.SetValue(DataControl.CurrentItemProperty, null);
                    this.SelectedItem = null;
                }
            }
            finally
            {
                this.raiseEvents = true;
            }
        }

        /// <summary>
        /// Deleting exactly one grid line goes through RemoveRow, with undo and spacing update, and
        /// is marked handled so the grid does not remove it too; other deletes take the grid's
        /// default path.
        /// </summary>
        private void DefinitionGrid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            if (e.Items.Count() == 1 && e.Items.First() is GridLineModel)
            {
                this.RemoveRow(null);
                e.Handled = true;
            }
        }

        private void DefinitionGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // The editor's grid selection is replaced only while the select tool is enabled.
            if (this.Grid.SelectedItem != null && this.Services.MessageBus.IsSelectToolEnabled)
            {
                this.EditorContext.Selection.Grid.ClearSelectedObjects();
                this.EditorContext.Selection.Grid.AddSelected((GridLineModel)this.Grid.SelectedItem);
                this.Services.Viewports.ActiveEditor?.Renderer.Grid.InvalidateSelection();
                this.Services.Viewports.Renderer.InvalidateLight();
            }
            if (this.raiseEvents)
            {
                // The published list holds one element, which is null when the table has no
                // selection.
                this.Services.MessageBus.NotifyGridSelectionChanged(new List<GridLineModel>{(GridLineModel) this.Grid.SelectedItem});
            }
        }

        /// <summary>
        /// Enabling the select tool replays the current table selection into the editor.
        /// </summary>
        private void MessageBus_SelectGridLineToolEnabled(object sender, System.EventArgs e)
        {
            this.DefinitionGrid_SelectionChanged(null, null);
        }

        /// <summary>
        /// Builds the expected label sequence by asking for the next label once per row, each call
        /// seeing the labels made so far, reverses it for descending orders, and compares it with
        /// the labels in table order. Returns true only when they differ, so an empty table or
        /// labels already in order disable the command.
        /// </summary>
        private bool CanReorderLabels(object parameter)
        {
            if (this.collection.Count == 0)
            {
                return false;
            }

            List<string> labels = new List<string>();
            LabelOrderAndType orderingType = this.Horizontal ? this.Project.Model.ModelInfo.HorizontalLabelOrderAndType : this.Project.Model.ModelInfo.VerticalLabelOrderAndType;

            for (int i = 0; i < this.collection.Count; i++)
            {
                var label = AssignmentsHelper.GetNextGridLabel(labels, orderingType);
                labels.Add(label);
            }

            // For the two descending orders the expected labels run in reverse table order.
            if (orderingType == LabelOrderAndType.LetterDescending || orderingType == LabelOrderAndType.NumericalDescending)
            {
                labels.Reverse();
            }

            var gridLabels = this.collection.Select(x => x.Label).ToList();
            return !labels.SequenceEqual(gridLabels);
        }

        /// <summary>
        /// Relabeling runs as one undoable action; a full redraw then shows the new labels and the
        /// command is re-evaluated.
        /// </summary>
        private void ReorderLabels(object parameter)
        {
            if (this.ItemsData.Any())
            {
                UndoAction.Run(this.UndoManager, () =>
                {
                    MatsGridHelper.ReorderLabels(this.Project.Model, this.Horizontal);
                });
                this.Services.Renderer.RedrawAll(true, true);
                this.ReorderLabelCommand.InvalidateCanExecute();
            }
        }

        private void Initialize()
        {
            // In command-line runs it returns before touching the collection or the view.
            if (this.Services.SettingsManager.RuntimeSettings.IsCommandline)
            {
                return;
            }
            this.collection.ChangeSource(this.Project.Model.GridLines);
            this.HandleNewItemsData(null, this.collection);

            // Detaching before attaching keeps one subscription per handler however often
            // Initialize runs.
            this.View.DefinitionGrid.Deleting -= this.DefinitionGrid_Deleting;
            this.View.DefinitionGrid.SelectionChanged -= this.DefinitionGrid_SelectionChanged;
            this.Services.MessageBus.SelectGridLineToolEnabled -= this.MessageBus_SelectGridLineToolEnabled;
            this.View.DefinitionGrid.Deleting += this.DefinitionGrid_Deleting;
            this.View.DefinitionGrid.SelectionChanged += this.DefinitionGrid_SelectionChanged;
            this.Services.MessageBus.SelectGridLineToolEnabled += this.MessageBus_SelectGridLineToolEnabled;
        }
    }
}
