using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;

namespace bh
{
    /// <summary>Gives the print options a report starts from.</summary>
    public interface IReporterSettingsProvider
    {
        /// <summary>Letter paper for English units, A4 otherwise; default margins and fonts.</summary>
        PrintOptions GetPrintOptions(ReporterUnitsSystem unitsSystem, PrintOptionsFlag flags);
    }
}
