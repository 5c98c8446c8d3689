using CtiExport;

namespace CtiExport
{
    /// <summary>
    /// Creates the CTI exporter for the chosen settings.
    /// </summary>
    internal interface IContextFactory
    {
        CtiExporter Create(RebarDesignSettings settings);
    }
}
