/*
 * Writes and reads the main storage model through an input storage provider, taking per-version
 * handlers from a StorageProviderRegistry. Write first checks the existing storage for entries
 * newer than 1.0.0 and asks the callback whether to overwrite, which may swap the provider,
 * cancel, or mark it for disposal; then one or all handlers write their entries and the storage is
 * saved. Read picks the newest entry not above 1.0.0, reports problems through the callback and
 * lets that version's handler rebuild the model.
 */
using System;
using ArgumentNullException = System.ArgumentNullException;
using System.Linq;
using LoadCaseRules;
using StorageContracts;
using StorageProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.Input;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL
{
    public sealed class MatsStorageProvider : StorageContracts.StorageProviderBase
    {
        /// <summary>
        /// Version 1.0.0 is both the only format written outside compatibility mode and the highest
        /// entry version Read will accept.
        /// </summary>
        private static readonly Version defaultInputFileVersion = new Version("1.0.0");

        public Version DefaultInputFileVersion
        {
            get { return defaultInputFileVersion; }
        }

        public WriteResult Write(IInputStorageProvider inputStorageProvider, IMatsStorageCallback matsStorageCallback, MainStorageModel mainStorageModel, WriteOptions writeStorageOptions)
        {
            if (inputStorageProvider == null)
            {
                throw new ArgumentNullException("inputStorageProvider");
            }

            if (matsStorageCallback == null)
            {
                throw new ArgumentNullException("matsStorageCallback");
            }

            if (mainStorageModel == null)
            {
                throw new ArgumentNullException("mainStorageModel");
            }

            if (writeStorageOptions == null)
            {
                throw new ArgumentNullException("writeStorageOptions");
            }

            bool disposeInputStorageProvider_tmp;
            object providerData_tmp;
            
            // May replace inputStorageProvider, or set it to null when the overwrite is declined,
            // and yields the dispose flag and data that end up in the returned WriteResult.
            ConfirmOverwriteOfInputProjectCreatedWithNewerMatsVersion(matsStorageCallback, ref inputStorageProvider, out disposeInputStorageProvider_tmp, out providerData_tmp);
            
            // A null provider means the overwrite was not confirmed; the shared Canceled instance
            // is returned, so WriteCanceled is true.
            if (inputStorageProvider == null)
            {
                return WriteResult.Canceled;
            }

            try
            {
                var inputStorage = inputStorageProvider.CreateStorage(MyConvert(mainStorageModel.ProjectInfo));
                var storageCallback = new StorageProviderRegistry(matsStorageCallback);

                // In compatibility mode every registered handler writes its own entry into the
                // same storage; otherwise only the 1.0.0 handler does.
                var fileIOMethods = writeStorageOptions.EnableCompatibilityMode
                    ? storageCallback.GetProviders()
                    : new IVersionHandler[] { storageCallback.GetProvider(DefaultInputFileVersion) };

                foreach (var fileIOMethod in fileIOMethods)
                {
                    fileIOMethod.WriteModel(inputStorage, mainStorageModel);
                }

                inputStorageProvider.SaveData(inputStorage, matsStorageCallback);
            }
            finally
            {
                // The provider is disposed only when the overwrite confirmation asked for it, even
                // if writing or saving throws; otherwise the caller keeps ownership.
                if (disposeInputStorageProvider_tmp)
                {
                    inputStorageProvider.Dispose();
                }
            }

            // Without a newer-version conflict providerData stays null, so success is reported
            // with no extra data.
            return new WriteResult(true, providerData_tmp);
        }

        public ReadResult Read(IInputStorageProvider inputStorageProvider, IMatsStorageCallback matsStorageCallback)
        {
            if (inputStorageProvider == null)
            {
                throw new ArgumentNullException("inputStorageProvider");
            }

            if (matsStorageCallback == null)
            {
                throw new ArgumentNullException("matsStorageCallback");
            }

            var inputStorage = inputStorageProvider.LoadData(matsStorageCallback);

            // Picks the entry with the highest version not above 1.0.0; with entries 0.9.0, 1.0.0
            // and 2.0.0 it picks 1.0.0.
            var bestMatchEntry = inputStorage.Entries
                .Where(x => x.Version <= DefaultInputFileVersion)
                .OrderByDescending(x => x.Version)
                .FirstOrDefault();

            // With no usable entry the callback learns whether only newer versions exist or
            // nothing at all, and an invalid result with a null model is returned.
            if (bestMatchEntry == null)
            {
                if (inputStorage.Entries.Any(x => x.Version > DefaultInputFileVersion))
                {
                    matsStorageCallback.ReportUnsupportedInputProjectCreatedWithNewerMats();
                }
                else
                {
                    matsStorageCallback.ReportUnsupportedInputFileNoDataFound();
                }

                return new ReadResult(null, isValid: false);
            }

            // Newer entries beside a readable one only trigger a notice; reading goes on with the
            // older entry.
            if (inputStorage.Entries.Any(x => x.Version > DefaultInputFileVersion))
            {
                matsStorageCallback.InformOpenInputFileWithNewerFileVersions();
            }

            var generator = new StorageProviderRegistry(matsStorageCallback);
            // The handler for the chosen entry's version reads the model, and the project info is
            // then taken from the storage metadata rather than from the handler's result.
            var mainStorageModel = generator.GetProvider(bestMatchEntry.Version).ReadModel(inputStorage);
            mainStorageModel.ProjectInfo = MyConvert(inputStorage.Metadata);
            SelfWeightRules.ResetSelfWeight(mainStorageModel);

            return new ReadResult(mainStorageModel, isValid: true);
        }

        private void ConfirmOverwriteOfInputProjectCreatedWithNewerMatsVersion(IMatsStorageCallback matsStorageCallback, ref IInputStorageProvider inputStorageProvider, out bool disposeInputStorageProvider, out object providerData)
        {
            providerData = null;

            disposeInputStorageProvider = false;

            try
            {
                // Loads the existing storage with no callback only to look for entries newer than
                // 1.0.0; only then is confirmation requested.
                if (inputStorageProvider.LoadData(null).Entries.Any(x => x.Version > DefaultInputFileVersion))
                {
                    var matsStorageProviderConfirmOverwriteResult = matsStorageCallback.ConfirmOverwriteOfInputProjectCreatedWithNewerMatsVersion(inputStorageProvider);

                    // A null confirmation cancels; otherwise its provider, dispose flag and
                    // provider data replace the defaults.
                    if (matsStorageProviderConfirmOverwriteResult != null)
                    {
                        disposeInputStorageProvider = matsStorageProviderConfirmOverwriteResult.DisposeInputStorageProvider;
                        inputStorageProvider = matsStorageProviderConfirmOverwriteResult.InputStorageProvider;
                        providerData = matsStorageProviderConfirmOverwriteResult.ProviderData;
                    }
                    else
                    {
                        inputStorageProvider = null;
                    }
                }
            }
            catch (StorageException se)
            {
                // An InvalidUserData StorageException during this check is ignored and the write
                // goes on with the provider unchanged; other error types are rethrown.
                if (se.ErrorType != ErrorType.InvalidUserData)
                {
                    throw;
                }
            }
        }

        private static ProjectInfo MyConvert(InputStorageMetadata metadata)
        {
            return new ProjectInfo(metadata.Name, metadata.ApplicationVersion, metadata.CreationTime, metadata.ModificationTime);
        }

        /// <summary>
        /// Metadata built from project info always uses EncryptionMethod.None.
        /// </summary>
        private static InputStorageMetadata MyConvert(ProjectInfo projectInfo)
        {
            return new InputStorageMetadata(projectInfo.ProjectName, projectInfo.ApplicationVersion, projectInfo.CreationTime, projectInfo.ModificationTime, EncryptionMethod.None);
        }
    }
}
