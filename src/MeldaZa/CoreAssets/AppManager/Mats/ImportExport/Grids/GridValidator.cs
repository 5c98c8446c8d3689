/*
 * Validates a list of grid lines before import, checking horizontal and vertical lines separately.
 * For each direction it requires unique non-empty labels, no two lines at nearly the same
 * location, and no more lines than the limit from IMatsLimits. Each check is a FluentValidation
 * rule over the lines of that direction.
 */
using FluentValidation;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Grids
{
    public sealed class GridValidator : AbstractValidator<List<GridLine>>
    {
        private readonly IMatsLimits matsLimits;

        public GridValidator(IMatsLimits matsLimits)
        {
            this.matsLimits = matsLimits;

            AddSameLocationGridLineRule(GetHorizontalLines);
            AddSameLocationGridLineRule(GetVerticalLines);
        }

        public int MaximumGridLinesInSingleDirection => matsLimits.GridLinesPerDirection;

        private void AddSameLocationGridLineRule(System.Func<IEnumerable<GridLine>, IEnumerable<GridLine>> linesInDirectionProvider)
        {
            // Each rule recomputes the direction filter from the whole list, so a horizontal and a
            // vertical line may share a label or a location.
            RuleFor(gridLines => linesInDirectionProvider(gridLines))
                .Must(lines => !AreThereDuplicateLabels(lines))
                .WithMessage(Strings.StringGridWithThisLabelAlreadyExists);

            RuleFor(gridLines => linesInDirectionProvider(gridLines))
                .Must(lines => !AreThereDuplicateLocations(lines))
                .WithMessage(Strings.StringOtherGridlineAlreadyExistsAtTheSpecifiedLocation);

            RuleFor(gridLines => linesInDirectionProvider(gridLines))
                .Must(AmountIsInLimits)
                .WithMessage(Strings.StringCannotImportMoreThanXGridLinesInSingleDirection.FormatText(MaximumGridLinesInSingleDirection));
        }

        private bool AreThereDuplicateLocations(IEnumerable<GridLine> lines)
        {
            // The check is pairwise and quadratic in the number of lines; it stops at the first
            // line that has a near neighbour among the others.
            foreach (var gg in lines)
            {
                if (lines.Where(g => g != gg).Any(g => XandYPointsEqual(gg.Location, g.Location)))
                {
                    return true;
                }
            }

            return false;
        }

        private bool AreThereDuplicateLabels(IEnumerable<GridLine> lines)
        {
            foreach (var gg in lines)
            {
                // Lines with null or empty labels are skipped, so several unlabelled lines pass.
                // Labels are compared case-sensitively and ordinally.
                if (!string.IsNullOrEmpty(gg.Label) && lines.Where(g => g != gg).Any(g => string.Equals(gg.Label, g.Label)))
                {
                    return true;
                }
            }

            return false;
        }

        private bool AmountIsInLimits(IEnumerable<GridLine> lines)
        {
            return lines.Count() <= MaximumGridLinesInSingleDirection;
        }

        private IEnumerable<GridLine> GetHorizontalLines(IEnumerable<GridLine> gridLines) => gridLines.Where(l => l.IsHorizontal);

        private IEnumerable<GridLine> GetVerticalLines(IEnumerable<GridLine> gridLines) => gridLines.Where(l => !l.IsHorizontal);

        /// <summary>
        /// Locations are compared through PointsConverter.IsNear rather than with ==.
        /// </summary>
        private bool XandYPointsEqual(double a, double b) => PointsConverter.IsNear(a, b);
    }
}
