using System;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation;
using MeldaZa.CoreAssets.Logger;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing.Presentation
{
    /// <summary>
    /// The print options a user edits before a report is printed: paper, orientation, margins and
    /// font sizes, starting from the saved settings.
    /// </summary>
    public abstract class PrintOptionsViewModelBase : NotifyPropertyChangedObjectBase
    {
        private PrintOptions options;
        private PrintOptionsSetup setup;

        protected PrintOptionsViewModelBase(IReporterSettingsProvider settingsManager, IReportFontSizeInfoProvider fontSizeInfoProvider, ILogger logger, IDialogService dialogService)
        {
            SettingsManager = settingsManager ?? throw new ArgumentNullException(nameof(settingsManager));
            FontSizeInfoProvider = fontSizeInfoProvider ?? throw new ArgumentNullException(nameof(fontSizeInfoProvider));
            Logger = logger;
            DialogService = dialogService;
        }

        protected IReporterSettingsProvider SettingsManager { get; }

        protected IReportFontSizeInfoProvider FontSizeInfoProvider { get; }

        protected ILogger Logger { get; }

        protected IDialogService DialogService { get; }

        /// <summary>Pages the report has, when known.</summary>
        public int? PagesCount => setup?.PagesCount;

        /// <summary>Starts from the saved options; a null setup means nothing can be printed.</summary>
        public void Update(PrintOptionsSetup printSetup)
        {
            setup = printSetup;
            options = SettingsManager.GetPrintOptions(ReporterUnitsSystem.Si, PrintOptionsFlag.None);
            options.FontInfo = FontSizeInfoProvider.Get(SettingsManager.ReportFontSize);
            if (printSetup != null && printSetup.LinesPerPageMode)
            {
                options.NumberOfLinesPerPage = printSetup.NumberOfLinesPerPage;
            }

            RaisePropertyChanged(nameof(PagesCount));
        }

        public PrintOptions GetOptions() => (options ?? SettingsManager.GetPrintOptions(ReporterUnitsSystem.Si, PrintOptionsFlag.None)).Clone();

        /// <summary>The window that owns the printer dialogs.</summary>
        protected virtual IntPtr GetOwnerHandle() => GetWindowHandle();

        protected virtual IntPtr GetWindowHandle() => IntPtr.Zero;
    }
}
