/*
 * Validates a column grid row before it is accepted into the project: the label must be non-blank
 * and not shared by another column definition, and the two dimensions are checked against the unit
 * attributes of the project model. The constructor registers the rules once, and every rule reads
 * the project captured there. CreateInstance builds a fresh validator over the same project.
 */
using System;
using System.Linq;
using FluentValidation;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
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
   internal sealed class ColumnValidator : FluentValidator<IColumnDefinitionGridRow>, IColumnValidator
   {
      #region Attributes

      private readonly IProjectContext project;

      #endregion

      #region Constructor

      public ColumnValidator(IProjectContext project)
      {
         // A null project is refused up front because every rule reads project.Model when the rule
         // runs, not when it is registered.
         if (project == null) { throw new ArgumentNullException(nameof(project)); }
         this.project = project;

         RuleFor(column => column.Label).Must(label => !String.IsNullOrWhiteSpace(label)).WithMessage(Strings.StringValueCannotBeNullOrEmpty);
         RuleFor(column => column.Label).Must(BeUnique).WithMessage(Strings.StringLabelIsNotUnique);
         // XDimension and YDimension share BeInRange, which tells them apart by the property name
         // FluentValidation puts on the context.
         RuleFor(column => column.XDimension).Custom((value, context) => { BeInRange(project, value, context); });
         RuleFor(column => column.YDimension).Custom((value, context) => { BeInRange(project, value, context); });
      }
      #endregion

      public override API.IValidator CreateInstance()
      {
         return new ColumnValidator(project);
      }

      internal static void BeInRange(IProjectContext project, double value, CustomContext context)
      {
         MatsModelAttributes unitAttributes = project.Model.Units;

         // The literal must equal the property name; after a rename neither branch matches and the
         // value passes unchecked.
         if (context.PropertyName == "XDimension")
         {
            // The validated object is a column grid row or a column geometry; both carry the type.
            var objectToValidate = context.ParentContext.InstanceToValidate;
            // An object that is neither type throws InvalidCastException, and only rectangular
            // columns get their X dimension checked.
            var type = objectToValidate is IColumnDefinitionGridRow row ? row.Type : ((IColumnGeometry)objectToValidate).Type;
            if (type == ColumnType.Rectangle)
            {
               ValidationResult result = unitAttributes.ColumnXDim.Validate(value);
               if (!result.IsValid)
               {
                  context.AddFailure(result.ErrorMessage);
               }
            }
         }

         if (context.PropertyName == "YDimension")
         {
            ValidationResult result = unitAttributes.ColumnYDim.Validate(value);
            if (!result.IsValid)
            {
               context.AddFailure(result.ErrorMessage);
            }
         }
      }

      private bool BeUnique(IColumnDefinitionGridRow row, string label)
      {
         // Drops the entry that is reference-equal to OriginalInstance and compares labels
         // case-sensitively: with stored labels C1 and C2, and OriginalInstance being the C1
         // entry, C1 passes, C2 fails and c2 passes.
         var models = project.Model.ColumnDefinitions.Where(item => !ReferenceEquals(item, OriginalInstance)).ToList();
         bool isUnique = models.All(item => item.Label != label);
         return isUnique;
      }
   }
}
