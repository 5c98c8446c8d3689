namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport
{
    /// <summary>
    /// Base of the text exporters (grids, loads, load combinations).
    /// </summary>
    public abstract class ExportFormatBase
    {
    }
}
