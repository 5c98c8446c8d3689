/*
 * Holds one labeled concrete material definition: strength, density and unit weight, elastic
 * modulus, Poisson ratio, and precast and default flags. It also has a static label prefix and a
 * copy constructor.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    public sealed class ConcreteDefinition : ILabeledDefinition
    {
        /// <summary>
        /// Backs the static LabelPrefix, which all instances share rather than store per
        /// definition.
        /// </summary>
        private static readonly string s_labelPrefix = "Con";

        /// <summary>
        /// Takes values as given; no range or sign checks are made.
        /// </summary>
        public ConcreteDefinition(string label, double compressiveStrength, double densityAndUnitWeight, double youngModulus, double poissonRatio, bool isPrecast, bool isDefault)
        {
            Label = label;
            CompressiveStrength = compressiveStrength;
            DensityAndUnitWeight = densityAndUnitWeight;
            YoungModulus = youngModulus;
            PoissonRatio = poissonRatio;
            IsPrecast = isPrecast;
            IsDefault = isDefault;
        }

        /// <summary>
        /// Throws ArgumentNullException on null, then copies all seven properties, so the copy
        /// changes independently of the source. Any new property needs its own line here.
        /// </summary>
        public ConcreteDefinition(ConcreteDefinition other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            Label = other.Label;
            CompressiveStrength = other.CompressiveStrength;
            DensityAndUnitWeight = other.DensityAndUnitWeight;
            YoungModulus = other.YoungModulus;
            PoissonRatio = other.PoissonRatio;
            IsPrecast = other.IsPrecast;
            IsDefault = other.IsDefault;
        }

        public static string LabelPrefix { get; } = s_labelPrefix;

        public string Label { get; set; }

        public double CompressiveStrength { get; set; }

        public double DensityAndUnitWeight { get; set; }

        public double YoungModulus { get; set; }

        public double PoissonRatio { get; set; }

        public bool IsPrecast { get; set; }

        public bool IsDefault { get; set; }
    }
}
