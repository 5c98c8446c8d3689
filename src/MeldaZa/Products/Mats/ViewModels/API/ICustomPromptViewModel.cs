/*
 * Shows a prompt window; Accepted and InputValue are get-only here, so callers can read the result
 * but not set it.
 */
using System.ComponentModel;
using System.Reactive;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    interface ICustomPromptViewModel : INotifyPropertyChanged, IViewModel<ICustomPrompt>
    {        
        double InputValue { get; }
        bool Accepted { get; }
        void Show();
    }
}
