using System;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;

namespace MeldaZa.Products.Mats.Core.Services
{
    /// <summary>
    /// The last solver run: its input, analytical model and results, whether they still match the
    /// model, and the contour drawings made from them.
    /// </summary>
    internal interface ISolverResultsService
    {
        event EventHandler StateChanged;

        SolverResultsModel Results { get; set; }

        AnalyticalModel AnalyticalModel { get; set; }

        MainStorageModel Input { get; set; }

        SolverInterop Interop { get; set; }

        SolverStateEnum State { get; set; }

        bool DisableIsOutdatedCompletely { get; set; }

        void AddOrReplaceContour(ContoursDataCacheItem cacheItem);

        ContoursDataCacheItem GetCachedContour(ContoursDrawingParameters parameters);

        void Clear();

        void VerifyIsCurrent();
    }
}
