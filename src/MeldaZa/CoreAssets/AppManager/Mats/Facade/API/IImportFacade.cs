/*
 * Declares the DXF import path: ReadGeometryModel turns a reader's content into an extern-format
 * main model, and LoadFromConverter converts that model into a LoadResult using converter and
 * import settings. The version members check, list and report versions for a reader.
 */
using MeldaZa.CoreAssets.AppManager.Mats.DataExchange;
using MeldaZa.CoreAssets.DataExchange.ExternFormat;

namespace MeldaZa.CoreAssets.AppManager.Mats.Facade.API
{
    /// <summary>
    /// Reads extern-format (DXF) geometry and converts it to a model.
    /// </summary>
    public interface IImportFacade
    {
        IExternFormatMainModel ReadGeometryModel(IExternFormatReader reader, IExternFormatReaderCallback callback);

        LoadResult LoadFromConverter(IExternFormatMainModel mainModel, DxfConverterSettings converterSettings, DxfImportSettings importSettings, DxfLoadCallback loadCallback);

        bool CheckFileVersionSupported(IExternFormatReader reader);

        string GetSupportedVersions(IExternFormatReader reader);

        string GetFileVersion(IExternFormatReader reader);
    }
}
