/*
 * Wraps the extern-format import path. ReadGeometryModel reads a main model through an
 * IExternFormatReader, and LoadFromConverter runs that model through a DxfConverter and then turns
 * the result into a MainStorageModel. The three version methods ask the same reader for its file
 * version and its supported versions. The class keeps no state, so a new DxfConverter is built for
 * each load.
 */
using System;
using ArgumentNullException = System.ArgumentNullException;
using SaveResults;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.DataExchange;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.DataExchange.ExternFormat;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Units;

namespace App.Factories
{
    internal sealed class ImportFacadeImpl : IImportFacade
    {
        public IExternFormatMainModel ReadGeometryModel(IExternFormatReader reader, IExternFormatReaderCallback callback)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Only the reader is null-checked; callback goes to reader.Read unchecked.
            return reader.Read(callback);
        }

        public LoadResult LoadFromConverter(IExternFormatMainModel mainModel,
            DxfConverterSettings converterSettings, DxfImportSettings importSettings,
            DxfLoadCallback loadCallback)
        {
            if (converterSettings == null)
            {
                throw new ArgumentNullException("converterSettings");
            }

            // mainModel, loadCallback and importSettings are passed to the converter without
            // checks; only converterSettings is required here.
            var converter = new DxfConverter(mainModel, loadCallback, importSettings);

            MainStorageModel data = ExternFormatModelConverter.ToMainStorageModel(converter.Parse(converterSettings));

            // A null conversion result becomes an invalid LoadResult with no model, so callers
            // test IsValid and do not catch an exception.
            if (data == null)
            {
                return new LoadResult(null, false);
            }

            return new LoadResult(data, true);
        }

        /// <summary>
        /// Each of these three methods only guards against a null reader and returns the reader's
        /// own answer, so the meaning of "supported" is decided inside the reader.
        /// </summary>
        public bool CheckFileVersionSupported(IExternFormatReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            return reader.IsFileVersionSupported();
        }

        public string GetSupportedVersions(IExternFormatReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            return reader.GetSupportedVersions();
        }

        public string GetFileVersion(IExternFormatReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            return reader.GetFileVersion();
        }
    }
}
