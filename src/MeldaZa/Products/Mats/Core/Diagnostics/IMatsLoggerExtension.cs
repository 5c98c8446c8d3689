using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.Logger;

namespace MeldaZa.Products.Mats.Core.Diagnostics
{
    /// <summary>
    /// The program's logger hook, which also answers the storage layer's questions while a project is read or written.
    /// </summary>
    internal interface IMatsLoggerExtension : ILoggerExtension, IMatsStorageCallback
    {
    }
}
