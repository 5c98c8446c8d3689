/*
 * Stores and loads the main model in the 1.0.0 file layout. WriteModel converts the storage model
 * to its physical form, serializes it in memory and writes it as one entry under MainModelPath
 * tagged with version 1.0.0. ReadModel finds that same entry, deserializes it, converts it back
 * and repairs a negative horizontal edge extension.
 */
using System;
using System.IO;
using System.Linq;
using StorageProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.Input;

namespace LegacyProviders
{
    internal sealed class Version100Handler : StorageProviderBase
    {
        public const string MainModelPath = "Version_1.0.0/MainModel.xml";
        private const string MainModelFileName = "MainModel.xml";
        private const string BackwardVersionString = "1.0.0";

        private readonly Version supportedVersion;

        public Version100Handler(IMatsStorageCallback matsStorageCallback)
        {
            if (matsStorageCallback == null)
            {
                throw new ArgumentNullException("matsStorageCallback");
            }

            supportedVersion = new Version(BackwardVersionString);
        }

        public override Version SupportedVersion
        {
            get { return supportedVersion; }
        }

        public override void WriteModel(IInputStorage inputStorage, MainStorageModel mainModel)
        {
            var inputModel = PhysicalModelConverter.ToPhysicalModel(mainModel);

            var metadataEntry = inputStorage.CreateEntry(MainModelPath, SupportedVersion);

            // The whole model is serialized into memory first; SeekToBegin then moves the stream
            // back from the end where serializing left it, before WriteData reads it.
            var memoryStream = new MemoryStream();

            Serialize(
                inputModel,
                memoryStream);

            memoryStream.SeekToBegin();

            metadataEntry.WriteData(memoryStream);
        }

        public override MainStorageModel ReadModel(IInputStorage inputStorage)
        {
            var mainModelEntries = inputStorage.Entries.Where(IsMainEntry).ToList();
            // Exactly one entry must match both the path, compared case-insensitively, and version
            // 1.0.0; no match and duplicate matches both raise InvalidOperationException.
            if (mainModelEntries.Count != 1)
            {
                throw new InvalidOperationException();
            }

            var parsedMainEntryData = mainModelEntries[0].ReadData();
            var inputModel = Deserialize<MainPhysicalModel>(parsedMainEntryData);
            var mainStorageModel = PhysicalModelConverter.ToStorageModel(inputModel);
            // A negative horizontal edge extension is replaced by the vertical one, e.g.
            // horizontal -1.0 with vertical 2.5 becomes 2.5; zero and positive values are kept.
            if (mainStorageModel.ModelInfo.EdgeExtensionHorizontal < 0.0)
            {
                mainStorageModel.ModelInfo.EdgeExtensionHorizontal = mainStorageModel.ModelInfo.EdgeExtensionVertical;
            }

            return mainStorageModel;
        }

        private bool IsMainEntry(IStorageEntry entry)
        {
            return string.Equals(entry.Path, MainModelPath, StringComparison.OrdinalIgnoreCase) && entry.Version == SupportedVersion;
        }
    }
}
