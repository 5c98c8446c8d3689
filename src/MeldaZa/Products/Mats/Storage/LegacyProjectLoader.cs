/*
 * Loads a legacy project from a stream through the storage facade's legacy path, reporting through
 * the supplied callback. The loader owns the stream and disposes it with itself, and its result is
 * treated as a new project.
 */
using System.IO;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.Products.Mats.Storage.API;

namespace MeldaZa.Products.Mats.Storage
{
    internal sealed class LegacyProjectLoader : ProjectLoaderBase
    {
        private readonly Stream stream;

        public LegacyProjectLoader(IStorageFacade storageFacade, IMatsStorageCallback matsStorageCallback, Stream stream)
            : base(storageFacade, matsStorageCallback)
        {
            this.stream = stream;
        }

        public override bool TreatAsNewProject => true;

        public override LoadResult Load()
        {
            var result = StorageFacade.LoadLegacy(stream, MatsStorageCallback);
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                stream.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
