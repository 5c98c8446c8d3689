/*
 * Public view model for the default bar-set window, shown through Show for a given bar-set group
 * view model.
 */
using System.ComponentModel;
using System.Reactive;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ExportCTI;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    public interface IDefaultBarSetWindowViewModel : INotifyPropertyChanged, IViewModel<IDefaultBarSetWindowView>
    {        
        void Show(BarSetGroupViewModel group);
    }
}
