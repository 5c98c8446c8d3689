/*
 * Validates a soil definition row. The label must be non-blank and must not be used by any other
 * soil definition in the project. The subgrade modulus and the allowable pressure must each pass
 * the range check of the project's unit settings. CreateInstance returns a new validator bound to
 * the same project.
 */
namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
  using System;
  using System.Linq;

  using FluentValidation;
  using System.Collections.Generic;

  using MeldaZa.Products.Mats.Model.Entities;
  using MeldaZa.Products.Mats.Model.Entities.API;
  using MeldaZa.Products.Mats.Model.Entities.Others;
  using MeldaZa.Products.Mats.Model.Validation.Core;
  using MeldaZa.Products.Mats.Model.Validation.API;
  using MeldaZa.Products.Mats.Core.API;
  using MeldaZa.CoreAssets.Localizer;
  using MeldaZa.CoreAssets.Units.Validation;

  internal sealed class SoilValidator : FluentValidator<ISoilDefinitionGridRow>, ISoilValidator
  {
    private readonly IProjectContext project;

    public SoilValidator(IProjectContext project)
    {
      if (project == null) throw new ArgumentNullException(nameof(project));
      this.project = project;

      this.RuleFor(soil => soil.Label)
        .Must(label => !string.IsNullOrWhiteSpace(label))
        .WithMessage(Strings.StringValueCannotBeNullOrEmpty);

      // This is a separate rule, so a blank label is also checked for uniqueness and can produce a
      // second message.
      this.RuleFor(soil => soil.Label)
        .Must(this.BeUnique)
        .WithMessage(Strings.StringLabelIsNotUnique);

      this.RuleFor(soil => soil.SubgradeModulus)
        .Custom((value, context) => BeInRange(this.project, value, context));
      this.RuleFor(soil => soil.AllowablePressure)
        .Custom((value, context) => BeInRange(this.project, value, context));
    }

    public override API.IValidator CreateInstance()
    {
      return new SoilValidator(this.project);
    }

    internal static void BeInRange(IProjectContext project, double value, FluentValidation.Validators.CustomContext context)
    {
      // The units are read from the project on each call, so range limits follow the project's
      // current unit settings.
      MatsModelAttributes units = project.Model.Units;

      if (context.PropertyName == "SubgradeModulus")
      {
        ValidationResult subgradeResult = units.SoilSubgradeModulus.Validate(value);
        if (!subgradeResult.IsValid)
        {
          context.AddFailure(subgradeResult.ErrorMessage);
        }
      }
      if (context.PropertyName == "AllowablePressure")
      {
        ValidationResult allowableResult = units.SoilAllowablePressure.Validate(value);
        if (!allowableResult.IsValid)
        {
          context.AddFailure(allowableResult.ErrorMessage);
        }
      }
    }

    private bool BeUnique(string label)
    {
      // Any definition that compares equal to OriginalInstance is left out, so the row being
      // edited does not count as a duplicate of itself.
      IList<SoilDefinitionModel> list =
        this.project.Model.SoilDefinitions.Where(item => item != this.OriginalInstance).ToList();

      // String != is an ordinal, case-sensitive comparison, so "Clay" and "clay" count as
      // different labels.
      return list.All(item => item.Label != label);
    }
  }
}
