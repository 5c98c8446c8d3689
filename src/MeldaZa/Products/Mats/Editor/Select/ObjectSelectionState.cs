/*
 * Holds three linked flags for one selection manager: something selected, only it selected,
 * exactly one object selected. Each flag raises a change notification only when its value changes.
 * Invalidate recomputes all three from that manager and the full set of managers.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Select;

namespace MeldaZa.Products.Mats.Editor.Select
{
    [DebuggerDisplay("Any: {AnySelected}, Only: {OnlySelected}, Single: {SingleSelected}")]
    internal class ObjectSelectionState : NotifyPropertyChangedObjectBase
    {
        private bool anySelected;

        public bool AnySelected
        {
            get
            {
                return anySelected;
            }

            // Setters are private, so the flags change only through Invalidate.
            private set
            {
                if (anySelected != value)
                {
                    anySelected = value;
                    RaisePropertyChanged(nameof(AnySelected));
                }
            }
        }

        private bool onlySelected;

        public bool OnlySelected
        {
            get
            {
                return onlySelected;
            }

            private set
            {
                if (onlySelected != value)
                {
                    onlySelected = value;
                    RaisePropertyChanged(nameof(OnlySelected));
                }
            }
        }

        private bool singleSelected;

        public bool SingleSelected
        {
            get
            {
                return singleSelected;
            }

            private set
            {
                if (singleSelected != value)
                {
                    singleSelected = value;
                    RaisePropertyChanged(nameof(SingleSelected));
                }
            }
        }

        public virtual void Invalidate(IObjectsSelectionManager me, IReadOnlyCollection<IObjectsSelectionManager> others)
        {
            AnySelected = me.Any;
            // The others collection may include me, so it is excluded by reference. Example: two
            // nodes selected and no other manager has a selection, so this is true; any selected
            // slab makes it false.
            OnlySelected = AnySelected && !others.Where(item => item != me).Any(item => item.Any);
            // The chain means SingleSelected implies OnlySelected, which implies AnySelected.
            SingleSelected = OnlySelected && me.NoOfSelectedObjects == 1;
        }
    }
}
