/*
 * Creates an input storage provider from either a file path or a stream.
 */
using System.IO;
using MeldaZa.CoreAssets.Storage.Input;

namespace MeldaZa.Products.Mats.Storage.API
{
    public interface IInputStorageProviderFactory
    {
        IInputStorageProvider Create(string path);
        IInputStorageProvider Create(Stream stream);
    }
}
