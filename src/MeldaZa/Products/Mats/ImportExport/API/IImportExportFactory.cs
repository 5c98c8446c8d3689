/*
 * Hands out IImportExport handlers for the text import and export of the grid, loads and load
 * combinations.
 */
namespace MeldaZa.Products.Mats.ImportExport.API
{
    public interface IImportExportFactory
    {
        IImportExport CreateTextImportExportForGrid();

        IImportExport CreateTextImportExportForLoads();

        IImportExport CreateTextImportExportForLoadCombinations();
    }
}
