/*
 * Pairs a load case name with a numeric coefficient. It can be built from values, copied, or
 * converted from the SPL Version_1_0_0 physical-model type of the same name.
 */
using System;
using System.Diagnostics;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    /// <summary>
    /// Built with nameof, so renaming either property keeps the debugger text valid.
    /// </summary>
    [DebuggerDisplay("{" + nameof(LoadCase) + "} - {" + nameof(Coefficient) + "}")]
    public sealed class LoadCaseCoefficient
    {
        public LoadCaseCoefficient(LoadCaseCoefficient other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            LoadCase = other.LoadCase;
            Coefficient = other.Coefficient;
        }

        /// <summary>
        /// Internal, so only this assembly converts from the provider type; null throws
        /// ArgumentNullException.
        /// </summary>
        internal LoadCaseCoefficient(DataProviders.SPL.Version_1_0_0.PhysicalModel.LoadCaseCoefficient loadCaseCoefficient)
        {
            if (loadCaseCoefficient == null)
            {
                throw new ArgumentNullException(nameof(loadCaseCoefficient));
            }

            LoadCase = loadCaseCoefficient.LoadCase;
            Coefficient = loadCaseCoefficient.Coefficient;
        }

        public LoadCaseCoefficient(string loadCase, double coefficient)
        {
            LoadCase = loadCase;
            Coefficient = coefficient;
        }

        public string LoadCase { get; set; }

        public double Coefficient { get; set; }
    }
}
