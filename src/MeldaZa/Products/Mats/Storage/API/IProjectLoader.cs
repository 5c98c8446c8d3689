/*
 * Loads a project through Load, says whether to treat it as new, and is disposable.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;

namespace MeldaZa.Products.Mats.Storage.API
{
    interface IProjectLoader : IDisposable
    {
        bool TreatAsNewProject { get; }

        LoadResult Load();
    }
}
