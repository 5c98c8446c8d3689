/*
 * Saves and loads the MainStorageModel through MatsStorageProvider, and reads legacy files from a
 * raw stream through LegacyModelReader. Each call checks its arguments, creates a new provider and
 * converts that provider's result into the facade's own result types. Load outcomes become
 * LoadResult with IsValid set, and save outcomes become SaveResult. The class holds no state
 * between calls.
 */
using System;
using System.IO;
using DefinitionMapping;
using SaveResults;
using StorageContracts;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Storage.Input;

namespace App.Factories
{
    internal sealed class StorageFacadeImpl : IStorageFacade
    {
        /// <summary>
        /// All four arguments are required; a null one throws ArgumentNullException before any
        /// provider is created.
        /// </summary>
        public SaveResult Save(IInputStorageProvider storageProvider, IMatsStorageCallback callback,
            MainStorageModel data, WriteOptions saveOptions)
        {
            if (storageProvider == null)
            {
                throw new ArgumentNullException("storageProvider");
            }

            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (saveOptions == null)
            {
                throw new ArgumentNullException("saveOptions");
            }

            var provider = new MatsStorageProvider();

            // The WriteResult goes through MyConvert, so a cancelled or null write becomes the
            // shared SaveResult.Canceled instance and not a failed result.
            return MyConvert(provider.Write(storageProvider, callback, data, saveOptions));
        }

        public LoadResult Load(IInputStorageProvider storageProvider, IMatsStorageCallback callback)
        {
            if (storageProvider == null)
            {
                throw new ArgumentNullException("storageProvider");
            }

            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            var provider = new MatsStorageProvider();
            ReadResult result = provider.Read(storageProvider, callback);

            // A null result and a result with IsValid false are both treated the same way: the
            // LoadResult carries no model and IsValid is false.
            if (result != null && result.IsValid)
            {
                return new LoadResult(result.MainStorageModel, true);
            }

            return new LoadResult(null, false);
        }

        public LoadResult LoadLegacy(Stream stream, IMatsStorageCallback callback)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            var provider = new LegacyModelReader();
            // The legacy reader gets only the callback's LegacyImportOptions, not the callback
            // itself.
            ReadResult result = provider.Read(stream, callback.LegacyImportOptions);
            
            if (result != null && result.IsValid)
            {
                return new LoadResult(result.MainStorageModel, true);
            }

            return new LoadResult(null, false);
        }
        
        /// <summary>
        /// Example: a WriteResult with WriteCanceled false and Success true becomes new
        /// SaveResult(true, ProviderData). A null or cancelled one returns SaveResult.Canceled,
        /// whose WriteCanceled uses reference equality and so is true only for that one instance.
        /// </summary>
        private static SaveResult MyConvert(WriteResult matsResult)
        {
            return matsResult != null && !matsResult.WriteCanceled
                ? new SaveResult(matsResult.Success, matsResult.ProviderData)
                : SaveResult.Canceled;
        }
    }
}
