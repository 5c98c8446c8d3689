/*
 * Checks a pile definition: its label must be non-blank and unique among the model's pile
 * definitions, and each numeric property must pass the Validate check of a unit attribute chosen
 * through a static property-to-attribute map. For HType1 and HType2 piles, four rules also relate
 * DimensionA to DimensionC and DimensionB to DimensionD, each stated from both sides. Range checks
 * skip dimensions that the pile's type leaves unused, so Square and Circular piles range-check
 * only DimensionA among the dimensions, and Rectangular piles check A and B. The instance
 * BeInRange forwards its own project to the static overload, which holds the logic.
 */
using FluentValidation;
using FluentValidation.Validators;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using System;
using System.Collections.Generic;
using System.Linq;


namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
    internal sealed class PileValidator : FluentValidator<IPileDefinitionData>, IPileValidator
    {
        private readonly IProjectContext project;
        /// <summary>
        /// Names the unit attribute that holds the limits for each range-checked property. All four
        /// dimensions map to PilesDimensions, so they share one range. Any property passed to
        /// BeInRange must be a key here, or the lookup throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> PilePropertiesDictionary = new Dictionary<string, string>()
        {
            {nameof(IPileDefinitionData.DimensionA), nameof(MatsModelAttributes.PilesDimensions) },
            {nameof(IPileDefinitionData.DimensionB), nameof(MatsModelAttributes.PilesDimensions) },
            {nameof(IPileDefinitionData.DimensionC), nameof(MatsModelAttributes.PilesDimensions) },
            {nameof(IPileDefinitionData.DimensionD), nameof(MatsModelAttributes.PilesDimensions) },
            {nameof(IPileDefinitionData.SpringConstant), nameof(MatsModelAttributes.PilesSpringConstant) },
            {nameof(IPileDefinitionData.Length), nameof(MatsModelAttributes.PilesLength) },
            {nameof(IPileDefinitionData.Embedment), nameof(MatsModelAttributes.PilesEmbedment) },
            {nameof(IPileDefinitionData.YoungModulus), nameof(MatsModelAttributes.PilesYoungModulus) },
        };

        public PileValidator(IProjectContext project)
        {
            this.project = project ?? throw new ArgumentNullException(nameof(project));

            DefaultValidatorOptions.WithMessage(RuleFor(pile => pile.Label)
                .Must(label => !String.IsNullOrWhiteSpace(label)), Strings.StringValueCannotBeNullOrEmpty);

            DefaultValidatorOptions.WithMessage(RuleFor(pile => pile.Label)
                .Must(BeUnique), Strings.StringLabelIsNotUnique);

            RuleFor(pile => pile.DimensionA)
                .Custom((value, context) => BeInRange(value, context, nameof(IPileDefinitionData.DimensionA)));

            // For H-type piles DimensionA must be at least twice DimensionC. With DimensionC = 60,
            // DimensionA = 100 fails against 120, and the DimensionC rule below fails too, so one
            // bad pair reports on both properties.
            DefaultValidatorOptions.When(
                DefaultValidatorOptions.WithMessage(
                    RuleFor(pile => pile.DimensionA)
                        .GreaterThanOrEqualTo(pile => pile.DimensionC * 2),
                    Strings.StringDMustBeGreaterOrEqualToTf2),
                item => item.Type == PileType.HType1 || item.Type == PileType.HType2);
                

            RuleFor(pile => pile.DimensionB)
                .Custom((value, context) => BeInRange(value, context, nameof(IPileDefinitionData.DimensionB)));
            // Like the neighbouring dimension rules, this rule applies only to H-type piles, the
            // only shapes that use DimensionD.
            DefaultValidatorOptions.When(
                DefaultValidatorOptions.WithMessage(
                    RuleFor(pile => pile.DimensionB)
                        .GreaterThanOrEqualTo(pile => pile.DimensionD),
                    Strings.StringBMustBeGreaterOrEqualToTw),
                item => item.Type == PileType.HType1 || item.Type == PileType.HType2);

            RuleFor(pile => pile.DimensionC)
                .Custom((value, context) => BeInRange(value, context, nameof(IPileDefinitionData.DimensionC)));

            // The same relation seen from DimensionC: with DimensionA = 100 the limit is 50, so
            // DimensionC = 60 fails.
            DefaultValidatorOptions.When(
                DefaultValidatorOptions.WithMessage(
                    RuleFor(pile => pile.DimensionC)
                        .LessThanOrEqualTo(pile => pile.DimensionA / 2),
                    Strings.StringtfMustBeSmallerOrEqualToD2),
                item => item.Type == PileType.HType1 || item.Type == PileType.HType2);

            RuleFor(pile => pile.DimensionD)
                .Custom((value, context) => BeInRange(value, context, nameof(IPileDefinitionData.DimensionD)));

            // The same relation as the DimensionB rule, so a DimensionD larger than DimensionB
            // fails on both properties.
            DefaultValidatorOptions.When(
                DefaultValidatorOptions.WithMessage(
                    RuleFor(pile => pile.DimensionD)
                        .LessThanOrEqualTo(pile => pile.DimensionB),
                    Strings.StringtwMustBeSmallerOrEqualToB),
                item => item.Type == PileType.HType1 || item.Type == PileType.HType2);

            // IsCheckingInactiveDimensions never skips these properties, so they are range-checked
            // for every pile type.
            RuleFor(pile => pile.SpringConstant)
                .Custom((value, context) => BeInRange(value, context, nameof(IPileDefinitionData.SpringConstant)));

            RuleFor(pile => pile.Length)
                .Custom((value, context) => BeInRange(value, context, nameof(IPileDefinitionData.Length)));

            RuleFor(pile => pile.Embedment)
                .Custom((value, context) => BeInRange(value, context, nameof(IPileDefinitionData.Embedment)));

            RuleFor(pile => pile.YoungModulus)
                .Custom((value, context) => BeInRange(value, context, nameof(IPileDefinitionData.YoungModulus)));
        }

        /// <summary>
        /// Builds a fresh validator with the same project; its constructor registers all the rules
        /// again.
        /// </summary>
        public override API.IValidator CreateInstance()
        {
            return new PileValidator(project);
        }

        /// <summary>
        /// The project is passed in explicitly. The pile being validated is read from the parent
        /// context, and its type decides whether this property is checked at all.
        /// </summary>
        internal static void BeInRange(IProjectContext project, double value, CustomContext context, string propertyName)
        {
            // For example, a Rectangular pile validating DimensionC returns here, so an
            // out-of-range DimensionC on that pile never fails.
            if (IsCheckingInactiveDimensions((context.ParentContext.InstanceToValidate as IPileDefinitionData).Type, propertyName))
            {
                return;
            }

            var units = project.Model.Units;
            // Reads the unit attribute named in the map from the units object by property name.
            // Its Validate result decides the outcome, and its error message becomes the failure
            // text.
            var attribute = ReflectionHelper.GetPropertyValue(units, PilePropertiesDictionary[propertyName]) as Entities.Others.AttributeData;
            var result = attribute.Validate(value);
            if (!result.IsValid)
            {
                context.AddFailure(result.ErrorMessage);
            }
        }

        /// <summary>
        /// True for DimensionB, C and D on Square or Circular piles, and for C and D on Rectangular
        /// piles. False for every other combination, including every property of H-type piles, so
        /// those properties are always range-checked.
        /// </summary>
        private static bool IsCheckingInactiveDimensions(PileType type, string propertyName)
        {
            return ((type == PileType.Square
                || type == PileType.Circular) && (propertyName == nameof(IPileDefinitionData.DimensionB)
                || propertyName == nameof(IPileDefinitionData.DimensionC)
                || propertyName == nameof(IPileDefinitionData.DimensionD)))
                || (type == PileType.Rectangular
                && (propertyName == nameof(IPileDefinitionData.DimensionC)
                || propertyName == nameof(IPileDefinitionData.DimensionD)));
        }

        /// <summary>
        /// String != is ordinal and case-sensitive, so labels that differ only in case count as
        /// unique. The definition reference-equal to OriginalInstance is excluded so it is not
        /// counted as its own duplicate.
        /// </summary>
        private bool BeUnique(IPileDefinitionData row, string label)
        {
            var others = project.Model.PileDefinitions
                .Where(item => !ReferenceEquals(item, OriginalInstance))
                .ToList();

            return others.All(item => item.Label != label);
        }

        private void BeInRange(double value, CustomContext context, string propertyName)
        {
            BeInRange(project, value, context, propertyName);
        }
    }
}
