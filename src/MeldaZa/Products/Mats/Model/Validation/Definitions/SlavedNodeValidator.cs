/*
 * Validates a slaved node grid row by checking only its label. The label must not be null, empty
 * or whitespace, and no slaved node definition in the project model other than OriginalInstance
 * may already carry it.
 */
using System;
using System.Linq;
using FluentValidation;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;

namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
   internal sealed class SlavedNodeValidator : FluentValidator<ISlavedNodeDefinitionGridRow>, ISlavedNodeValidator
   {
      #region Attributes

      private readonly IProjectContext project;

      #endregion

      #region Constructor

      public SlavedNodeValidator(IProjectContext project)
      {
         if (project == null) { throw new ArgumentNullException(nameof(project)); }
         this.project = project;

         RuleFor(slavedNode => slavedNode.Label).Must(label => !String.IsNullOrWhiteSpace(label)).WithMessage(Strings.StringValueCannotBeNullOrEmpty);
         RuleFor(slavedNode => slavedNode.Label).Must(BeUnique).WithMessage(Strings.StringLabelIsNotUnique);
      }
      #endregion

      public override API.IValidator CreateInstance()
      {
         // The new validator shares the project reference, so it checks against the definitions of
         // the same project.
         return new SlavedNodeValidator(project);
      }

      private bool BeUnique(string label)
      {
         // When no other definitions remain, All returns true on the empty list, so any label
         // passes.
         var models = project.Model.SlavedNodeDefinitions.Where(item => !ReferenceEquals(item, OriginalInstance)).ToList();
         bool isUnique = models.All(item => item.Label != label);
         return isUnique;
      }
   }
}
