/*
 * Main window view model; Show receives a generic loader window from the caller.
 */
using System.ComponentModel;
using System.Reactive;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    interface IMainWindowViewModel : IViewModel<IMainWindow>, INotifyPropertyChanged
    {
        void Show(IGenericLoaderWindow loader);
    }
}
