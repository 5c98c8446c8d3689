/*
 * Validates a grid line's spacing, location and label against the other grid lines in the project
 * model, comparing only lines of the same orientation (IsHorizontal). Which spacing rule applies
 * depends on whether the validator's OriginalInstance is the first line of that orientation in the
 * model. Both uniqueness checks skip the line itself and OriginalInstance, so an edited line does
 * not clash with its own stored copy. Limits are fixed at plus or minus one million, and
 * CreateInstance builds a fresh validator on the same project context.
 */
namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
  using System;
  using System.Linq;
  using CoreAssets.Infrastructure.Extensions;
  using CoreAssets.Localizer;
  using Entities.Others;
  using Editor.Grid;
  using Mats.Core.API;
  using API;
  using Core;
  using FluentValidation;

  internal sealed class GridLineValidator : MatsFluentValidator<GridLineModel>, IGridLineValidator
  {
    private const int MaxLabelLength = 20;
    private readonly IProjectContext projectContext;

    public GridLineValidator(IProjectContext projectContext)
    {
      this.projectContext = projectContext;

      // Lines that are not first need spacing strictly above 0.001, though the message shows 0 as
      // the lower bound.
      this.RuleFor(item => item.Spacing)
        .Must(item => item > 0.001 && item <= this.MaxSpacing)
        .When(item => !this.IsFirstGridLine(item))
        .WithMessage(_ => Strings.StringValueShallBeBetweenAAndB.FormatText(0, this.MaxSpacing));

      // The first line of an orientation may take any spacing in the full range, including
      // negative values.
      this.RuleFor(item => item.Spacing)
        .Must(item => item >= this.MinSpacing && item <= this.MaxSpacing)
        .When(this.IsFirstGridLine)
        .WithMessage(_ => Strings.StringValueShallBeBetweenAAndB.FormatText(this.MinSpacing, this.MaxSpacing));

      this.RuleFor(item => item.Location)
        .Must(item => item >= this.MinSpacing && item <= this.MaxSpacing)
        .WithMessage(_ => Strings.StringValueShallBeBetweenAAndB.FormatText(this.MinSpacing, this.MaxSpacing));

      this.RuleFor(item => item.Location)
        .Must((model, _) => this.MustBeUniqueLocation(model))
        .WithMessage(Strings.StringOtherGridlineAlreadyExistsAtTheSpecifiedLocation);

      this.RuleFor(x => x.Label)
        .Must((model, _) => this.MustBeUniqueName(model))
        .WithMessage(Strings.StringGridWithThisLabelAlreadyExists);

      this.RuleFor(x => x.Label)
        .Must(item => this.LabelMustHaveCorrectLength(item, MaxLabelLength))
        .WithMessage(this.LabelLengthValidationMessage(MaxLabelLength));
    }

    public double MinSpacing => -1e6;

    public double MaxSpacing => 1e6;

    public bool IsNonFirstElementSpacingValid(double value)
    {
      return value >= this.MinSpacing && value <= this.MaxSpacing;
    }

    public override API.IValidator CreateInstance()
    {
      return new GridLineValidator(this.projectContext);
    }

    private bool MustBeUniqueLocation(GridLineModel gridLine)
    {
      // Locations within 0.001 of each other count as equal, so 5.0 and 5.0005 clash while 5.0 and
      // 5.002 do not.
      var existing = this.projectContext.Model.GridLines.FirstOrDefault(item =>
        !ReferenceEquals(item, gridLine)
        && !ReferenceEquals(item, this.OriginalInstance)
        && item.IsHorizontal == gridLine.IsHorizontal
        && Math.Abs(item.Location - gridLine.Location) < 0.001);

      return existing == null;
    }

    private bool MustBeUniqueName(GridLineModel gridLineModel)
    {
      // Existing lines with an empty label are ignored, so blank labels never clash with each
      // other; labels must match exactly to count as duplicates.
      var existing = this.projectContext.Model.GridLines
        .Where(item => !MatsGridHelper.IsLabelEmpty(item))
        .FirstOrDefault(item =>
          !ReferenceEquals(item, gridLineModel)
          && !ReferenceEquals(item, this.OriginalInstance)
          && item.IsHorizontal == gridLineModel.IsHorizontal
          && Equals(item.Label, gridLineModel.Label));

      return existing == null;
    }

    private bool IsFirstGridLine(GridLineModel gridLine)
    {
      var firstGridLine = this.projectContext.Model.GridLines.FirstOrDefault(item => item.IsHorizontal == gridLine.IsHorizontal);
      return ReferenceEquals(firstGridLine, this.OriginalInstance);
    }
  }
}
