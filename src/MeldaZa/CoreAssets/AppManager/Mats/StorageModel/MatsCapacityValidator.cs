/*
 * Validates a MainStorageModel against size limits supplied by an injected IMatsLimits, using
 * FluentValidation rules declared once in the constructor. Each rule counts the items in one
 * collection of the model and compares the count with one limit, and failures carry a localized
 * message with that limit formatted in. The limits are read inside the rule lambdas, so their
 * values are taken when validation runs rather than when the validator is built.
 */
using System.Linq;
using FluentValidation;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel
{
    public sealed class MatsCapacityValidator : AbstractValidator<MainStorageModel>
    {
        /// <summary>
        /// Captured by every rule and message lambda below; nothing reads it outside them.
        /// </summary>
        private readonly IMatsLimits limits;

        /// <summary>
        /// The argument is not checked here; it is first used when a validation call evaluates the
        /// rules.
        /// </summary>
        public MatsCapacityValidator(IMatsLimits matsLimits)
        {
            this.limits = matsLimits;

            // Grid lines are split by IsHorizontal, so every line not flagged horizontal counts as
            // vertical. Each direction is checked against the same per-direction limit: with a
            // limit of 10, 12 vertical and 3 horizontal lines fail this rule and pass the next.
            this.RuleFor(x => x.GridLines)
                .Must(a => a.Count(g => !g.IsHorizontal)
                        <= this.limits.GridLinesPerDirection)
                .WithMessage(x => Strings.StringNoOfVerticalGridLinesShouldBeLessOrEqualToX.FormatText(this.limits.GridLinesPerDirection));

            // A separate rule, so each direction reports its own message and both can fail
            // together.
            this.RuleFor(x => x.GridLines)
                .Must(a => a.Count(g => g.IsHorizontal)
                    <= this.limits.GridLinesPerDirection)
                .WithMessage(x => Strings.StringNoOfHorizontalGridLinesShouldBeLessOrEqualToX.FormatText(this.limits.GridLinesPerDirection));

            // The comparison is inclusive: with a limit of 5, five slab definitions pass and six
            // fail. The definition rules that follow work the same way.
            this.RuleFor(x => x.SlabDefinitions)
                .Must(a => a.Count <= this.limits.SlabDefinitions)
                .WithMessage(x => Strings.StringNoOfSlabDefinitionsShouldBeLessOrEqualToX.FormatText(this.limits.SlabDefinitions));

            this.RuleFor(x => x.ColumnDefinitions)
                .Must(a => a.Count <= this.limits.ColumnDefinitions)
                .WithMessage(x => Strings.StringNoOfColumnDefinitionsShouldBeLessOrEqualToX.FormatText(this.limits.ColumnDefinitions));

            this.RuleFor(x => x.PileDefinitions)
                .Must(a => a.Count <= this.limits.PileDefinitions)
                .WithMessage(x => Strings.StringNoOfPileDefinitionsShouldBeLessOrEqualToX.FormatText(this.limits.PileDefinitions));

            this.RuleFor(x => x.SoilDefinitions)
                .Must(a => a.Count <= this.limits.SoilDefinitions)
                .WithMessage(x => Strings.StringNoOfSoilDefinitionsShouldBeLessOrEqualToX.FormatText(this.limits.SoilDefinitions));

            this.RuleFor(x => x.ConcreteDefinitions)
                .Must(a => a.Count <= this.limits.ConcreteDefinitions)
                .WithMessage(x => Strings.StringNoOfConcreteDefinitionsShouldBeLessOrEqualToX.FormatText(this.limits.ConcreteDefinitions));

            this.RuleFor(x => x.ReinforcementDefinitions)
                .Must(a => a.Count <= this.limits.ReinforcementDefinitions)
                .WithMessage(x => Strings.StringNoOfReinforcementDefinitionsShouldBeLessOrEqualToX.FormatText(this.limits.ReinforcementDefinitions));

            this.RuleFor(x => x.DesignParametersDefinitions)
                .Must(a => a.Count <= this.limits.DesignParameterDefinitions)
                .WithMessage(x => Strings.StringNoOfDesignParameterDefinitionsShouldBeLessOrEqualToX.FormatText(this.limits.DesignParameterDefinitions));

            this.RuleFor(x => x.NodalSpringDefinitions)
                .Must(a => a.Count <= this.limits.NodalSpringDefinitions)
                .WithMessage(x => Strings.StringNoOfNodalSpringDefinitionsShouldBeLessOrEqualToX.FormatText(this.limits.NodalSpringDefinitions));

            this.RuleFor(x => x.SlavedNodeDefinitions)
                .Must(a => a.Count <= this.limits.SlavedNodesDefinitions)
                .WithMessage(x => Strings.StringNoOfSlavedNodeDefinitionsShouldBeLessOrEqualToX.FormatText(this.limits.SlavedNodesDefinitions));

            this.RuleFor(x => x.LoadCaseDefinitions)
                .Must(a => a.Count <= this.limits.LoadCases)
                .WithMessage(x => Strings.StringNoOfLoadCaseDefinitionsShouldBeLessOrEqualToX.FormatText(this.limits.LoadCases));

            // The rule targets the whole model because it sums two collections. With a limit of
            // 50, 30 service and 25 ultimate combinations fail, even though each count alone is
            // under the limit.
            this.RuleFor(x => x)
                 .Must(a => a.ServiceLoadCombinationDefinitions.Count
                    + a.UltimateLoadCombinationDefinitions.Count <= this.limits.TotalLoadCombinations)
                     .WithMessage(x => Strings.StringTotalNoOfLoadCombinationsShouldBeLessOrEqualToX.FormatText(this.limits.TotalLoadCombinations));

            // Same inclusive count check, applied to all nodes in the model.
            this.RuleFor(x => x.Nodes)
                 .Must(a => a.Count <= this.limits.TotalNoOfNodes)
                     .WithMessage(x => Strings.StringTotalNoOfNodesShouldBeLessOrEqualToX.FormatText(this.limits.TotalNoOfNodes));
        }
    }
}
