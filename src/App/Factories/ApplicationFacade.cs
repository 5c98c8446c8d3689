/*
 * Holds one instance each of the storage, import, export and localization facades behind
 * IApplicationFacade. The constructor creates all four and the fields are readonly, so every
 * property returns the same object for the whole life of this facade.
 */
using SaveResults;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.DataExchange.ExternFormat;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Storage.Input;
using MeldaZa.CoreAssets.Units;

namespace App.Factories
{
    internal sealed class ApplicationFacade : IApplicationFacade
    {
        private readonly ILocalizationFacade localizationFacade;
        private readonly IExportFacade exportFacade;
        private readonly IImportFacade importFacade;
        private readonly IStorageFacade storageFacade;

        /// <summary>
        /// The four implementations keep no instance fields, so the order they are created in here
        /// does not matter.
        /// </summary>
        public ApplicationFacade()
        {
            storageFacade = new StorageFacadeImpl();
            importFacade = new ImportFacadeImpl();
            exportFacade = new ExportFacadeImpl();
            localizationFacade = new LocalizationFacadeImpl();
        }

        public IStorageFacade StorageFacade
        {
            get { return storageFacade; }
        }

        public IImportFacade ImportFacade
        {
            get { return importFacade; }
        }

        public IExportFacade ExportFacade
        {
            get { return exportFacade; }
        }

        public ILocalizationFacade LocalizationFacade
        {
            get { return localizationFacade; }
        }
    }
}
