namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport
{
    /// <summary>
    /// Base of the text importers (grids, loads, load combinations).
    /// </summary>
    public abstract class ImportBase
    {
    }
}
