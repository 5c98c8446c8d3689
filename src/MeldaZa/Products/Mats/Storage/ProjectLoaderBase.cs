/*
 * Base for loaders that read a project through a storage facade with a callback, leaving the load
 * itself and TreatAsNewProject to subclasses. Dispose follows the standard pattern: it calls
 * Dispose(true) and suppresses finalization. Subclasses override Dispose(bool) to release what
 * they own, then call the base.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.Products.Mats.Storage.API;

namespace MeldaZa.Products.Mats.Storage
{
    internal abstract class ProjectLoaderBase : IDisposable, IProjectLoader
    {
        protected ProjectLoaderBase(IStorageFacade storageFacade, IMatsStorageCallback matsStorageCallback)
        {
            StorageFacade = storageFacade;
            MatsStorageCallback = matsStorageCallback;
        }

        public abstract bool TreatAsNewProject { get; }

        public IStorageFacade StorageFacade { get; }

        public IMatsStorageCallback MatsStorageCallback { get; }

        public abstract LoadResult Load();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
