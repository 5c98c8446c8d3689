/*
 * View model for the about window: it shows its view as a dialog owned by the application's main
 * window and closes it through a bound command.
 */
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using MeldaZa.Products.Mats.Views.API;
using System;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels
{
    internal sealed class AboutViewModel : MatsViewModelBase<IAboutWindow>, IAboutViewModel
    {
        public AboutViewModel(Lazy<IAboutWindow> view, IViewModelServices services, IMatsReportingApplicationContext context)
            : base(view, services)
        {
            Context = context;
            CloseCommand = new DelegateCommand(ExecuteCloseCommand);
        }

        public IMatsReportingApplicationContext Context { get; }

        public DelegateCommand CloseCommand { get; }

        public void Show()
        {
            // The owner is set before ShowDialog so that the dialog is attached to the main window
            // from the moment it opens.
            View.SetOwner(Services.WindowLocator.FindMainWindow());
            View.ShowDialog();
        }

        private void ExecuteCloseCommand(object parameter)
        {
            View.Close();
        }
    }
}
