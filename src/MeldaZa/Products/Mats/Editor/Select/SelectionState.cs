/*
 * Turns the owning SelectionManager into state: per-kind state objects for columns, piles, nodes
 * and slabs, plus a notifying AnyObjectSelected flag. Nothing updates on its own; Invalidate must
 * be called after the selection changes.
 */
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using System.Linq;

namespace MeldaZa.Products.Mats.Editor.Select
{
    internal sealed class SelectionState : NotifyPropertyChangedObjectBase
    {
        #region Properties

        public ObjectSelectionState Columns { get; } = new ObjectSelectionState();

        public ObjectSelectionState Piles { get; } = new ObjectSelectionState();

        public NodesSelectionState Nodes { get; }

        public SlabsSelectionState Slabs { get; }

        private bool anyObjectSelected;
        private readonly SelectionManager selection;

        public bool AnyObjectSelected
        {
            get => anyObjectSelected;
            private set => SetProperty(ref anyObjectSelected, value);
        }

        #endregion

        #region Constructors

        public SelectionState(SelectionManager selection)
        {
            this.selection = selection;
            Nodes = new NodesSelectionState(selection);
            Slabs = new SlabsSelectionState(selection);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Each per-kind state is rebuilt from its own manager and the full Managers list.
        /// AnyObjectSelected also counts Grid and AreaLoads, which have no state object of their
        /// own.
        /// </summary>
        public void Invalidate()
        {
            Columns.Invalidate(selection.Columns, selection.Managers);
            Piles.Invalidate(selection.Piles, selection.Managers);
            Nodes.Invalidate(selection.Nodes, selection.Managers);
            Slabs.Invalidate(selection.Slabs, selection.Managers);

            AnyObjectSelected = selection.Managers.Any(item => item.Any);
        }

        #endregion
    }
}
