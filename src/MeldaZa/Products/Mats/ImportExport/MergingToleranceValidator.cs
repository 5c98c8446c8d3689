/*
 * Validates a merge tolerance entered in the model's current length unit, accepting values from 0
 * up to 12 inches expressed in that unit, both bounds inclusive. The upper bound is recomputed on
 * each check and again for the error message, so the message shows the same limits the rule
 * applies.
 */
using System;
using FluentValidation;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.UnitSets;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.ImportExport
{
    internal sealed class MergingToleranceValidator : AbstractValidator<double>
    {
        private readonly MatsModel model;
        protected double MaxAllowedValueInInches;

        public MergingToleranceValidator(AttributeData currentUnit, MatsModel model)
        {
            MaxAllowedValueInInches = 12.0;
            this.model = model;
            RuleFor(value => value)
                .Must(value => IsInValidRange(value, currentUnit))
                .WithMessage(_ => ProvideValidationMsg(currentUnit));
        }

        protected double MinAllowedValue => 0.0;

        protected bool IsInValidRange(double currentValue, AttributeData currentUnit)
        {
            return currentValue >= MinAllowedValue && currentValue <= ProvideMaximumBoundary(currentUnit);
        }

        /// <summary>
        /// Converts 12 inches into the selected unit, using the inch unit from the model's US
        /// customary set, then rounds to one decimal. In millimetres this gives 304.8, while 0.3048
        /// metres becomes 0.3.
        /// </summary>
        protected double ProvideMaximumBoundary(AttributeData currentUnit)
        {
            IUnit inchUnit = model.USCustomaryUnits.StructureDimensionAttributeSet.UnitSet.GetUnit(LengthUnit.Inch);
            double value = currentUnit.UnitSet.Convert(inchUnit, currentUnit.SelectedUnit,
                MaxAllowedValueInInches);
            return Math.Round(value, 1);
        }

        protected string ProvideValidationMsg(AttributeData currentUnit)
        {
            string text = Strings.StringTheValueShallBeGreaterOrEqualToXAndSmallerOrEqualToY;
            double min = MinAllowedValue;
            double max = ProvideMaximumBoundary(currentUnit);
            return text.FormatText(min, max);
        }
    }
}
