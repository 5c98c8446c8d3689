/*
 * Adds two node-specific flags to the generic selection state, computed from the selector's render
 * options so they count only what is currently shown. Invalidate runs the base flags first, then
 * checks restraints and springs, then point loads for the load case named in the colour filter.
 */
using System.Diagnostics;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.Editor.Core;
using System;
using MeldaZa.Products.Mats.Editor.Select;

namespace MeldaZa.Products.Mats.Editor.Select
{
    [DebuggerDisplay("Any: {AnySelected}, Only: {OnlySelected}, Single: {SingleSelected}, Restraints: {AreRestraintsSelected}, PointLoads: {ArePointLoadsSelected}")]
    internal sealed class NodesSelectionState : ObjectSelectionState
    {
        private readonly SelectionManager selection;

        public NodesSelectionState(SelectionManager selection)
        {
            this.selection = selection;
        }

        private bool areRestraintsSelected;

        /// <summary>
        /// Both setters raise PropertyChanged only when the value actually flips.
        /// </summary>
        public bool AreRestraintsSelected
        {
            get
            {
                return areRestraintsSelected;
            }

            set
            {
                if (areRestraintsSelected != value)
                {
                    areRestraintsSelected = value;
                    RaisePropertyChanged(nameof(AreRestraintsSelected));
                }
            }
        }

        private bool arePointLoadsSelected;

        public bool ArePointLoadsSelected
        {
            get
            {
                return arePointLoadsSelected;
            }

            set
            {
                if (arePointLoadsSelected != value)
                {
                    arePointLoadsSelected = value;
                    RaisePropertyChanged(nameof(ArePointLoadsSelected));
                }
            }
        }

        public override void Invalidate(IObjectsSelectionManager me, System.Collections.Generic.IReadOnlyCollection<IObjectsSelectionManager> others)
        {
            base.Invalidate(me, others);

            var options = selection.Selector.RenderOptions;

            // True if any selected node shows restraints or slaved nodes while ShowSlavedAndFixed
            // is on, or has a non-blank spring label while ShowSprings is on; with both options
            // off it is always false.
            AreRestraintsSelected = selection.Nodes.Any && selection.Nodes.SelectedObjects.Any(item =>
            {
                // filtering:
                if (options.ShowSlavedAndFixed)
                {
                    if (item.Assignments.Restraints.Any() || item.Assignments.SlavedNodes.Any())
                        return true;
                }

                if (options.ShowSprings && !string.IsNullOrWhiteSpace(item.Assignments.NodalSpringLabel))
                    return true;

                return false;
            });

            // point load color filtering:
            string loadCase = options.NodesLoadCasePointLoadColorFilter;
            // Point loads count only when ShowPointLoads and ShowLoads are both on.
            bool loadsVisible = options.ShowPointLoads && options.ShowLoads;
            // Because of short-circuit evaluation, GetPointLoad is not called while loads are
            // hidden. When they are shown, a node counts if it has a non-null load for the
            // filtered case.
            ArePointLoadsSelected = loadsVisible && selection.Nodes.Any && selection.Nodes.SelectedObjects.Any(item => item.Assignments.GetPointLoad(loadCase) != null);
        }
    }
}
