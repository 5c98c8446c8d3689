/*
 * Abstract view model for a print dialog whose derived classes turn the chosen print options into
 * an Aspose Words document. Show links an optional loader window so it closes when the view
 * activates, prepares the options, and opens the dialog only when the selected device is a real
 * printer. The print command saves the user's settings, generates the report and prints it on a
 * worker thread. It then re-evaluates the command and closes the view, while the cancel command
 * only closes the view.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using Aspose.Words;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing.Presentation;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;
using Localization = MeldaZa.CoreAssets.GUI.Reporter.Core.Resources.Localization;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Logger;
using Telerik.Windows.Controls;

namespace ReportPrinting.ViewModels {
    public abstract class ReportPrintViewModel : PrintOptionsViewModelBase, IViewModel<IPrintView>, IReportPrintable {
        private readonly ILogger logger;
        private bool isBusy;
        private DelegateCommand printCommand;
        private DelegateCommand cancelCommand;
        private IPrintView view;
        private string viewTitle;

        /// <summary>
        /// Change notification is raised only when the value actually differs.
        /// </summary>
        public bool IsBusy {
            get { return isBusy; }
            set {
                if(isBusy == value) {
                    return;
                }

                isBusy = value;

                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        public DelegateCommand PrintCommand
        {
            get { return printCommand; }
            private set
            {
                printCommand = value;
            }
        }

        public DelegateCommand CancelCommand {
            get { return cancelCommand; }
            private set {
                cancelCommand = value;
            }
        }

        public IPrintView View
        {
            get { return view; }
            private set {
                view = value;
            }
        }

        public string ViewTitle {
            get { return viewTitle; }
            private set {
                viewTitle = value;
            }
        }


        protected ReportPrintViewModel(
            IPrintView view
            , IReporterSettingsProvider settingsManager
            , ILogger logger
            , IReportFontSizeInfoProvider fontSizeInfoProvider
            , IDialogService dialogService
            ) 
            : base(settingsManager, fontSizeInfoProvider, logger, dialogService)
        {
            this.logger = logger;
            View = view;

            // The command argument is ignored; executing this only closes the view.
            CancelCommand = new DelegateCommand(
                canExecute => {
                    View.Close();
                }
            );

            
            PrintCommand = new DelegateCommand(
                OnClick
                , CanPrint
            );

            // Called after both commands are assigned, so the view receives a model whose commands
            // already exist.
            View.SetViewModel(this);
        }

        protected override IntPtr GetWindowHandle() {
            // View must be a WPF Window, otherwise the cast throws InvalidCastException.
            return new WindowInteropHelper((Window)View).Handle;
        }

        protected abstract Document GenerateReport(PrintOptions printOptions);

        protected virtual bool CanStartPrint() {
            // With this default, a click never prints and only re-evaluates the print command, so
            // derived classes must override it to enable printing.
            return false;
        }

        private void CloseLoaderWindow(object o, EventArgs e) {
            if(View.AssociatedLoaderWindow != null)
                View.AssociatedLoaderWindow.Close();
        }

        public void Show(IGenericLoaderWindow loaderWindow)
        {
            if (loaderWindow != null) {
                // Detaching before attaching keeps a repeated Show call from registering the
                // handler twice.
                View.Activated -= CloseLoaderWindow;

                View.Activated += CloseLoaderWindow;
            }
            else {
                View.Activated -= CloseLoaderWindow;
            }
            View.AssociatedLoaderWindow = loaderWindow;

            // When printing is possible, options are initialised and Update gets a fresh setup;
            // otherwise Update gets null.
            if (CanPrint(null)) {
                InitializePrintOptions();

                Update(new PrintOptionsSetup());
            }
            else {
                Update(null);
            }

            // Checked after Update so the test uses the options just prepared; without a real
            // printer the loader is closed, an error is shown, and the dialog never opens.
            if (!GetOptions().IsRealPrinterDevice) {
                if (View.AssociatedLoaderWindow != null)
                    View.AssociatedLoaderWindow.Close();

                DialogService.Show(Localization.StringNoPrinterInstalled.Dot(), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            View.ShowDialog();
        }

        protected virtual void InitializePrintOptions() {
        }

        protected virtual bool CanPrint(object canExecute) {

            return true;
        }

        /// <summary>
        /// The IsBusy guard stops a second click from starting another print while one is running;
        /// IsBusy is cleared and the view closed only after the worker task ends.
        /// </summary>
        private async void OnClick(object p) {
            if (!IsBusy && CanStartPrint()) {
                IsBusy = true;
                await Task.Run(ReportTask);
                OnAfterPrint();
                IsBusy = false;
                View.Close();
            }
            else {
                OnAfterPrint();
            }
        }

        private void OnAfterPrint() {
            PrintCommand.InvalidateCanExecute();
        }

        /// <summary>
        /// Runs on the worker thread started by OnClick.
        /// </summary>
        private void LogException(Exception ex) {
            logger.Log(LoggingLevel.Error, ex);
            DialogService.Error(ExceptionHelper.GetExceptionMessage(ex));
        }

        private void ReportTask()
        {
            try
            {
                // Options are read once, so the saved settings and the printed report use the same
                // values.
                var printOptions = GetOptions();

                SettingsManager.SaveUserPrintSettings(printOptions, PrintOptionsFlag.None);


                AsposeDocumentPrinter.Print(GenerateReport(printOptions), printOptions);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
    }
}
