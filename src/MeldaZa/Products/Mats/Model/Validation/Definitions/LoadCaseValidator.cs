/*
 * Validates load case rows: a label that is not blank must differ from every other load case
 * definition in the project model. Moment, point-force and area-force values are range-checked in
 * the unit the project currently has selected for that quantity. The three value checks share one
 * helper and return the error text through an out parameter.
 */
namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
  using System;
  using System.Linq;
  using CoreAssets.Units.Formatters;
  using CoreAssets.Units.Validation;
  using Entities;
  using Entities.API;
  using Entities.Others;
  using Mats.Core.API;
  using API;
  using Core;
  using FluentValidation;

  internal sealed class LoadCaseValidator : FluentValidator<ILoadCaseDefinitionGridRow>, ILoadCaseValidator
  {
    private readonly IProjectContext project;
    public LoadCaseValidator(IProjectContext project)
    {
      this.project = project ?? throw new ArgumentNullException(nameof(project));

      // The When clause skips the uniqueness rule for null, empty or whitespace labels, so several
      // rows may stay unlabeled.
      this.RuleFor(loadCase => loadCase.Label).Must(this.BeUnique)
          .WithMessage(CoreAssets.Localizer.Strings.StringLabelIsNotUnique)
          .When(loadCase => !string.IsNullOrWhiteSpace(loadCase.Label));
    }

    public override API.IValidator CreateInstance()
    {
      return new LoadCaseValidator(this.project);
    }

    ///<inheritdoc cref="ILoadCaseValidator.ValidateMoment(double, out string)"/>
    public bool ValidateMoment(double value, out string errorMessage)
    {
      AttributeSet momentAttributeSet = this.project.Model.Units.MomentAttributeSet;
      return this.Validate(momentAttributeSet.UnitValueFormatter, momentAttributeSet.SelectedUnit, value, out errorMessage);
    }
    ///<inheritdoc cref="ILoadCaseValidator.ValidatePointForce(double, out string)"/>
    public bool ValidatePointForce(double value, out string errorMessage)
    {
      AttributeSet forceAttributeSet = this.project.Model.Units.ForceAttributeSet;
      return this.Validate(forceAttributeSet.UnitValueFormatter, forceAttributeSet.SelectedUnit, value, out errorMessage);
    }
    ///<inheritdoc cref="ILoadCaseValidator.ValidateAreaForce(double, out string)"/>
    public bool ValidateAreaForce(double value, out string errorMessage)
    {
      AttributeSet forceAttributeSet = this.project.Model.Units.ForcePerUnitAreaAttributeSet;
      return this.Validate(forceAttributeSet.UnitValueFormatter, forceAttributeSet.SelectedUnit, value, out errorMessage);
    }
    private bool Validate(IUnitValueFormatter formater, CoreAssets.Units.UnitSets.IUnit unit, double value, out string errorMessage)
    {
      // A range validator spanning -1e9 to 1e9 is created on each call and given the quantity's
      // formatter and selected unit symbol along with the value.
      var validator = new GenericRangeValidator(-1e9, 1e9, true, true);
      var result = validator.Validate(formater, value, unit.UnitSymbol.Symbol);
      errorMessage = result.ErrorMessage;
      return result.IsValid;
    }

    private bool BeUnique(string label)
    {
      // OriginalInstance is left out so a row being edited does not clash with its own stored
      // definition; with no other definitions, All returns true.
      var modelSet = this.project.Model.LoadCaseDefinitions.Where(item => item != this.OriginalInstance)
        .ToList();

      return modelSet.All(item => item.Label != label);

    }
  }
}
