using System;
using MeldaZa.CoreAssets.GUI.Framework.Services;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views
{
    /// <summary>The print dialog of a report.</summary>
    public interface IPrintView
    {
        event EventHandler Activated;

        IGenericLoaderWindow AssociatedLoaderWindow { get; set; }

        void SetViewModel(object viewModel);

        bool? ShowDialog();

        void Close();
    }

    /// <summary>A view model with its view.</summary>
    public interface IViewModel<out TView>
    {
        TView View { get; }
    }
}
