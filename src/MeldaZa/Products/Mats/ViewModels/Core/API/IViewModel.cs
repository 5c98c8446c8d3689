/*
 * Exposes a view model's view and whether it has been created. Covariance on TView applies only
 * when TView is a reference type, because there is no class constraint.
 */
using System.ComponentModel;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.ViewModels.Core.API
{
    public interface IViewModel<out TView> : INotifyPropertyChanged where TView : IView
    {
        TView View { get; }

        bool IsViewCreated { get; }
    }
}
