using MeldaZa.CoreAssets.GUI.Framework.Services;

namespace ReportPrinting.ViewModels
{
    /// <summary>A report that can be shown in a print dialog.</summary>
    public interface IReportPrintable
    {
        void Show(IGenericLoaderWindow loaderWindow);
    }
}
