/*
 * Holds one row of a load combination: a load case, its coefficient and a label, all with change
 * notifications. Only Coefficient is validated, and its error is stored under the property name so
 * the view can show it.
 */
using FluentValidation.Results;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.Model.Validation.Definitions;
using System;

namespace MeldaZa.Products.Mats.Model.Entities
{
    /// <summary>
    /// Provides the data context for a displaying the coefficient of a load case in a load combination.
    /// </summary>
    public sealed class LoadCaseCoefficientModel : NotifyPropertyChangedObjectWithValidation
    {
        #region Fields

        private string label;
        private LoadCaseDefinitionModel loadCase;
        private double coefficient;

        #endregion

        /// <summary>
        /// Starts with a coefficient of 0; the constructors don't validate, so a coefficient is
        /// checked only when the setter changes it.
        /// </summary>
        public LoadCaseCoefficientModel(LoadCaseDefinitionModel loadCase)
            : this(loadCase, 0)
        {
        }

        public LoadCaseCoefficientModel(LoadCaseDefinitionModel loadCase, double coefficient)
        {
            // A load case is required at construction; a null argument throws
            // ArgumentNullException.
            this.loadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));
            this.coefficient = coefficient;
        }

        public string Label
        {
            get { return label; }
            set { SetProperty(ref label, value, nameof(Label)); }
        }

        public LoadCaseDefinitionModel LoadCase
        {
            get
            {
                return loadCase;
            }
            set
            {
                if (loadCase != value)
                {
                    RaisePropertyChanging(nameof(LoadCase));
                    loadCase = value;
                    RaisePropertyChanged(nameof(LoadCase));
                }
            }
        }

        public double Coefficient
        {
            get
            {
                return coefficient;
            }
            set
            {
                if (coefficient != value)
                {
                    RaisePropertyChanging(nameof(Coefficient));
                    this.coefficient = value;
                    // The new value is stored before validating because the validator checks this
                    // whole object; when the coefficient goes from 1 to 2.5, the result describes
                    // 2.5, not 1.
                    ValidationResult validationResult = LoadCombinationCoefficientValidator.Instance.Validate(this);
                    if (validationResult.IsValid)
                    {
                        RemoveError(nameof(Coefficient));
                    }
                    else
                    {
                        // Only the first failure's message is recorded, so if several rules fail
                        // the view shows just one. Errors are updated before PropertyChanged is
                        // raised, so listeners already see the new error state.
                        AddError(nameof(Coefficient), validationResult.Errors[0].ErrorMessage);
                    }
                    RaisePropertyChanged(nameof(Coefficient));
                }
            }
        }
    }
}
