/*
 * Pairs a required set of contour drawing parameters, used as the cache key, with drawing data
 * that is attached afterwards.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using System;

namespace MeldaZa.Products.Mats.Core.Services
{
    internal sealed class ContoursDataCacheItem
    {
        #region Constructors

        public ContoursDataCacheItem(ContoursDrawingParameters key)
        {
            Key = key ?? throw new ArgumentNullException(nameof(key));
        }

        #endregion Constructors

        #region Properties

        public ContoursDrawingParameters Key { get; }

        /// <summary>
        /// Null until something assigns the computed data.
        /// </summary>
        public ContoursDrawingData DrawingData { get; set; }

        #endregion Properties
    }
}
