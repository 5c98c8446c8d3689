/*
 * Validates one load combination by checking each of its load case coefficients against the
 * inclusive range -10 to 10. FluentValidation reports a separate error for every coefficient
 * outside that range.
 */
using System.Collections.Generic;
using FluentValidation;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.LoadCombinations
{
    /// <summary>
    /// Validation logic for <see cref="LoadCombinationDefinition"/>
    /// </summary>
    internal sealed class LoadCombinationDefinitionValidator : AbstractValidator<LoadCombinationDefinition>
    {
        #region Constructors

        public LoadCombinationDefinitionValidator()
        {
            // The message is formatted once, when the validator is built, with the minimum and
            // maximum filled in. For example, -10 and 10 pass, while 10.5 or -10.001 fails.
            RuleForEach(combo => combo.LoadCaseCoefficients)
                .Must(coefficient => coefficient.Coefficient >= MinimumAllowedValueForCombinationFactor && coefficient.Coefficient <= MaximumAllowedValueForCombinationFactor)
                .WithMessage(Strings.StringCombinationFactorValueOutOfRange0to1.FormatText(MinimumAllowedValueForCombinationFactor, MaximumAllowedValueForCombinationFactor));
        }


        #endregion


        #region Properties

        public IEnumerable<LoadCaseDefinition> DefinedLoadCases { get; set; }

        /// <summary>
        /// Getter for <see cref="MinimumAllowedValueForCombinationFactor"/>
        /// </summary>
        private double MinimumAllowedValueForCombinationFactor { get; } = -10;

        /// <summary>
        /// Getter for <see cref="MaximumAllowedValueForCombinationFactor"/>
        /// </summary>
        private double MaximumAllowedValueForCombinationFactor { get; } = 10;

        #endregion
    }
}
