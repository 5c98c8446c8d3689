/*
 * Helpers for item labels: fetching a label by its 1-based position, and producing the next
 * grid-line label after a set of existing ones. Each GetNextGridLabel overload reduces its order
 * type to a numerical flag. It then takes the index one past the highest label already in use and
 * writes it either as a decimal number or in Excel-column-style letters.
 */
using Base;
using DefinitionMapping;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy
{
    public static class AssignmentsHelper
    {

        #region internal extension methods

        internal static string GetLabel<T>(this IList<T> entities, int oneBasedId) where T : ILabeledDefinition
        {
            // Zero or negative ids give null. Id 1 maps to entities[0], and an id past the end
            // also gives null, for example id 4 on a list of 3.
            if (oneBasedId <= 0)
            {
                return null;
            }

            oneBasedId--;

            if (oneBasedId < entities.Count)
            {
                return entities[oneBasedId].Label;
            }

            return null;
        }

        internal static string GetNextGridLabel(IList<string> existingLabels, GridAxis orderType)
        {
            if (existingLabels == null)
            {
                throw new ArgumentNullException(nameof(existingLabels));
            }

            // GridAxis.Letter, or any other value, selects letters.
            var isNumerical = orderType == GridAxis.Numerical;

            return GetNextGridLabel(existingLabels, isNumerical);
        }
        #endregion

        public static string GetNextGridLabel(IList<string> existingLabels, LabelOrderAndType orderType)
        {
            // Both numerical orders count as numerical. Every other order uses letters.
            var isNumerical = orderType == LabelOrderAndType.NumericalAscending || orderType == LabelOrderAndType.NumericalDescending;
            return GetNextGridLabel(existingLabels, isNumerical);
        }

        public static string GetNextGridLabel(IList<string> existingLabels, bool isNumerical)
        {
            var idxToUse = MyGetIndexToUseForGrid(existingLabels, isNumerical);

            if (!isNumerical)
            {
                return UniquenessHelper.GetLabelFormattedLikeExcelColumn(idxToUse);
            }

            return idxToUse.ToString(CultureInfo.InvariantCulture);
        }

        private static int MyGetIndexToUseForGrid(IList<string> existingLabels, bool isNumerical)
        {
            var existingIndexes = new List<int>();

            if (isNumerical)
            {
                foreach (var label in existingLabels)
                {
                    // Labels that do not parse as invariant-culture integers are ignored, so
                    // {"1","3","x"} gives 4.
                    if (int.TryParse(label, NumberStyles.Integer, CultureInfo.InvariantCulture, out var existingIndex))
                    {
                        existingIndexes.Add(existingIndex);
                    }
                }
            }
            else
            {
                foreach (var label in existingLabels)
                {
                    if (!string.IsNullOrWhiteSpace(label))
                    {
                        // A non-blank label with any character that is not uppercase, such as
                        // "a1", is skipped. Null or blank labels are not skipped and still reach
                        // the conversion below.
                        if (label.ToCharArray().Any(x => !char.IsUpper(x)))
                        {
                            continue;
                        }
                    }

                    existingIndexes.Add(UniquenessHelper.GetNumberFromLabelFormattedLikeExcelColumn(label));
                }
            }

            // Empty input, or input where no label is usable, starts at index 1.
            if (existingIndexes.Any())
            {
                return existingIndexes.Max() + 1;
            }

            return 1;
        }
    }
}

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy
{
    /// <summary>
    /// How the grid lines along one axis are labelled, numbers or letters.
    /// </summary>
    internal enum GridAxis
    {
        Numerical,
        Letter
    }
}
