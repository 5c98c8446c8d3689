using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using MeldaZa.Products.Mats.Model.Validation.API;
using System.Xml.Serialization;

namespace MeldaZa.Products.Mats.Model.Entities
{
    /// <summary>
    /// Represents a concrete definition model.
    /// </summary>
    /// <seealso cref="MeldaZa.Products.Mats.Model.Validation.Core.ValidatableDefinitionBase" />
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    /// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.IDefinition" />
    /// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.IDefinitionWithLabel" />
    /// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.IConcreteDefinitionGridRow" />
    /// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.ISlabMaterial" />
    [ValidatorSource(typeof(IConcreteValidator))]
    public sealed class ConcreteDefinitionModel : ValidatableDefinitionBase, INotifyPropertyChanged,
        IDefinition, IDefinitionWithLabel, IConcreteDefinitionGridRow, ISlabMaterial
    {
        #region Fields

        #region data members

        private string label;
        private double compressiveStrength;
        private double youngModulus;
        private double poissonRatio;
        private double densityAndUnitWeight;
        private bool isPrecast;

        #endregion //data members   

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteDefinitionModel"/> class.
        /// </summary>
        public ConcreteDefinitionModel()
            : this(null, 0, 0, 0, 0, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteDefinitionModel"/> class.
        /// </summary>
        /// <param name="label">The label.</param>
        public ConcreteDefinitionModel(string label)
            : this(label, 0, 0, 0, 0, false)
        {
            // Redundant with the chained constructor, which has already set the label.
            this.label = label;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteDefinitionModel"/> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="compressiveStrength">The compressive strength.</param>
        /// <param name="densityAndUnitWeight">The density and unit weight.</param>
        /// <param name="youngModulus">The young modulus.</param>
        /// <param name="poissonRatio">The poisson ratio.</param>
        /// <param name="isPrecast">if set to <c>true</c> [is precast].</param>
        public ConcreteDefinitionModel(string label, double compressiveStrength, double densityAndUnitWeight,
            double youngModulus, double poissonRatio, bool isPrecast)
        {
            this.label = label;
            this.compressiveStrength = compressiveStrength;
            this.densityAndUnitWeight = densityAndUnitWeight;
            this.youngModulus = youngModulus;
            this.poissonRatio = poissonRatio;
            this.isPrecast = isPrecast;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteDefinitionModel"/> class.
        /// </summary>
        /// <param name="concreteDefinitionModel">The concrete definition.</param>
        public ConcreteDefinitionModel(ConcreteDefinitionModel concreteDefinitionModel)
        {
            // Copies the six material values; IsDefault and IsAssigned are not carried over.
            this.label = concreteDefinitionModel.Label;
            this.compressiveStrength = concreteDefinitionModel.CompressiveStrength;
            this.densityAndUnitWeight = concreteDefinitionModel.DensityAndUnitWeight;
            this.youngModulus = concreteDefinitionModel.YoungModulus;
            this.poissonRatio = concreteDefinitionModel.PoissonRatio;
            this.isPrecast = concreteDefinitionModel.IsPrecast;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteDefinitionModel"/> class.
        /// </summary>
        /// <param name="concreteDefinition">The concrete definition.</param>
        /// <exception cref="System.ArgumentNullException">concreteDefinition</exception>
        internal ConcreteDefinitionModel(ConcreteDefinition concreteDefinition)
        {

            if (concreteDefinition == null)
            {
                throw new ArgumentNullException(nameof(concreteDefinition));
            }

            this.label = concreteDefinition.Label;
            this.compressiveStrength = concreteDefinition.CompressiveStrength;
            this.densityAndUnitWeight = concreteDefinition.DensityAndUnitWeight;
            this.youngModulus = concreteDefinition.YoungModulus;
            this.poissonRatio = concreteDefinition.PoissonRatio;
            this.isPrecast = concreteDefinition.IsPrecast;
            // Only the storage conversion keeps IsDefault; the other constructors leave it at its
            // default.
            this.IsDefault = concreteDefinition.IsDefault;
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label
        {
            get { return label; }
            set { this.SetPropertyAndValidateAllProperties(ref label, value); }
        }

        /// <summary>
        /// Gets or sets the compressive strength.
        /// </summary>
        /// <value>
        /// The compressive strength.
        /// </value>
        public double CompressiveStrength
        {
            get { return compressiveStrength; }
            // Setting strength or unit weight makes the concrete panel recompute YoungModulus for
            // the selected item.
            set { this.SetPropertyAndValidateAllProperties(ref compressiveStrength, value); }
        }

        /// <summary>
        /// Gets or sets the density and unit weight.
        /// </summary>
        /// <value>
        /// The density and unit weight.
        /// </value>
        public double DensityAndUnitWeight
        {
            get { return densityAndUnitWeight; }
            set { this.SetPropertyAndValidateAllProperties(ref densityAndUnitWeight, value); }
        }

        /// <summary>
        /// Gets or sets the young modulus.
        /// </summary>
        /// <value>
        /// The young modulus.
        /// </value>
        public double YoungModulus
        {
            get { return youngModulus; }
            set { this.SetPropertyAndValidateAllProperties(ref youngModulus, value); }
        }

        /// <summary>
        /// Gets or sets the poisson ratio.
        /// </summary>
        /// <value>
        /// The poisson ratio.
        /// </value>
        public double PoissonRatio
        {
            get { return poissonRatio; }
            set { this.SetPropertyAndValidateAllProperties(ref poissonRatio, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is precast.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is precast; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrecast
        {
            get { return isPrecast; }
            set { this.SetPropertyAndValidateAllProperties(ref isPrecast, value); }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            ConcreteDefinitionModel concreteDefinitionModel = obj as ConcreteDefinitionModel;
            // A null or non-concrete object sorts before this one.
            if (concreteDefinitionModel == null)
            {
                return 1;
            }

            // Ordering follows the current culture, so list order can change with the UI language.
            return string.Compare(Label, concreteDefinitionModel.Label, StringComparison.CurrentCulture);
        }

        #region Copy

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <returns>
        /// Instance of same type and with copied properties (!not the same object reference!)
        /// </returns>
        public override object ModelCopy()
        {
            // IsDefault is not copied, so a copy never counts as the default definition.
            return new ConcreteDefinitionModel(Label, CompressiveStrength, DensityAndUnitWeight, YoungModulus, PoissonRatio, IsPrecast);
        }

        /// <summary>
        /// Compares the properties.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public bool CompareProperties(ConcreteDefinitionModel other)
        {
            if (other == null)
                return false;

            // Label is excluded, and the comparison uses exact floating-point equality, so values
            // that went through a unit conversion may not match.
            return (CompressiveStrength == other.CompressiveStrength &&
                DensityAndUnitWeight == other.DensityAndUnitWeight &&
                YoungModulus == other.YoungModulus &&
                PoissonRatio == other.PoissonRatio &&
                IsPrecast == other.IsPrecast);
        }

        #endregion

        #endregion //Methods
    }
}
