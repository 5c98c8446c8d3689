/*
 * Internal legacy-import states: not asked, importing, completed and error.
 */
namespace MeldaZa.Products.Mats.ViewModels.LegacyImport
{
    enum ImportingStatus
    {
        NotAsked,
        Importing,
        Completed,
        Error
    }
}
