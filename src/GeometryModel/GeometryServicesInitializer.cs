/*
 * Installs a process-wide NetTopologySuite geometry services instance once. It uses packed double
 * coordinate sequences, the precision model from MatsGeometryHelper and SRID 0. Initialize should
 * run before any geometry is built from the default instance.
 */
using System;
using System.Security.Policy;
using devDept.Geometry;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Implementation;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;

namespace GeometryModel
{
    internal static class GeometryServicesInitializer
    {
        #region Public methods

        public static void Initialize()
        {
            // Double-checked locking: the unlocked check skips the lock after setup, and the
            // second check inside the lock stops two threads that both passed the first from
            // installing the instance twice.
            if (!_isInitialized)
            {
                lock (_syncRoot)
                {
                    if (!_isInitialized)
                    {
                        NetTopologySuite.NtsGeometryServices.Instance =
                            new NetTopologySuite.NtsGeometryServices(new PackedCoordinateSequenceFactory(PackedCoordinateSequenceFactory.PackedType.Double),
                                MatsGeometryHelper.Precision, 0);

                        // The flag is set only after the instance is assigned, so an exception in
                        // the constructor leaves it false and a later call retries.
                        _isInitialized = true;
                    }
                }
            }
        }
        #endregion

        #region Data members

        private static readonly object _syncRoot = new object();
        private static bool _isInitialized;

        #endregion
    }
}
