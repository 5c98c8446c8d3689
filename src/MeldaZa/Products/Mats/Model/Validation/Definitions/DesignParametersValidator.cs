/*
 * Validates one design parameters grid row. The label must be non-blank and unique among the
 * project's design parameter definitions. The ratio and the top and bottom layer X and Y values
 * must each pass the Validate check of their matching unit in project.Model.Units. The rules are
 * built once in the constructor, but they look up project.Model each time validation runs, so they
 * see the current definitions and units.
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
    internal sealed class DesignParametersValidator : FluentValidator<IDesignParametersDefinitionGridRow>, IDesignParametersValidator
    {
        private readonly IProjectContext project;

        public DesignParametersValidator(IProjectContext project)
        {
            // Failing fast here keeps the rule delegates from meeting a null project later, when
            // validation runs.
            this.project = project ?? throw new ArgumentNullException(nameof(project));

            RuleFor(designParameters => designParameters.Label).Must(
                label => !string.IsNullOrWhiteSpace(label)).WithMessage(Strings.StringValueCannotBeNullOrEmpty);

            // Must uses its overload that passes both the row and the label. This rule runs
            // independently of the blank check above, so a blank duplicate label reports both
            // failures.
            RuleFor(designParameters => designParameters.Label).Must(
                BeUnique).WithMessage(Strings.StringLabelIsNotUnique);

            // All five numeric rules share BeInRange, which identifies the property from
            // context.PropertyName, so any new numeric rule also needs a matching branch there.
            RuleFor(designParameters => designParameters.Ratio).Custom((value, context) => {
                BeInRange(value, context);
            });
            RuleFor(designParameters => designParameters.TopLayerX).Custom((value, context) => {
                BeInRange(value, context);
            });
            RuleFor(designParameters => designParameters.TopLayerY).Custom((value, context) => {
                BeInRange(value, context);
            });
            RuleFor(designParameters => designParameters.BottomLayerX).Custom((value, context) => {
                BeInRange(value, context);
            });
            RuleFor(designParameters => designParameters.BottomLayerY).Custom((value, context) => {
                BeInRange(value, context);
            });
        }

        public override API.IValidator CreateInstance()
        {
            // The new instance shares the same project context and has its full rule set
            // registered again by the constructor.
            return new DesignParametersValidator(project);
        }


        private bool BeUnique(IDesignParametersDefinitionGridRow row, string label)
        {
            // This leaves out the stored definition that is the same object as OriginalInstance,
            // so a row being edited does not clash with its own saved label. With labels A and B
            // stored and A being edited, A passes and B fails.
            var items = project.Model.DesignParametersDefinitions.Where(item => !ReferenceEquals(item, OriginalInstance)).ToList();
            // The comparison is ordinal and case-sensitive, so Top and top count as distinct
            // labels.
            return items.All(item => item.Label != label);
        }


        private void BeInRange(double value, CustomContext context)
        {
            var units = project.Model.Units;

            // The branches are separate if blocks, but each rule supplies only its own property
            // name, so only one unit check runs per call. Any other name adds no failure at all.
            if (context.PropertyName == nameof(IDesignParametersDefinitionGridRow.Ratio))
            {
                var result = units.DesignParametersReinforcementRatio.Validate(value);
                if (!result.IsValid)
                {
                    // The failure text comes from the unit's validation result, so the message
                    // wording depends on that unit.
                    context.AddFailure(result.ErrorMessage);
                }
            }
            if (context.PropertyName == nameof(IDesignParametersDefinitionGridRow.TopLayerX))
            {
                var result = units.DesignParametersTopLayerX.Validate(value);
                if (!result.IsValid)
                {
                    context.AddFailure(result.ErrorMessage);
                }
            }
            if (context.PropertyName == nameof(IDesignParametersDefinitionGridRow.TopLayerY))
            {
                var result = units.DesignParametersTopLayerY.Validate(value);
                if (!result.IsValid)
                {
                    context.AddFailure(result.ErrorMessage);
                }
            }
            if (context.PropertyName == nameof(IDesignParametersDefinitionGridRow.BottomLayerX))
            {
                var result = units.DesignParametersBottomLayerX.Validate(value);
                if (!result.IsValid)
                {
                    context.AddFailure(result.ErrorMessage);
                }
            }
            if (context.PropertyName == nameof(IDesignParametersDefinitionGridRow.BottomLayerY))
            {
                var result = units.DesignParametersBottomLayerY.Validate(value);
                if (!result.IsValid)
                {
                    context.AddFailure(result.ErrorMessage);
                }
            }
        }
    }
}
