/*
 * Holds one soil definition as an editable, validatable model: a label plus a subgrade modulus and
 * an allowable pressure. Each property setter routes through the base helper with the property's
 * name instead of assigning the field directly. Instances can be built empty, from raw values,
 * from another model, or from a stored SoilDefinition entity. Ordering is by label, while
 * CompareProperties checks only the two numeric values.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using System;

namespace MeldaZa.Products.Mats.Model.Entities
{
    [ValidatorSource(typeof(ISoilValidator))]
    public sealed class SoilDefinitionModel : ValidatableDefinitionBase, IComparable<SoilDefinitionModel>, IDefinition, IDefinitionWithLabel, ISlabMaterial, ISoilDefinitionGridRow, ISoilData
    {
        private string label;
        private double subgradeModulus;
        private double allowablePressure;

        public SoilDefinitionModel()
            : this(null, 0, 0)
        {
        }

        public SoilDefinitionModel(string label)
            : this(label, 0, 0)
        {
            this.label = label;
        }

        public SoilDefinitionModel(double subgradeModulus, double allowablePressure)
        {
            this.subgradeModulus = subgradeModulus;
            this.allowablePressure = allowablePressure;
        }

        public SoilDefinitionModel(string label, double subgradeModulus, double allowablePressure)
        {
            this.label = label;
            this.subgradeModulus = subgradeModulus;
            this.allowablePressure = allowablePressure;
        }

        public SoilDefinitionModel(SoilDefinitionModel soilDefinitionModel)
        {
            label = soilDefinitionModel.Label;
            subgradeModulus = soilDefinitionModel.SubgradeModulus;
            allowablePressure = soilDefinitionModel.AllowablePressure;
        }

        /// <summary>
        /// The only constructor that carries IsDefault over, taking it from the stored entity. The
        /// copy constructor and ModelCopy do not set it.
        /// </summary>
        internal SoilDefinitionModel(SoilDefinition soilDefinition)
        {
            this.label = soilDefinition.Label;
            this.subgradeModulus = soilDefinition.SubgradeModulus;
            this.allowablePressure = soilDefinition.AllowablePressure;
            this.IsDefault = soilDefinition.IsDefault;
        }
        public double SubgradeModulus
        {
            get { return subgradeModulus; }
            set
            {
                this.SetPropertyAndValidateAllProperties(ref subgradeModulus, value, nameof(SubgradeModulus));
            }
        }

        public double AllowablePressure
        {
            get { return allowablePressure; }
            set
            {
                
                this.SetPropertyAndValidateAllProperties(ref allowablePressure, value, nameof(AllowablePressure));
            }
        }

        public string Label
        {
            get => label;
            set
            {
                this.SetPropertyAndValidateAllProperties(ref label, value, nameof(Label));
            }
        }

        /// <summary>
        /// A null other sorts before this instance because it returns 1. Otherwise the order is the
        /// culture-sensitive comparison of the labels, so a null label sorts before any non-null
        /// one.
        /// </summary>
        public int CompareTo(SoilDefinitionModel other)
        {
            if (other is null)
            {
                return 1;
            }

            return string.Compare(Label, other.Label, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Ignores Label, so two definitions named differently but with equal modulus and pressure
        /// match. Uses exact double equality, so 0.1 + 0.2 does not match 0.3.
        /// </summary>
        public bool CompareProperties(SoilDefinitionModel other)
        {
            if (other is null) return false;

            return SubgradeModulus == other.SubgradeModulus && AllowablePressure == other.AllowablePressure;
        }

        public override object ModelCopy()
        {
            return new SoilDefinitionModel(this.Label, this.SubgradeModulus, this.AllowablePressure);
        }
    }
}
