/*
 * Holds one nodal spring definition, a label and a spring constant, as an editable model that is
 * checked by the validator named in its attribute. It can be built empty, from explicit values, or
 * from a storage-layer NodalSpringDefinition. The property setters go through SetProperty, while
 * the constructors write the fields directly. ModelCopy creates a separate instance that starts
 * from the same two values.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;

namespace MeldaZa.Products.Mats.Model.Entities
{
    [ValidatorSource(typeof(INodalSpringValidator), false)]
    public sealed class NodalSpringDefinitionModel : ValidatableDefinitionBase, INodalSpringDefinitionGridRow, IDefinitionWithLabel
    {
        private string label;
        private double springConstant;

        /// <summary>
        /// Starts with a null label and a spring constant of 0.0. Callers are expected to fill
        /// these in later.
        /// </summary>
        public NodalSpringDefinitionModel()
            : this(null, 0.0)
        {
        }

        public NodalSpringDefinitionModel(
            string label,
            double springConstant)
            : base()
        {
            this.label = label;
            this.springConstant = springConstant;
        }

        /// <summary>
        /// Converts a storage entity into an editable model. A null argument throws
        /// ArgumentNullException before any field is set, so no half-built model is returned.
        /// </summary>
        internal NodalSpringDefinitionModel(NodalSpringDefinition nodalSpringDefinition)
            : base()
        {
            if (nodalSpringDefinition == null)
            {
                throw new ArgumentNullException(nameof(nodalSpringDefinition));
            }

            this.label = nodalSpringDefinition.Label;
            this.springConstant = nodalSpringDefinition.SpringConstant;
        }

        public string Label
        {
            get { return this.label; }
            set { this.SetProperty(ref this.label, value); }
        }

        public double SpringConstant
        {
            get { return this.springConstant; }
            set { this.SetProperty(ref this.springConstant, value); }
        }

        #region ICopyable implementation.

        /// <summary>
        /// Only the label and spring constant are passed on, through the public constructor.
        /// Anything else the base class holds starts fresh in the copy.
        /// </summary>
        public override object ModelCopy()
        {
            return new NodalSpringDefinitionModel(this.Label, this.SpringConstant);
        }

        #endregion
    }
}
