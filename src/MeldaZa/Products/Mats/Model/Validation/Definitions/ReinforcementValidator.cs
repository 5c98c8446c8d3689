/*
 * Validates a reinforcement definition: the label must be non-blank and unique among the
 * reinforcement definitions of the project model. Yield strength and Young's modulus must satisfy
 * the matching unit attributes of the model. The constructor registers the rules against the
 * captured project, and CreateInstance repeats that over the same project.
 */
using System;
using System.Linq;
using FluentValidation;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using MeldaZa.CoreAssets.Units.Validation;
using FluentValidation.Validators;

namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
   internal sealed class ReinforcementValidator : FluentValidator<IReinforcementDefinitionModel>, IReinforcementValidator
   {
      #region Attributes

      private readonly IProjectContext project;

      #endregion

      #region Constructor

      public ReinforcementValidator(IProjectContext project)
      {
         if (project == null) { throw new ArgumentNullException(nameof(project)); }
         this.project = project;

         RuleFor(reinforcement => reinforcement.Label).Must(label => !String.IsNullOrWhiteSpace(label)).WithMessage(Strings.StringValueCannotBeNullOrEmpty);
         // Must(BeUnique) passes only the label value, so the one-argument overload of BeUnique is
         // used here.
         RuleFor(reinforcement => reinforcement.Label).Must(BeUnique).WithMessage(Strings.StringLabelIsNotUnique);
         RuleFor(reinforcement => reinforcement.YieldStrength).Custom((value, context) => { BeInRange(value, context); });
         RuleFor(reinforcement => reinforcement.YoungModulus).Custom((value, context) => { BeInRange(value, context); });
      }
      #endregion

      public override API.IValidator CreateInstance()
      {
         return new ReinforcementValidator(project);
      }


      private bool BeUnique(string label)
      {
         // OriginalInstance is left out by reference, and labels are compared case-sensitively;
         // with stored labels R1 and R2, a label of R2 fails unless the R2 entry is
         // OriginalInstance.
         var models = project.Model.ReinforcementDefinitions.Where(item => !ReferenceEquals(item, OriginalInstance)).ToList();
         bool isUnique = models.All(item => item.Label != label);
         return isUnique;
      }
      
      private void BeInRange(double value, CustomContext context)
      {
         MatsModelAttributes unitAttributes = project.Model.Units;
         // Branches on the property name FluentValidation gives the context, so the literals must
         // match YieldStrength and YoungModulus exactly; a failed unit check adds its own error
         // message as the failure.
         if (context.PropertyName == "YieldStrength")
         {
            ValidationResult result = unitAttributes.ReinforcementYieldStrength.Validate(value);
            if (!result.IsValid)
            {
               context.AddFailure(result.ErrorMessage);
            }
         }
         if (context.PropertyName == "YoungModulus")
         {
            ValidationResult result = unitAttributes.ReinforcementYoungModulus.Validate(value);
            if (!result.IsValid)
            {
               context.AddFailure(result.ErrorMessage);
            }
         }
      }
   }
}
