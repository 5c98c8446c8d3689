using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API
{
    /// <summary>Gives the print options a report starts from.</summary>
    public interface IReporterSettingsProvider
    {
        /// <summary>Letter paper for English units, A4 otherwise; default margins and fonts.</summary>
        PrintOptions GetPrintOptions(ReporterUnitsSystem unitsSystem, PrintOptionsFlag flags);

        /// <summary>Keeps the user's print options for the next report of the same kind.</summary>
        void SaveUserPrintSettings(PrintOptions printOptions, PrintOptionsFlag flags);

        void SetPrinterOptions(PrintOptions printOptions, PrintOptionsFlag flags);

        GraphicalReporterResultActionType GraphicalReporterResultActionType { get; set; }

        MeldaZa.CoreAssets.GUI.Reporter.Core.Data.ReportFontSizes ReportFontSize { get; }
    }
}
