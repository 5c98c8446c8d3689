/*
 * Declares project persistence: Save writes a MainStorageModel through an input storage provider
 * under the given write options, Load reads one back through a provider, and LoadLegacy reads one
 * from a raw stream. Each takes a MATS storage callback.
 */
using System.IO;
using SaveResults;
using StorageContracts;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.Storage.Input;

namespace MeldaZa.CoreAssets.AppManager.Mats.Facade.API
{
    /// <summary>
    /// Saves and opens projects, and reads legacy projects from a stream.
    /// </summary>
    public interface IStorageFacade
    {
        SaveResult Save(IInputStorageProvider storageProvider, IMatsStorageCallback callback, MainStorageModel data, WriteOptions saveOptions);

        LoadResult Load(IInputStorageProvider storageProvider, IMatsStorageCallback callback);

        LoadResult LoadLegacy(Stream stream, IMatsStorageCallback callback);
    }
}
