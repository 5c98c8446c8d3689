/*
 * View model for the about window whose only own member is Show.
 */
using System.ComponentModel;
using System.Reactive;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    interface IAboutViewModel : IViewModel<IAboutWindow>, INotifyPropertyChanged
    {        
        void Show();
    }
}
