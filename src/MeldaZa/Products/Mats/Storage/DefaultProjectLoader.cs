/*
 * Loads a project through the storage facade from an input storage provider that this loader owns,
 * reporting through the supplied callback. The result is not treated as a new project, and
 * disposing the loader also disposes the provider.
 */
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.Storage.Input;
using MeldaZa.Products.Mats.Storage.API;

namespace MeldaZa.Products.Mats.Storage
{
    internal sealed class DefaultProjectLoader : ProjectLoaderBase
    {
        public DefaultProjectLoader(IStorageFacade storageFacade, IMatsStorageCallback matsStorageCallback,
            IInputStorageProvider inputStorageProvider)
            : base(storageFacade, matsStorageCallback)
        {
            this.inputStorageProvider = inputStorageProvider;
        }

        public override bool TreatAsNewProject => false;

        public override LoadResult Load()
        {
            var result = StorageFacade.Load(inputStorageProvider, MatsStorageCallback);
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The provider is owned here, so it is released with the loader and must not be
                // used after disposal.
                inputStorageProvider.Dispose();
            }

            base.Dispose(disposing);
        }

        private readonly IInputStorageProvider inputStorageProvider;
    }
}
