/*
 * Coordinate helpers for the mesh: ten-decimal rounding, a matching fixed precision model, and
 * linear searches over grid lines.
 */
using System;
using MeldaZa.CoreAssets.Infrastructure;
using NetTopologySuite.Geometries;

namespace MeshUtilities
{
    internal static class CoordinateRounding
    {
        private const int Decimals = 10;

        private static readonly PrecisionModel precisionModel;
        /// <summary>
        /// Runs once before the class is first used. The 10^10 scale matches Decimals, and the
        /// geometry services are initialized before any member is reached.
        /// </summary>
        static CoordinateRounding()
        {
            precisionModel = new PrecisionModel(Math.Pow(10, Decimals));
            GeometryModel.GeometryServicesInitializer.Initialize();
        }

        internal static PrecisionModel PrecisionModel => precisionModel;

        public static double RoundToTenDecimals(double value) => Math.Round(value, Decimals);

        /// <summary>
        /// Finds the first line more than LineTolerance above the value and returns its index minus
        /// one, clamped at 0. Values below the first line give 0, and values on or past the last
        /// line give -1.
        /// </summary>
        public static int FindCellIndex(System.Collections.Generic.IList<double> lines, double value)
        {
            for (int index = 0; index < lines.Count; index++)
            {
                if (lines[index] - value > MeldaZa.CoreAssets.AppManager.Mats.Geometry.MatsGeometryHelper.LineTolerance)
                {
                    return Math.Max(index - 1, 0);
                }
            }

            return -1;
        }

        public static int FindLineIndex(System.Collections.Generic.IList<double> lines, double value)
        {
            for (int index = 0; index < lines.Count; index++)
            {
                if (lines[index] >= value)
                {
                    return index;
                }
            }

            if ((lines.Count > 0) && Math.Abs(lines[lines.Count - 1] - value) <= MeldaZa.CoreAssets.AppManager.Mats.Geometry.MatsGeometryHelper.LineTolerance)
            {
                return lines.Count - 1;
            }

            return -1;
        }
    }
}
