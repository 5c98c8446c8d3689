/*
 * Tracks, on top of the base selection flags, whether any selected slab carries a surface load for
 * the load case read from NodesLoadCasePointLoadColorFilter in the render options. The flag is
 * recomputed on each Invalidate, and a change notification is raised only when its value actually
 * flips.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Nodes;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.Core;

namespace MeldaZa.Products.Mats.Editor.Select
{
    [DebuggerDisplay("Any: {AnySelected}, Only: {OnlySelected}, Single: {SingleSelected}, AreaLoads: {AreAreaLoadsSelected}")]
    internal sealed class SlabsSelectionState : ObjectSelectionState
    {
        private readonly SelectionManager selection;
        private bool areAreaLoadsSelected;

        public SlabsSelectionState(SelectionManager selection)
        {
            this.selection = selection;
        }

        public bool AreAreaLoadsSelected
        {
            get
            {
                return areAreaLoadsSelected;
            }

            set
            {
                if (areAreaLoadsSelected != value)
                {
                    areAreaLoadsSelected = value;
                    RaisePropertyChanged("AreAreaLoadsSelected");
                }
            }
        }

        public override void Invalidate(IObjectsSelectionManager me, IReadOnlyCollection<IObjectsSelectionManager> others)
        {
            // The base Invalidate runs first, so AnySelected is current when the area-load flag is
            // computed below.
            base.Invalidate(me, others);

            var renderOptions = selection.Selector.RenderOptions;
            string loadCase = renderOptions.NodesLoadCasePointLoadColorFilter;
            // Area loads count only when area loads, loads and slabs are all shown. For example,
            // with slabs hidden the flag is false even if loaded slabs are selected.
            bool shouldComputeAreaLoads = renderOptions.ShowAreaLoads && renderOptions.ShowLoads && renderOptions.ShowSlabs;
            // The scan over selected slabs runs only when the earlier conditions hold, and it
            // stops at the first slab with a surface load for that case.
            AreAreaLoadsSelected = shouldComputeAreaLoads && AnySelected && selection.Slabs.SelectedObjects.Any(item =>
            {
                return item.Assignments.GetSurfaceLoad(loadCase) != null;
            });
        }
    }
}
