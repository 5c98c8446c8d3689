using SaveResults;

namespace MeldaZa.CoreAssets.AppManager.Mats.Facade.API
{
    /// <summary>
    /// The entry to the storage, import, export and localization facades.
    /// </summary>
    public interface IApplicationFacade
    {
        IStorageFacade StorageFacade { get; }

        IImportFacade ImportFacade { get; }

        IExportFacade ExportFacade { get; }

        ILocalizationFacade LocalizationFacade { get; }
    }
}
