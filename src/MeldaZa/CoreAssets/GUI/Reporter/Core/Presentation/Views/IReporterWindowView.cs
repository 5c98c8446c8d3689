using System;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using Telerik.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views
{
    /// <summary>The graphical reporter window: print options, the PDF preview and the dialog itself.</summary>
    public interface IReporterWindowView
    {
        IPrintOptionsControl PrintOptionsControl { get; }

        IWordAndPdfReportPage WordAndPdfReportPage { get; }

        bool? ShowDialog();

        void SetViewModel(object viewModel);

        void SetOwner(object owner);
    }

    /// <summary>The print options panel of a reporter window.</summary>
    public interface IPrintOptionsControl
    {
        event EventHandler PageSetupChanged;

        PrintOptions GetOptions();

        void Initialize(PrintOptions printOptions);

        void Update(MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.PrintOptionsSetup setup);
    }

    /// <summary>The page that previews the Word/PDF report.</summary>
    public interface IWordAndPdfReportPage
    {
        RadPdfViewer Viewer { get; }

        RadPdfViewer MyPdfViewer { get; }
    }
}
