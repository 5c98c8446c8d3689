/*
 * View model for the legacy import window whose only own member is Show.
 */
using System.ComponentModel;
using System.Reactive;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    interface ILegacyImportWindowViewModel : INotifyPropertyChanged,
        IViewModel<ILegacyImportWindowView>
    {
        void Show();
    }
}
