/*
 * Covers the export side in two steps: ImportModel converts a LayoutGeometry into an
 * IExternFormatMainModel, and Export passes that model to a caller-supplied IExternFormatWriter.
 */
using Base;
using MeldaZa.CoreAssets.AppManager.Mats.DataExchange;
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
    internal sealed class ExportFacadeImpl : IExportFacade
    {
        public IExternFormatMainModel ImportModel(LayoutGeometry layoutGeometry)
        {
            // Only layoutGeometry is checked here; the conversion itself is left entirely to
            // ExternFormatModelConverter.
            ValidationHelper.IsNotNull(layoutGeometry, "exportStorageModel", Component.AppFacade,
                "{41328A95-D1AE-4125-8D51-5330D4CAE32D}");
            return ExternFormatModelConverter.ToExternFormatModel(layoutGeometry);
        }

        public bool? Export(IExternFormatWriter writer, IExternFormatMainModel geometryModel)
        {
            // geometryModel is not checked and goes straight to the writer, whose nullable result
            // is returned unchanged.
            ValidationHelper.IsNotNull(writer, "writer", Component.AppFacade, "{7D4AD8E5-D2CC-403D-BB78-E90AA81C1BEF}");
            return writer.Write(geometryModel);
        }
    }
}
