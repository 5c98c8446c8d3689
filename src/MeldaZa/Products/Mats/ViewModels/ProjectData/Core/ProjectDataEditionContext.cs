/*
 * Holds the unit system currently used while editing project data. It raises a property-changed
 * notification only when the assigned value differs from the stored one, so reassigning the same
 * unit system notifies no listener.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.Core
{
    internal sealed class ProjectDataEditionContext : NotifyPropertyChangedObjectBase, IProjectDataEditionContext
    {
        public UnitSystem CurrentUnitsystem
        {
            get => this.currentUnitsystem;
            set
            {
                if (this.currentUnitsystem != value)
                {
                    this.currentUnitsystem = value;
                    this.RaisePropertyChanged(nameof(this.CurrentUnitsystem));
                }
            }
        }

        private UnitSystem currentUnitsystem;
    }
}
