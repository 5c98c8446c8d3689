/*
 * Checks the model's definition validators against fresh projects from
 * ProductModelTests.Project(). Validate answers with messages keyed by property name: a valid
 * concrete has none, a blank or repeated label is reported under Label, and a disabled validator
 * reports nothing. The other tests cover the limits on slab dimensions and positions, combination
 * labels that only need to be unique within one level, and values that pile and column types do
 * not use.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.Definitions;
using Xunit;

namespace Program.Tests.ProductModel
{
    /// <summary>
    /// The model's validation rules.
    /// </summary>
    public class ValidationTests
    {
        [Fact]
        public void DefinitionRulesPassAValidModelAndNameTheBrokenValue()
        {
            var project = new ProductModelTests().Project();
            var concrete = project.Model.ConcreteDefinitions[0];
            var validator = new ConcreteValidator(project);
            // The first concrete of a fresh project is expected to pass with no messages.
            Assert.Empty(validator.Validate(concrete));

            var blank = (ConcreteDefinitionModel)concrete.ModelCopy();
            blank.EnableAutoValidation = false;
            blank.Label = " ";
            // A label made of a single space counts as empty.
            Assert.Contains(Strings.StringValueCannotBeNullOrEmpty, validator.Validate(blank, concrete)["Label"]);

            var duplicate = (ConcreteDefinitionModel)concrete.ModelCopy();
            // An unchanged copy keeps the original's label, so it clashes with the definition
            // already in the project and gets only the uniqueness message.
            Assert.Equal(new[] { Strings.StringLabelIsNotUnique }, validator.Validate(duplicate)["Label"]);

            validator.Enabled = false;
            // With the validator disabled, even the blank label produces no messages.
            Assert.Empty(validator.Validate(blank, concrete));
        }

        [Fact]
        public void SlabDimensionsStayWithinTheirLimits()
        {
            var validator = new SlabValidator(new ProductModelTests().Project());

            // 0.5 passes, 1e-8 fails with the too-small message, a negative value fails, and a
            // position of 2e20 is out of range.
            Assert.True(validator.ValidateDimension(0.5, false, out _));
            Assert.False(validator.ValidateDimension(1e-8, true, out var tooSmall));
            Assert.Equal(Strings.StringDimensionIsTooSmall, tooSmall);
            Assert.False(validator.ValidateDimension(-0.5, false, out _));
            Assert.False(validator.ValidatePosition(2e20, out _));
        }

        [Fact]
        public void CombinationLabelsAreUniquePerLevel()
        {
            var project = new ProductModelTests().Project();
            var validator = new LoadCombinationValidator(project);
            var label = project.Model.UltimateLoadCombinationDefinitions[0].Label;

            // A label already taken by an ultimate combination is accepted at the service level
            // and refused at the ultimate level.
            Assert.Empty(validator.Validate(new LoadCombinationDefinitionModel(label, LoadCombinationLevel.Service, new LoadCaseCoefficientModel[0])));
            Assert.Contains(Strings.StringLabelIsNotUnique, validator.Validate(new LoadCombinationDefinitionModel(label, LoadCombinationLevel.Ultimate, new LoadCaseCoefficientModel[0]))["Label"]);
        }

        [Fact]
        public void ASquarePileIsNotRefusedForTheWebThicknessItDoesNotUse()
        {
            var project = new ProductModelTests().Project();
            var pile = (PileDefinitionModel)project.Model.PileDefinitions[0].ModelCopy();
            pile.Label = "Square";
            pile.Type = PileType.Square;
            // D is set above B; a square pile does not use this dimension, and the validator
            // reports nothing.
            pile.DimensionD = pile.DimensionB + 1;

            Assert.Empty(new PileValidator(project).Validate(pile));
        }

        [Fact]
        public void AColumnGeometryThatIsNoTableRowHasItsWidthChecked()
        {
            var validator = new ColumnGeometryValidator(new ProductModelTests().Project());

            // A rectangular column with a negative width is reported under XDimension.
            Assert.NotEmpty(validator.Validate(new Geometry { Type = ColumnType.Rectangle, XDimension = -1 })["XDimension"]);
            // A round column has no width of its own to check.
            Assert.False(validator.Validate(new Geometry { Type = ColumnType.Round, XDimension = -1 }).ContainsKey("XDimension"));
        }

        /// <summary>
        /// A bare implementation of IColumnGeometry, so that the type and the dimensions can be set
        /// without a model.
        /// </summary>
        private sealed class Geometry : IColumnGeometry
        {
            public ColumnType Type { get; set; }
            public double XDimension { get; set; }
            public double YDimension { get; set; }
        }

    }
}
