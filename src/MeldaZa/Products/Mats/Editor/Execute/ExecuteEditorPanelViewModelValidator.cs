/*
 * Validates the execute editor panel's inputs with FluentValidation rules registered in the
 * constructor. The mesh size rule depends on the project's model: its minimum comes from the
 * model's unit system and its selected geometry dimension unit. Both the mesh size check and its
 * error message get that minimum from GetActualMinMeshSize. The other rules are fixed range checks
 * with localized messages.
 */
namespace MeldaZa.Products.Mats.Editor.Execute
{
    using FluentValidation;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.CoreAssets.Units;
    using MeldaZa.CoreAssets.Units.UnitSets;
    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Model;

    internal sealed class ExecuteEditorPanelViewModelValidator : AbstractValidator<ExecuteEditorPanelViewModel>
    {
        private readonly IProjectContext projectContext;

        public ExecuteEditorPanelViewModelValidator(IProjectContext projectContext)
        {
            this.projectContext = projectContext;

            // The message is built once here, so it shows the minimum for the units in effect when
            // the validator is created, while BeCorrectMeshSize recomputes the minimum on every
            // validation.
            this.RuleFor(item => item.MaxMeshSize).Must(this.BeCorrectMeshSize).WithMessage(this.GetMeshSizeMessage());
            // Both bounds are inclusive, so 0 and 100 pass and 100.5 fails.
            this.RuleFor(item => item.MinSoilContactAreaRatio).Must(item => item >= 0 && item <= 100).WithMessage(Strings.StringTheValueShallBeGreaterOrEqualToXAndSmallerOrEqualToY.FormatText("0", "100").Dot());
            this.RuleFor(item => item.MinActiveSpringsAndPilesRatio).Must(item => item >= 0 && item <= 100).WithMessage(Strings.StringTheValueShallBeGreaterOrEqualToXAndSmallerOrEqualToY.FormatText("0", "100").Dot());
            this.RuleFor(item => item.MaxNumberOfIterations).Must(item => item >= 0 && item <= 4096).WithMessage(Strings.StringTheValueShallBeGreaterOrEqualToXAndSmallerOrEqualToY.FormatText("0", "4096").Dot());
            this.RuleFor(item => item.CircleSegments).Must(d => d > 0).WithMessage(Strings.StringTheValueShallBeGreaterThanX.FormatText(0).Dot());
            this.RuleFor(item => item.MaxAllowedAspectRatio).Must(d => d >= 1).WithMessage(Strings.StringTheValueShallBeGreaterOrEqualToX.FormatText(1).Dot());
        }

        private IUnit MeshSizeUnit => this.projectContext.Model.Units.GeometryDimension.SelectedUnit;

        /// <summary>
        /// Takes 1 of length unit code 5 when UnitSystem is 0, and otherwise 25 of unit code 2. It
        /// converts that amount into the unit selected for geometry dimensions, which is the unit
        /// BeCorrectMeshSize compares MaxMeshSize in.
        /// </summary>
        public static double GetActualMinMeshSize(MatsModel model)
        {
            var lengthConverter = new LengthConverter();

            var multiplier = (int)model.ModelInfo.UnitSystem == 0 ? 1 : 25;
            var mmOrInch = (LengthUnit)((int)model.ModelInfo.UnitSystem == 0 ? 5 : 2);

            var dimensionUnit = model.Units.GeometryDimension.SelectedUnit;
            var modelUnit = (LengthUnit)dimensionUnit.UnitCode;

            var result = lengthConverter.Convert(mmOrInch, modelUnit, multiplier);
            return result;
        }

        private bool BeCorrectMeshSize(double value)
        {
            var actualMinValue = GetActualMinMeshSize(this.projectContext.Model);

            // The comparison is inclusive, so a value exactly equal to the minimum passes.
            return value >= actualMinValue;
        }

        private string GetMeshSizeMessage()
        {
            var actualMinValue = GetActualMinMeshSize(this.projectContext.Model);
            var value = this.projectContext.Model.Units.GeometryDimension.UnitValueFormatter.CreateDisplayValue(actualMinValue);

            return Strings.StringTheValueShallBeGreaterThanX.FormatText(value).Dot();
        }
    }
}
