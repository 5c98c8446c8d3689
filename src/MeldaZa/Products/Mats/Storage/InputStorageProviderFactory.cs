/*
 * Creates file-based input storage providers from either a path or an already open stream; each
 * call returns a new FileInputStorageProvider.
 */
using System.IO;
using MeldaZa.CoreAssets.Storage.File.Input;
using MeldaZa.CoreAssets.Storage.Input;
using MeldaZa.Products.Mats.Storage.API;

namespace MeldaZa.Products.Mats.Storage
{
    internal sealed class InputStorageProviderFactory : IInputStorageProviderFactory
    {
        public IInputStorageProvider Create(string path)
        {
            return new FileInputStorageProvider(path);
        }

        public IInputStorageProvider Create(Stream stream)
        {
            return new FileInputStorageProvider(stream);
        }
    }
}
