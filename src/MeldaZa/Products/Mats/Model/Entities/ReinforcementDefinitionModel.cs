using System;
using System.ComponentModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;

namespace MeldaZa.Products.Mats.Model.Entities
{
    /// <summary>
    /// ReinforcementDefinitionModel model
    /// </summary>
    [ValidatorSource(typeof(IReinforcementValidator), false)]
    public sealed class ReinforcementDefinitionModel : ValidatableDefinitionBase, INotifyPropertyChanged, IReinforcementDefinitionModel, ISlabMaterial, IDefinitionWithLabel
    {
        private string label;
        private double yieldStrength;
        private double youngModulus;

        public ReinforcementDefinitionModel()
        {
        }

        /// <summary>
        /// iitialize model with label
        /// </summary>
        /// <param name="label"></param>
        public ReinforcementDefinitionModel(string label)
        {
            this.label = label;
        }

        /// <summary>
        /// initialize model with values
        /// </summary>
        public ReinforcementDefinitionModel(string label, double yieldStrength, double youngModulus)
        {
            this.label = label;
            this.yieldStrength = yieldStrength;
            this.youngModulus = youngModulus;
        }

        /// <summary>
        /// initialize model from <see cref="ReinforcementDefinitionModel"/>
        /// </summary>
        public ReinforcementDefinitionModel(ReinforcementDefinitionModel reinforcementDefinitionModel)
        {
            label = reinforcementDefinitionModel.Label;
            yieldStrength = reinforcementDefinitionModel.YieldStrength;
            youngModulus = reinforcementDefinitionModel.YoungModulus;
        }

        /// <summary>
        /// Initializes the <see cref="ReinforcementDefinitionModel"/> class.
        /// </summary>
        /// <param name="reinforcementDefinition">Storage entity</param>
        internal ReinforcementDefinitionModel(ReinforcementDefinition reinforcementDefinition)
        {
            if (reinforcementDefinition == null)
                throw new ArgumentNullException("reinforcementDefinition");

            label = reinforcementDefinition.Label;
            yieldStrength = reinforcementDefinition.YieldStrength;
            youngModulus = reinforcementDefinition.YoungModulus;
            // IsDefault is taken only from the storage entity; the other constructors and
            // ModelCopy leave it unset.
            IsDefault = reinforcementDefinition.IsDefault;
        }

        /// <summary>
        /// Gets label of the definition
        /// </summary>
        public string Label
        {
            get => label;
            // Changing the label validates all properties, not just this one, because label
            // uniqueness can depend on the other rows.
            set => this.SetPropertyAndValidateAllProperties(ref label, value, nameof(Label));
        }

        /// <summary>
        /// Gets Fy
        /// </summary>
        public double YieldStrength
        {
            get => yieldStrength;
            set => this.SetProperty(ref yieldStrength, value, nameof(YieldStrength));
        }

        /// <summary>
        /// Gets Es
        /// </summary>
        public double YoungModulus
        {
            get => youngModulus;
            set => this.SetProperty(ref youngModulus, value, nameof(YoungModulus));
        }

        /// <summary>
        /// Compare if x is greater than y, x is lesser than y or x equals y
        /// </summary>
        /// <returns>
        ///      0 if x = y
        ///     -1 if X is less than y
        ///      1 if X is greater than y
        /// </returns>
        public int CompareTo(object obj)
        {
            // Any other type, including null, sorts before this model. Labels are compared with
            // current-culture rules, so the order can differ between locales.
            if (obj is ReinforcementDefinitionModel loadCaseDefinition)
            {
                return string.Compare(Label, loadCaseDefinition.Label, StringComparison.CurrentCulture);
            }
            // greater than obj.
            return 1;
        }

        /// <summary>
        /// The copy carries only the label and the two strength values; IsDefault and validation
        /// state are not copied.
        /// </summary>
        public override object ModelCopy() => new ReinforcementDefinitionModel(Label, YieldStrength, YoungModulus);

        /// <summary>
        /// The label is left out on purpose, so two definitions with different labels but the same
        /// Fy and Es count as matching. Comparing the doubles exactly means values that differ only
        /// by rounding do not match.
        /// </summary>
        public bool CompareProperties(ReinforcementDefinitionModel other)
        {
            if (other == null)
                return false;

            return YieldStrength == other.YieldStrength && YoungModulus == other.YoungModulus;
        }

    }
}
