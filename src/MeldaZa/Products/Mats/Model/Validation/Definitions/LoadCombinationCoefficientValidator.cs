/*
 * Checks that a load combination coefficient lies in the range -10 to 10 by asking
 * GenericRangeValidator, and takes the error message from that same check.
 */
namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
    using CoreAssets.Units.Formatters;
    using CoreAssets.Units.Validation;
    using Entities;
    using FluentValidation;

    internal sealed class LoadCombinationCoefficientValidator : AbstractValidator<LoadCaseCoefficientModel>
    {
        private readonly GenericRangeValidator rangeValidator;
        private readonly IUnitValueFormatter formatter;

        public LoadCombinationCoefficientValidator()
        {
            this.formatter = new FloatingPointUnitValueFormatter(0);
            this.rangeValidator = new GenericRangeValidator(-10, 10, true, true);
            // On a failing value the range check runs twice: once in Must for the pass/fail
            // result, and again in WithMessage to get the error text.
            this.RuleFor(item => item.Coefficient).Must(item => this.rangeValidator.Validate(this.formatter, item, string.Empty).IsValid).WithMessage(item => this.rangeValidator.Validate(this.formatter, item.Coefficient, string.Empty).ErrorMessage);
        }

        /// <summary>
        /// One shared instance is built on first use of the class, so every caller uses the same
        /// formatter and range settings.
        /// </summary>
        public static LoadCombinationCoefficientValidator Instance { get; } = new LoadCombinationCoefficientValidator();
    }
}
