/*
 * Checks a whole set of load combination definitions against two collection-level FluentValidation
 * rules: the set may hold at most 255 entries, and no two entries may share a label. Both rules
 * target the collection itself, so each gives at most one error for the whole set rather than one
 * per entry. The private methods are the predicates those rules call.
 */
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.LoadCombinations
{
    /// <summary>
    /// Validation logic fo the collection of <see cref="LoadCombinationDefinition"/>
    /// </summary>
    internal sealed class LoadCombinationCollectionValidator : AbstractValidator<IEnumerable<LoadCombinationDefinition>>
    {
        #region Constructors

        public LoadCombinationCollectionValidator()
        {
            RuleFor(loadCombinations => loadCombinations)
                .Must(CombinationCountIsNotExceeded)
                .WithMessage(Strings.StringMaximumNumberOfLoadCombinationsExceeded);

            RuleFor(loadCombinations => loadCombinations)
                .Must(CombinationNamesAreUnique)
                .WithMessage(Strings.StringLabelIsNotUnique);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Getter for <see cref="MaximumNumberOfLoadCombinations"/>
        /// </summary>
        private int MaximumNumberOfLoadCombinations { get; } = 255;

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether combination count has not exceeded the maximum allowed number
        /// </summary>
        /// <param name="loadCombinations"></param>
        /// <returns></returns>
        private bool CombinationCountIsNotExceeded(IEnumerable<LoadCombinationDefinition> loadCombinations)
        {
            // Count() walks the whole sequence. With the limit of 255, a set of 255 passes and a
            // set of 256 fails.
            int definedNumberOfLoadCombinations = loadCombinations.Count();
            return definedNumberOfLoadCombinations <= MaximumNumberOfLoadCombinations;
        }

        /// <summary>
        /// Determines whether combination names are unique
        /// </summary>
        /// <param name="loadCombinations"></param>
        /// <returns></returns>
        private bool CombinationNamesAreUnique(IEnumerable<LoadCombinationDefinition> loadCombinations)
        {
            // Every entry is compared with every other entry, so the cost grows with the square of
            // the count. The loop stops at the first duplicate.
            foreach (LoadCombinationDefinition loadCombinationDefinition in loadCombinations)
            {
                LoadCombinationDefinition combinationDefinition = loadCombinationDefinition;
                // ReferenceEquals keeps an entry from matching itself. The static string.Equals is
                // ordinal and case-sensitive, so "A1" and "a1" are distinct, while two null labels
                // count as equal.
                if (loadCombinations.Any(lc =>
                    !ReferenceEquals(lc, combinationDefinition) && string.Equals(lc.Label, combinationDefinition.Label)))
                {
                    return false;
                }
            }

            // An empty set or a set with one entry always gets here and passes.
            return true;
        }

        #endregion
    }
}
