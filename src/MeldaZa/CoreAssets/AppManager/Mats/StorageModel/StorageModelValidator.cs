using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel
{
    /// <summary>
    /// Checks a storage model before it is loaded or analysed. The capacity
    /// limits and the slab references of shapes are always checked; unique definition labels are
    /// skipped when importing, since the import builds the labels itself.
    /// </summary>
    public sealed class StorageModelValidator : AbstractValidator<MainStorageModel>
    {
        public StorageModelValidator(IMatsLimits matsLimits)
        {
            Include(new MatsCapacityValidator(matsLimits));

            RuleForEach(x => x.Shapes)
                .Must((model, shape) => model.SlabDefinitions.Any(slab => slab.Label == shape.SlabLabel))
                .WithMessage((model, shape) => Strings.StringNoSlabDefinitionWithLabel0.FormatText(shape.SlabLabel));

            When(x => !SkipRulesNotRelatedToImporting, () =>
            {
                RuleFor(x => x.SlabDefinitions).Must(a => BeUnique(a.Select(d => d.Label))).WithMessage(Strings.StringLabelIsNotUnique);
                RuleFor(x => x.SoilDefinitions).Must(a => BeUnique(a.Select(d => d.Label))).WithMessage(Strings.StringLabelIsNotUnique);
                RuleFor(x => x.ConcreteDefinitions).Must(a => BeUnique(a.Select(d => d.Label))).WithMessage(Strings.StringLabelIsNotUnique);
                RuleFor(x => x.LoadCaseDefinitions).Must(a => BeUnique(a.Select(d => d.Case))).WithMessage(Strings.StringLabelIsNotUnique);
            });
        }

        /// <summary>
        /// Set by readers of legacy files, whose definitions are generated rather than entered.
        /// </summary>
        public bool SkipRulesNotRelatedToImporting { get; set; }

        private static bool BeUnique(IEnumerable<string> labels)
        {
            var list = labels.ToList();
            return list.Distinct().Count() == list.Count;
        }
    }
}
