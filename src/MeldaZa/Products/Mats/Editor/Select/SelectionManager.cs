/*
 * Holds the editor's selection. There is one ObjectsSelectionManager per object kind: columns,
 * piles and nodes as NodeModel, slabs and area loads as ShapeModel, plus a grid manager. Most
 * operations fan out to all six, either through the Managers list or by naming each one. A
 * SelectionState built over this instance turns the selection into summary state, and it has to be
 * invalidated after changes. Last-selected snapshots can be taken with UpdateLastSelectedObjects
 * and re-applied with SelectLastSelectedObjects. Verify prunes objects of excluded kinds and
 * objects that are no longer in the project model.
 */
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model.Entities.Others;
using Telerik.Windows.Controls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace MeldaZa.Products.Mats.Editor.Select
{
    /// <summary>
    /// The debugger shows the per-kind descriptions built by GetDesription.
    /// </summary>
    [DebuggerDisplay("{GetDesription()}")]
    internal sealed class SelectionManager : NotifyPropertyChangedObjectBase, IDisposable
    {
        /// <summary>
        /// Raised only by RemoveFromSelectionCommand, after one kind has been cleared and State
        /// invalidated.
        /// </summary>
        public event EventHandler AnySelectionCleared;

        #region Properties

        public ObjectsSelectionManager<NodeModel> Columns { get; } = new ObjectsSelectionManager<NodeModel>();

        public ObjectsSelectionManager<NodeModel> Piles { get; } = new ObjectsSelectionManager<NodeModel>();

        public ObjectsSelectionManager<NodeModel> Nodes { get; } = new ObjectsSelectionManager<NodeModel>();

        public ObjectsSelectionManager<ShapeModel> Slabs { get; } = new ObjectsSelectionManager<ShapeModel>();

        public ObjectsSelectionManager<ShapeModel> AreaLoads { get; } = new ObjectsSelectionManager<ShapeModel>();

        /// <summary>
        /// Order: Columns, Piles, Nodes, Slabs, Grid, AreaLoads. Loops over this list reach every
        /// manager, including Grid and AreaLoads.
        /// </summary>
        public IReadOnlyList<IObjectsSelectionManager> Managers { get; }

        public ObjectsSelector Selector { get; }

        public GridSelectionManager Grid { get; }

        public SelectionState State { get; }

        #endregion

        #region Commands

        public DelegateCommand RemoveFromSelectionCommand { get; }

        #endregion

        #region Constructors

        public SelectionManager(ObjectsSelector selector)
        {
            Selector = selector;
            // State receives this instance and reads the managers through it, so it must not be
            // invalidated before Managers is assigned below.
            State = new SelectionState(this);
            Grid = new GridSelectionManager(selector.Project);
            Managers = new List<IObjectsSelectionManager>
            {
                Columns, Piles, Nodes, Slabs, Grid, AreaLoads
            };

            RemoveFromSelectionCommand = new DelegateCommand(ExecuteRemoveFromSelectionCommand);
        }

        #endregion

        #region Commands implementation

        /// <summary>
        /// The parameter must be a SelectionObjectType, or the cast throws. Only piles, columns,
        /// nodes and slabs are handled. Any other value returns without invalidating State or
        /// raising AnySelectionCleared.
        /// </summary>
        private void ExecuteRemoveFromSelectionCommand(object parameter)
        {
            var selectionObjectType = (SelectionObjectType)parameter;

            switch (selectionObjectType)
            {
                case SelectionObjectType.Piles:
                    Piles.ClearAll();
                    break;
                case SelectionObjectType.Columns:
                    Columns.ClearAll();
                    break;
                case SelectionObjectType.Nodes:
                    Nodes.ClearAll();
                    break;
                case SelectionObjectType.Slabs:
                    Slabs.ClearAll();
                    break;
                default:
                    return;
            }

            State.Invalidate();
            AnySelectionCleared?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The union means a node selected as both column and pile appears once.
        /// </summary>
        public HashSet<NodeModel> GetSelectedColumnsOrPiles() => Columns.SelectedObjects.Union(Piles.SelectedObjects).ToHashSet();

        public void ClearLastSelectedObjects()
        {
            Grid.LastSelectedObjects.Clear();
            Columns.LastSelectedObjects.Clear();
            Slabs.LastSelectedObjects.Clear();
            Piles.LastSelectedObjects.Clear();
            Nodes.LastSelectedObjects.Clear();
            AreaLoads.LastSelectedObjects.Clear();
        }

        /// <summary>
        /// Clears first, so the snapshot replaces the previous one instead of adding to it.
        /// </summary>
        public void UpdateLastSelectedObjects()
        {
            ClearLastSelectedObjects();

            Grid.LastSelectedObjects.AddRange(Grid.SelectedObjects);
            Columns.LastSelectedObjects.AddRange(Columns.SelectedObjects);
            Slabs.LastSelectedObjects.AddRange(Slabs.SelectedObjects);
            Piles.LastSelectedObjects.AddRange(Piles.SelectedObjects);
            Nodes.LastSelectedObjects.AddRange(Nodes.SelectedObjects);
            AreaLoads.LastSelectedObjects.AddRange(AreaLoads.SelectedObjects);
        }

        /// <summary>
        /// Adds the snapshot to the current selection without clearing what is already selected.
        /// </summary>
        public void SelectLastSelectedObjects()
        {
            Grid.AddSelected(Grid.LastSelectedObjects);
            Columns.AddSelected(Columns.LastSelectedObjects);
            Slabs.AddSelected(Slabs.LastSelectedObjects);
            Piles.AddSelected(Piles.LastSelectedObjects);
            Nodes.AddSelected(Nodes.LastSelectedObjects);
            AreaLoads.AddSelected(AreaLoads.LastSelectedObjects);
        }

        /// <summary>
        /// Captures AnyObjectSelected before clearing. True therefore means something was actually
        /// removed.
        /// </summary>
        public bool ClearAll()
        {
            var ret = AnyObjectSelected();

            foreach (IObjectsSelectionManager manager in Managers)
            {
                manager.ClearAll();
            }

            return ret;
        }

        public void ClearHover()
        {
            foreach (IObjectsSelectionManager manager in Managers)
            {
                manager.ClearHovered();
            }
        }

        /// <summary>
        /// Clears first, so the resulting selection is exactly what the selector returns. That same
        /// selection object is returned to the caller.
        /// </summary>
        public ObjectsSelection SelectAll()
        {
            ClearAll();
            ObjectsSelection selection = Selector.SelectAll();
            Select(selection);

            return selection;
        }

        public bool AnyObjectSelected() => Columns.Any || Grid.Any || Slabs.Any || Piles.Any || Nodes.Any || AreaLoads.Any;

        /// <summary>
        /// Short-circuits on the first kind that has a last-selected object.
        /// </summary>
        public bool AnyLastSelected() => Nodes.GetLastSelectedObject() != null ||
                                                                Piles.GetLastSelectedObject() != null ||
                                                                Columns.GetLastSelectedObject() != null ||
                                                                Slabs.GetLastSelectedObject() != null ||
                                                                AreaLoads.GetLastSelectedObject() != null ||
                                                                Grid.GetLastSelectedObject() != null;

        /// <summary>
        /// Forwards the modifier and multi-select flags to every manager in Managers.
        /// </summary>
        public void UpdateSelectedObjects(bool isControlKeyPressed, bool isMultiSelectEnabled)
        {
            foreach (IObjectsSelectionManager manager in Managers)
            {
                manager.UpdateSelectedObjects(isControlKeyPressed, isMultiSelectEnabled);
            }
        }

        /// <summary>
        /// Adds to the existing selection and does not replace it; call ClearAll first for a fresh
        /// selection.
        /// </summary>
        public void Select(ObjectsSelection selection)
        {
            if (selection == null)
            {
                throw new ArgumentNullException(nameof(selection));
            }

            Grid.AddSelected(selection.Grid);
            Columns.AddSelected(selection.Columns);
            Slabs.AddSelected(selection.Slabs);
            Piles.AddSelected(selection.Piles);
            Nodes.AddSelected(selection.Nodes);
            AreaLoads.AddSelected(selection.AreaLoads);
        }

        /// <summary>
        /// Resets hover, then hovers exactly the selected objects of every kind.
        /// </summary>
        public void HoverSelected()
        {
            ClearHover();

            Grid.AddHovered(Grid.SelectedObjects);
            Columns.AddHovered(Columns.SelectedObjects);
            Slabs.AddHovered(Slabs.SelectedObjects);
            Piles.AddHovered(Piles.SelectedObjects);
            Nodes.AddHovered(Nodes.SelectedObjects);
            AreaLoads.AddHovered(AreaLoads.SelectedObjects);
        }

        /// <summary>
        /// Adds to the current hover without clearing it first.
        /// </summary>
        public void Hover(ObjectsSelection selection)
        {
            if (selection == null)
            {
                throw new ArgumentNullException(nameof(selection));
            }

            Grid.AddHovered(selection.Grid);
            Columns.AddHovered(selection.Columns);
            Slabs.AddHovered(selection.Slabs);
            Piles.AddHovered(selection.Piles);
            Nodes.AddHovered(selection.Nodes);
            AreaLoads.AddHovered(selection.AreaLoads);
        }

        /// <summary>
        /// Only columns, piles, nodes and slabs depend on the selector's include flags; Grid and
        /// AreaLoads are never cleared here. Example: IncludePiles false empties Piles.
        /// VerifyWithModel then removes any column no longer present in Model.Nodes.
        /// </summary>
        public void Verify()
        {
            if (!Selector.IncludeColumns)
            {
                Columns.ClearAll();
            }

            if (!Selector.IncludePiles)
            {
                Piles.ClearAll();
            }

            if (!Selector.IncludeNodes)
            {
                Nodes.ClearAll();
            }

            if (!Selector.IncludeSlabs)
            {
                Slabs.ClearAll();
            }

            VerifyWithModel();
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes all six managers and drops every AnySelectionCleared subscriber.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                Columns.Dispose();
                Piles.Dispose();
                Nodes.Dispose();
                Slabs.Dispose();
                Grid.Dispose();
                AreaLoads.Dispose();
                AnySelectionCleared = null;
            }
        }

        #endregion

        #region Private methods

        private void VerifyWithModel()
        {
            // Builds hash sets once so that each membership check is fast. The node set is shared
            // by columns, piles and nodes, and the shape set by slabs and area loads.
            HashSet<NodeModel> nodes = Selector.Project.Model.Nodes.ToHashSet();
            Verify(nodes, Columns);
            Verify(nodes, Piles);
            Verify(nodes, Nodes);

            HashSet<ShapeModel> shapes = Selector.Project.Model.Shapes.ToHashSet();
            Verify(shapes, Slabs);
            Verify(shapes, AreaLoads);
        }

        private void Verify(HashSet<ShapeModel> nodes, ObjectsSelectionManager<ShapeModel> selection)
        {
            // Missing objects are collected first and removed in one call after the loop, so
            // SelectedObjects is not changed while it is being enumerated.
            var forRemove = new List<ShapeModel>();
            foreach (ShapeModel shape in selection.SelectedObjects)
            {
                if (!nodes.Contains(shape))
                {
                    forRemove.Add(shape);
                }
            }

            selection.RemoveSelected(forRemove);
        }

        private void Verify(HashSet<NodeModel> nodes, ObjectsSelectionManager<NodeModel> selection)
        {
            // Same pattern as the ShapeModel overload: gather the nodes absent from the model,
            // then remove them together.
            var forRemove = new List<NodeModel>();
            foreach (NodeModel pile in selection.SelectedObjects)
            {
                if (!nodes.Contains(pile))
                {
                    forRemove.Add(pile);
                }
            }

            selection.RemoveSelected(forRemove);
        }

        /// <summary>
        /// Used only through the DebuggerDisplay attribute and lists each kind on its own line.
        /// </summary>
        private string GetDesription()
        {
            var builder = new StringBuilder();

            builder.AppendLine("Grid: " + Grid.GetDesription());
            builder.AppendLine("Columns: " + Columns.GetDesription());
            builder.AppendLine("Slabs: " + Slabs.GetDesription());
            builder.AppendLine("Piles: " + Piles.GetDesription());
            builder.AppendLine("Nodes: " + Nodes.GetDesription());
            builder.AppendLine("Area Loads: " + AreaLoads.GetDesription());

            return builder.ToString();
        }

        #endregion
    }
}
