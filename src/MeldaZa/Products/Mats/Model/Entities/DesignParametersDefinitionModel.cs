/*
 * Holds one editable set of design parameters: a label, a ratio, and X and Y values for a top and
 * a bottom layer. The constructors write the backing fields directly, so building, copying or
 * loading an instance from a stored DesignParametersDefinition never goes through the property
 * setters. After construction, every property write goes through
 * SetPropertyAndValidateAllProperties from the validatable base class. ModelCopy and the copy
 * constructor both produce a new instance with the same six values, and CompareProperties checks
 * only the five numeric values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;

namespace MeldaZa.Products.Mats.Model.Entities
{
    /// <seealso cref="MeldaZa.Products.Mats.Model.Entities.ValidatableDefinitionBase" />
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    /// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.IDefinition" />
    /// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.IDefinitionWithLabel" />
    /// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.ISlabMaterial" />
    /// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.IDesignParametersDefinitionGridRow" />
    [ValidatorSource(typeof(IDesignParametersValidator), false)]
    public sealed class DesignParametersDefinitionModel : ValidatableDefinitionBase,
        INotifyPropertyChanged,
        IDesignParametersDefinitionGridRow, IDefinitionWithLabel
    {
        #region Fields

        /// <summary>
        /// Backing fields for the six public properties; only the constructors assign them
        /// directly, bypassing SetPropertyAndValidateAllProperties.
        /// </summary>
        private string label;
        private double ratio;
        private double topLayerX;
        private double topLayerY;
        private double bottomLayerX;
        private double bottomLayerY;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an instance with a null label and all five numeric values at zero, through the
        /// six-argument constructor.
        /// </summary>
        public DesignParametersDefinitionModel()
            : this(null, 0, 0, 0, 0, 0)
        {
        }

        /// <summary>
        /// Stores the arguments as given, without range checks; values are only checked once a
        /// setter runs SetPropertyAndValidateAllProperties.
        /// </summary>
        public DesignParametersDefinitionModel(string label, double ratio, double topLayerX, double topLayerY,
                                               double bottomLayerX, double bottomLayerY)
        {
            this.label = label;
            this.ratio = ratio;
            this.topLayerX = topLayerX;
            this.topLayerY = topLayerY;
            this.bottomLayerX = bottomLayerX;
            this.bottomLayerY = bottomLayerY;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public DesignParametersDefinitionModel(DesignParametersDefinitionModel designParametersDefinitionModel)
        {
            // Reads the source through its property getters and writes this instance's fields, so
            // the source is left unchanged and no setter logic runs here.
            this.label = designParametersDefinitionModel.Label;
            this.ratio = designParametersDefinitionModel.Ratio;
            this.topLayerX = designParametersDefinitionModel.TopLayerX;
            this.topLayerY = designParametersDefinitionModel.TopLayerY;
            this.bottomLayerX = designParametersDefinitionModel.BottomLayerX;
            this.bottomLayerY = designParametersDefinitionModel.BottomLayerY;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <exception cref="ArgumentNullException">designParametersDefinition</exception>
        internal DesignParametersDefinitionModel(DesignParametersDefinition designParametersDefinition)
        {
            // Storage entities are rejected when null with ArgumentNullException, before any field
            // is read.
            if (designParametersDefinition == null)
            {
                throw new ArgumentNullException(nameof(designParametersDefinition));
            }
            // Each stored value is copied field by field, so later edits to this model do not
            // write back to the stored entity through these fields.
            this.label = designParametersDefinition.Label;
            this.ratio = designParametersDefinition.Ratio;
            this.topLayerX = designParametersDefinition.TopLayerX;
            this.topLayerY = designParametersDefinition.TopLayerY;
            this.bottomLayerX = designParametersDefinition.BottomLayerX;
            this.bottomLayerY = designParametersDefinition.BottomLayerY;
        }

        #endregion

        #region IDefinitionWithLabel Members

        /// <summary>
        /// Each setter hands the field by reference, the new value and the property name to
        /// SetPropertyAndValidateAllProperties, and the same pattern repeats for all six
        /// properties.
        /// </summary>
        public string Label
        {
            get => this.label;
            set => this.SetPropertyAndValidateAllProperties(ref this.label, value, nameof(this.Label));
        }

        #endregion

        #region ISlabMaterial Members

        public double Ratio
        {
            get => this.ratio;
            set => this.SetPropertyAndValidateAllProperties(ref this.ratio, value, nameof(this.Ratio));
        }

        public double TopLayerX
        {
            get => this.topLayerX;
            set => this.SetPropertyAndValidateAllProperties(ref this.topLayerX, value, nameof(this.TopLayerX));
        }

        public double TopLayerY
        {
            get => this.topLayerY;
            set => this.SetPropertyAndValidateAllProperties(ref this.topLayerY, value, nameof(this.TopLayerY));
        }

        public double BottomLayerX
        {
            get => this.bottomLayerX;
            set => this.SetPropertyAndValidateAllProperties(ref this.bottomLayerX, value, nameof(this.BottomLayerX));
        }

        public double BottomLayerY
        {
            get => this.bottomLayerY;
            set => this.SetPropertyAndValidateAllProperties(ref this.bottomLayerY, value, nameof(this.BottomLayerY));
        }

        #endregion

        #region IDefinition Members

        /// <summary>
        /// Returns a separate instance typed as object that carries the same label and numbers,
        /// built through the six-argument constructor.
        /// </summary>
        public override object ModelCopy()
        {
            return new DesignParametersDefinitionModel(this.Label, this.Ratio, this.TopLayerX, this.TopLayerY,
                                                       this.BottomLayerX, this.BottomLayerY);
        }

        #endregion

        /// <summary>
        /// Returns false for null; otherwise compares Ratio and the four layer values with exact
        /// double equality and ignores Label. For example, two instances labelled differently but
        /// both holding Ratio 0.5 and layer values 1, 2, 3, 4 compare true, while a NaN in the same
        /// property on both sides compares false because NaN is never equal to NaN.
        /// </summary>
        public bool CompareProperties(DesignParametersDefinitionModel other)
        {
            if (other == null)
            {
                return false;
            }

            return this.Ratio == other.Ratio && this.TopLayerX == other.TopLayerX && this.TopLayerY == other.TopLayerY && this.BottomLayerX == other.BottomLayerX &&
                this.BottomLayerY == other.BottomLayerY;
        }
    }
}
