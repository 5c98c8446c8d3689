using System;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.Logger;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels
{
    /// <summary>A view model bound to its view, with the resolver and logger it was made with.</summary>
    public abstract class BaseViewModel<TView> : NotifyPropertyChangedObjectBase
        where TView : class
    {
        protected BaseViewModel(IDependencyResolver dependencyResolver, TView view, ILogger logger)
        {
            DependencyResolver = dependencyResolver ?? throw new ArgumentNullException(nameof(dependencyResolver));
            View = view ?? throw new ArgumentNullException(nameof(view));
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public TView View { get; }

        protected IDependencyResolver DependencyResolver { get; }

        protected ILogger Logger { get; }
    }

    /// <summary>A reporter window whose report can be printed and exported.</summary>
    public interface IPrintableReporterWindow
    {
        bool IsBusy { get; }
    }
}
