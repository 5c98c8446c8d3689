/*
 * Validates a slab grid row and also offers dimension and position checks expressed in the
 * geometry unit of the project. The constructor registers rules for a non-blank, unique label, for
 * a thickness within the SlabThickness unit attribute, and for non-null concrete, design
 * parameters and reinforcement. ValidateDimension and ValidatePosition stand apart from those
 * rules and are called directly. Both end in ValidateDimensionRange, which reads the current
 * GeometryDimension unit attribute for formatting.
 */
using System;
using System.Linq;
using FluentValidation;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units.Validation;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using FluentValidation.Validators;

namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
   internal sealed class SlabValidator : FluentValidator<ISlabDefinitionGridRow>, ISlabValidator
   {
      #region Attributes

      /// <summary>
      /// Bounds of ±1e20 used by ValidateDimension and ValidatePosition; the lower dimension bound
      /// applies only when negative values are allowed.
      /// </summary>
      public static double MinDimension { get; } = -1e20;
      public static double MaxDimension { get; } = 1e20;
      public static double MinPosition { get; } = -1e20;
      public static double MaxPosition { get; } = 1e20;

      private readonly IProjectContext project;

      #endregion

      #region Constructor

      public SlabValidator(IProjectContext project)
      {
         if (project == null) { throw new ArgumentNullException(nameof(project)); }
         this.project = project;

         RuleFor(slab => slab.Label).Must(label => !String.IsNullOrWhiteSpace(label)).WithMessage(Strings.StringValueCannotBeNullOrEmpty);
         RuleFor(slab => slab.Label).Must(BeUnique).WithMessage(Strings.StringLabelIsNotUnique);
         RuleFor(slab => slab.Thickness).Custom((value, context) => { BeInRange(value, context); });
         RuleFor(slab => slab.Concrete).Must(item => item != null).WithMessage("Value must be defined");
         RuleFor(slab => slab.DesignParameters).Must(item => item != null).WithMessage("Value must be defined");
         RuleFor(slab => slab.Reinforcement).Must(item => item != null).WithMessage("Value must be defined");
      }

      #endregion

      public override API.IValidator CreateInstance()
      {
         return new SlabValidator(project);
      }

      public bool ValidateDimension(double value, bool allowNegativeValues, out string errorMessage)
      {
         //Do not allow 0.0 (or very close to 0.0 too)
         if (value > -1e-7 && value < 1e-7)
         {
            errorMessage = Strings.StringDimensionIsTooSmall;
            return false;
         }
         // Without negatives the lower bound is 0.0, so -2.0 gets past the zero test and fails in
         // the range check instead.
         double min = allowNegativeValues ? MinDimension : 0.0;
         return ValidateDimensionRange(value, min, MaxDimension, out errorMessage);
      }

      public bool ValidatePosition(double value, out string errorMessage)
      {
         return ValidateDimensionRange(value, MinPosition, MaxPosition, out errorMessage);
      }

      private bool ValidateDimensionRange(double value, double min, double max, out string errorMessage)
      {
         var validator = new GenericRangeValidator(min, max, true, true);
         var curAttr = project.Model.Units.GeometryDimension;
         // The value is checked with the formatter and unit symbol of the selected geometry unit,
         // and the result's message is handed back through errorMessage.
         var result = validator.Validate(curAttr.UnitValueFormatter, value, curAttr.SelectedUnit.UnitSymbol.Symbol);
         errorMessage = result.ErrorMessage;
         return result.IsValid;
      }

      private bool BeUnique(string label)
      {
         // Uses the same uniqueness rule as the other definition validators: the OriginalInstance
         // entry is skipped by reference, and labels are compared case-sensitively.
         var models = project.Model.SlabDefinitions.Where(item => !ReferenceEquals(item, OriginalInstance)).ToList();
         bool isUnique = models.All(item => item.Label != label);
         return isUnique;
      }
      
      private void BeInRange(double value, CustomContext context)
      {
         MatsModelAttributes unitAttributes = project.Model.Units;
         if (context.PropertyName == "Thickness")
         {
            ValidationResult result = unitAttributes.SlabThickness.Validate(value);
            if (!result.IsValid)
            {
               context.AddFailure(result.ErrorMessage);
            }
         }
      }
   }
}
