/*
 * Checks a nodal spring definition row before it is accepted. The label must be non-blank and must
 * differ from every other nodal spring definition's label in the project's model. The spring
 * constant must pass the Validate check of the model's nodal spring constant unit attribute. The
 * two label rules are separate, so one label can fail both.
 */
using FluentValidation;
using FluentValidation.Validators;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using System;
using System.Linq;

namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
    internal sealed class NodalSpringValidator : FluentValidator<INodalSpringDefinitionGridRow>, INodalSpringValidator
    {
        /// <summary>
        /// Supplies the model's existing definitions and unit attributes, and is passed on by
        /// CreateInstance so copies share the same context.
        /// </summary>
        private readonly IProjectContext project;

        public NodalSpringValidator(IProjectContext project)
        {
            this.project = project ?? throw new ArgumentNullException(nameof(project));

            DefaultValidatorOptions.WithMessage(RuleFor(nodalSpring => nodalSpring.Label)
                .Must(label => !String.IsNullOrWhiteSpace(label)), Strings.StringValueCannotBeNullOrEmpty);

            DefaultValidatorOptions.WithMessage(RuleFor(nodalSpring => nodalSpring.Label)
                .Must(BeUnique), Strings.StringLabelIsNotUnique);

            RuleFor(nodalSpring => nodalSpring.SpringConstant)
               .Custom((value, context) => BeInRange(value, context));
        }

        public override API.IValidator CreateInstance()
        {
            return new NodalSpringValidator(project);
        }

        /// <summary>
        /// String != is ordinal and case-sensitive, so "K1" and "k1" count as different. The entry
        /// reference-equal to OriginalInstance is skipped so it is not reported as its own
        /// duplicate.
        /// </summary>
        private bool BeUnique(string label)
        {
            var others = project.Model.NodalSpringDefinitions
                .Where(item => !ReferenceEquals(item, OriginalInstance))
                .ToList();

            return others.All(item => item.Label != label);
        }

        private void BeInRange(double value, CustomContext context)
        {
            var units = project.Model.Units;

            // A failure is added only when the reported property name is SpringConstant; for any
            // other name nothing is added.
            if (context.PropertyName == nameof(INodalSpringDefinitionGridRow.SpringConstant))
            {
                var result = units.NodalSpringsSpringConstant.Validate(value);
                if (!result.IsValid)
                {
                    context.AddFailure(result.ErrorMessage);
                }
            }
        }
    }
}
