namespace MeldaZa.Products.Mats.ImportExport.API
{
    /// <summary>
    /// Text import and export of one kind of model data, each asking for its file.
    /// </summary>
    public interface IImportExport
    {
        bool PerformImport();

        bool PerformExport();

        /// <summary>Whether the import goes on without asking the user to confirm it.</summary>
        bool SkipConfirmation { get; set; }
    }
}
