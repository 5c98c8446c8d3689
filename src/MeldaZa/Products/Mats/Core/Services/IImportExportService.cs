namespace MeldaZa.Products.Mats.Core.Services
{
    /// <summary>
    /// Imports and exports grids, loads and load combinations as text files, and opens the CTI export.
    /// </summary>
    internal interface IImportExportService
    {
        bool Import(ImportType importType);

        bool Export(ExportType exportType);

        bool ExportCti(object parentWindow);
    }

    /// <summary>
    /// What a text import reads.
    /// </summary>
    internal enum ImportType
    {
        Grids,
        Loads,
        LoadCasesAndCombinations
    }

    /// <summary>
    /// What an export writes.
    /// </summary>
    internal enum ExportType
    {
        Grids,
        Loads,
        LoadCasesAndCombinations,
        CTI,
        AllCombinations
    }
}
