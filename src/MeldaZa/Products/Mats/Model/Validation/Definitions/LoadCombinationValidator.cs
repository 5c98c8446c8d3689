/*
 * Validates load combination rows: the label must not be blank and must be unique among the
 * project model's definitions of the same level, service or ultimate, excluding OriginalInstance.
 */
namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
  using System;
  using System.Linq;
  using CoreAssets.Localizer;
  using Entities;
  using Entities.API;
  using Mats.Core.API;
  using API;
  using Core;
  using FluentValidation;
  using FluentValidation.Validators;

  internal sealed class LoadCombinationValidator : FluentValidator<ILoadCombinationDefinitionGridRow>, ILoadCombinationValidator
  {
    private readonly IProjectContext project;

    public LoadCombinationValidator(IProjectContext project)
    {
      this.project = project ?? throw new ArgumentNullException(nameof(project));
      
      this.RuleFor(loadCombination => loadCombination.Label)
        .Must(label => !string.IsNullOrWhiteSpace(label))
        .WithMessage(CoreAssets.Localizer.Strings.StringValueCannotBeNullOrEmpty);

      // Custom is used so the check can read the whole row through the context and choose the list
      // to search from the row's level.
      this.RuleFor(loadCombination => loadCombination.Label)
         .Custom(this.BeUnique);

    }
    public override API.IValidator CreateInstance()
    {
      return new LoadCombinationValidator(this.project);
    }

   private void BeUnique(string label, CustomContext context)
    {
      bool isUnique = false;
      var loadCombination = (ILoadCombinationDefinitionGridRow)context.ParentContext.InstanceToValidate;
      // Service rows are checked against service definitions; any other level falls through to the
      // ultimate list.
      if (loadCombination.LoadCombinationLevel == CoreAssets.AppManager.Mats.StorageModel.Entities.LoadCombinationLevel.Service)
      {
        var modelSet = this.project.Model.ServiceLoadCombinationDefinitions.Where(item => item != this.OriginalInstance)
          .ToList();

        isUnique = modelSet.All(item => item.Label != label);
      }
      else
      {
        var modelSet = this.project.Model.UltimateLoadCombinationDefinitions.Where(item => item != this.OriginalInstance)
          .ToList();

        isUnique = modelSet.All(item => item.Label != label);
      }

      // Both label rules run independently, so a blank label is also checked for uniqueness.
      if(!isUnique)
      context.AddFailure(CoreAssets.Localizer.Strings.StringLabelIsNotUnique);
    }
  }
}
