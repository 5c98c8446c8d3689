/*
 * Settings window view model; Show takes a ProjectDataType that selects the panel.
 */
using System.ComponentModel;
using System.Reactive;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    interface ISettingsWindowViewModel : INotifyPropertyChanged,
        IViewModel<ISettingsWindow>
    {        
        void Show(ProjectDataType panel);
    }
}
