/*
 * Pairs a bar set group with its bar set items so a view can bind to them. The items are put into
 * an observable collection at construction. The display name is not stored; it is fetched from
 * BarSetCatalog on every read.
 */
using CtiExport;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.ViewModels.ExportCTI
{
    public sealed class BarSetGroupViewModel : NotifyPropertyChangedObjectBase
    {
        public BarSetGroupViewModel(BarSetGroup barSetGroup, System.Collections.Generic.IEnumerable<BarSetItem> barSetItems)
        {
            BarSetGroup = barSetGroup;
            Items = new RadObservableCollection<BarSetItem>(barSetItems);
        }

        public BarSetGroup BarSetGroup { get; }

        public RadObservableCollection<BarSetItem> Items { get; }

        public string BarSetName => BarSetCatalog.GetStandardName(BarSetGroup);
    }
}
