/*
 * Validates one concrete definition grid row. The label must be non-blank and unique among the
 * project's concrete definitions. Each of four numeric properties must pass the Validate check of
 * its matching unit in project.Model.Units. All rules are registered once in the constructor, but
 * the uniqueness and range checks read project.Model only when validation runs, so they see the
 * current definitions and units.
 */
using FluentValidation;
using FluentValidation.Validators;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using System;
using System.Linq;

namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
    internal sealed class ConcreteValidator : FluentValidator<IConcreteDefinitionGridRow>, IConcreteValidator
    {
        private readonly IProjectContext project;

        public ConcreteValidator(IProjectContext project)
        {
            // Throwing here stops the rule delegates from hitting a null reference later, since
            // they only dereference project when validation runs.
            this.project = project ?? throw new ArgumentNullException(nameof(project));

            RuleFor(concrete => concrete.Label).Must(
                label => !string.IsNullOrWhiteSpace(label))
                    .WithMessage(Strings.StringValueCannotBeNullOrEmpty);

            // This is a separate rule from the blank check, so both run: two whitespace-only
            // labels that match each other yield two failures.
            RuleFor(concrete => concrete.Label).Must(
                BeUnique).WithMessage(Strings.StringLabelIsNotUnique);

            // Each numeric rule passes its value to the shared BeInRange, which chooses the unit
            // check by property name, so a new numeric rule also needs a branch there or its value
            // goes unchecked.
            RuleFor(concrete => concrete.CompressiveStrength).Custom((value, context) => {
                BeInRange(value, context);
            });
            RuleFor(concrete => concrete.DensityAndUnitWeight).Custom((value, context) => {
                BeInRange(value, context);
            });
            RuleFor(concrete => concrete.YoungModulus).Custom((value, context) => {
                BeInRange(value, context);
            });
            RuleFor(concrete => concrete.PoissonRatio).Custom((value, context) => {
                BeInRange(value, context);
            });
        }


        public override API.IValidator CreateInstance()
        {
            // The new instance shares the same project context and gets every rule again from the
            // constructor.
            return new ConcreteValidator(project);
        }


        private bool BeUnique(string label)
        {
            // This skips the stored definition that is the same object as OriginalInstance, so an
            // edited row is not compared with itself. With C30 and C40 stored and C30 being
            // edited, the label C30 passes and C40 fails.
            var items = project.Model.ConcreteDefinitions.Where(item => !ReferenceEquals(item, OriginalInstance)).ToList();
            // The string comparison is ordinal and case-sensitive, so C30 and c30 count as
            // different labels.
            return items.All(item => item.Label != label);
        }


        private void BeInRange(double value, CustomContext context)
        {
            var units = project.Model.Units;

            // A value that fails its unit check adds that unit's own error message, not a
            // localized string from this class.
            if (context.PropertyName == nameof(IConcreteDefinitionGridRow.CompressiveStrength))
            {
                var result = units.ConcreteCompressiveStrength.Validate(value);
                if (!result.IsValid)
                {
                    context.AddFailure(result.ErrorMessage);
                }
            }
            if (context.PropertyName == nameof(IConcreteDefinitionGridRow.DensityAndUnitWeight))
            {
                var result = units.ConcreteDensityAndUnitWeight.Validate(value);
                if (!result.IsValid)
                {
                    context.AddFailure(result.ErrorMessage);
                }
            }
            if (context.PropertyName == nameof(IConcreteDefinitionGridRow.YoungModulus))
            {
                var result = units.ConcreteYoungsModulus.Validate(value);
                if (!result.IsValid)
                {
                    context.AddFailure(result.ErrorMessage);
                }
            }
            if (context.PropertyName == nameof(IConcreteDefinitionGridRow.PoissonRatio))
            {
                var result = units.ConcretePoissonRatio.Validate(value);
                if (!result.IsValid)
                {
                    context.AddFailure(result.ErrorMessage);
                }
            }
        }
    }
}
