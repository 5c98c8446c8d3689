namespace MeldaZa.Products.Mats.ImportExport.API
{
    /// <summary>
    /// Text import and export of one kind of model data, each asking for its file.
    /// </summary>
    public interface IImportExport
    {
        bool PerformImport();

        bool PerformExport();
    }
}
