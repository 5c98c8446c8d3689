/*
 * Holds a labeled set of design parameters: a ratio fixed at construction, four layer values for
 * top and bottom in X and Y, and a default flag.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    public sealed class DesignParametersDefinition : ILabeledDefinition
    {
        private static readonly string s_labelPrefix = "Des";
        /// <summary>
        /// Readonly and assigned only in the constructors, so Ratio cannot change on an instance; a
        /// different ratio needs a new object.
        /// </summary>
        private readonly double m_ratio;

        /// <summary>
        /// Throws ArgumentNullException on null and copies every value, taking the ratio through
        /// the Ratio getter into the readonly field.
        /// </summary>
        public DesignParametersDefinition(DesignParametersDefinition other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            Label = other.Label;
            m_ratio = other.Ratio;
            TopLayerX = other.TopLayerX;
            TopLayerY = other.TopLayerY;
            BottomLayerX = other.BottomLayerX;
            BottomLayerY = other.BottomLayerY;
            IsDefault = other.IsDefault;
        }

        public DesignParametersDefinition(string label, double ratio, double topLayerX, double topLayerY, double bottomLayerX, double bottomLayerY, bool isDefault)
        {
            Label = label;
            m_ratio = ratio;
            TopLayerX = topLayerX;
            TopLayerY = topLayerY;
            BottomLayerX = bottomLayerX;
            BottomLayerY = bottomLayerY;
            IsDefault = isDefault;
        }

        /// <summary>
        /// Returns the shared prefix from s_labelPrefix, the same for every instance.
        /// </summary>
        public static string LabelPrefix { get; } = s_labelPrefix;

        public string Label { get; set; }

        public double Ratio { get => m_ratio; }

        public double TopLayerX { get; set; }

        public double TopLayerY { get; set; }

        public double BottomLayerX { get; set; }

        public double BottomLayerY { get; set; }

        public bool IsDefault { get; set; }
    }
}
