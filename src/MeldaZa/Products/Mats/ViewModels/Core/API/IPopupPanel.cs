/*
 * Popup view model with opened and closed events, a settable open flag, a title, error and
 * validity flags, and Open. TView is covariant and limited to reference types.
 */
using System;
using System.ComponentModel;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.ViewModels.Core.API
{
    interface IPopupPanel<out TView> : INotifyPropertyChanged,
        IViewModel<TView> where TView : class, IView
    {
        event EventHandler PopupClosed;
        event EventHandler PopupOpened;

        bool IsOpened { get; set; }

        string Title { get; set; }

        bool HasErrors { get; }
        bool IsValid { get; }

        void Open();
    }
}
