/*
 * Builds the overlay shown over a viewport host: the factory gives each host a new view model
 * whose view is created lazily, and the view model holds the overlay's message, button text and
 * visibilities. The host switches Visibility with its display mode and can copy Message,
 * ButtonText and ButtonVisibility from another host. A button press runs ExecuteCommand, which
 * only raises CommandExecuted for whoever listens.
 */
using System;
using System.Windows;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Viewports.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// Creates the overlay of each new viewport host.
    /// </summary>
    internal sealed class ViewportOverlayFactory : IViewportOverlayFactory
    {
        private readonly IViewModelServices services;

        public ViewportOverlayFactory(IViewModelServices services)
        {
            // A null services argument fails here, at construction, rather than later in each
            // overlay.
            this.services = services ?? throw new ArgumentNullException(nameof(services));
        }

        /// <summary>
        /// Each call makes a new Lazy, so overlays never share a view; the view is constructed when
        /// the Lazy's Value is first read.
        /// </summary>
        public IViewportOverlayViewModel CreateOverlay() =>
            new ViewportOverlayViewModel(new Lazy<IViewportOverlayView>(() => new ViewportOverlayView()), this.services);
    }

    /// <summary>
    /// The overlay over a viewport whose content is outdated: a message and a button (e.g.
    /// Refresh) whose press is reported through <see cref="CommandExecuted"/>.
    /// </summary>
    internal sealed class ViewportOverlayViewModel : MatsViewModelBase<IViewportOverlayView>, IViewportOverlayViewModel
    {
        private Visibility buttonVisibility = Visibility.Visible;
        /// <summary>
        /// The overlay stays hidden until a host sets the overlay display mode.
        /// </summary>
        private Visibility visibility = Visibility.Collapsed;
        private string message;
        private string buttonText;

        public ViewportOverlayViewModel(Lazy<IViewportOverlayView> view, IViewModelServices services) : base(view, services)
        {
            // The command parameter is ignored, and with no subscriber a press does nothing.
            this.ExecuteCommand = new DelegateCommand(_ => this.CommandExecuted?.Invoke(this, EventArgs.Empty));
        }

        public event EventHandler CommandExecuted;

        public DelegateCommand ExecuteCommand { get; }

        public Visibility ButtonVisibility
        {
            get => this.buttonVisibility;
            set => this.SetProperty(ref this.buttonVisibility, value);
        }

        public Visibility Visibility
        {
            get => this.visibility;
            set => this.SetProperty(ref this.visibility, value);
        }

        public string Message
        {
            get => this.message;
            set => this.SetProperty(ref this.message, value);
        }

        public string ButtonText
        {
            get => this.buttonText;
            set => this.SetProperty(ref this.buttonText, value);
        }
    }
}
