using System;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel
{
    /// <summary>
    /// Compares definition labels and load case letters, and keeps load combinations in step with
    /// the load cases after an import.
    /// </summary>
    public static class LabelComparer
    {
        /// <summary>
        /// Labels are equal when they match after trimming; null counts as empty.
        /// </summary>
        public static bool AreEqual(string first, string second) => Compare(first, second, StringComparison.Ordinal);

        public static bool AreEqualIgnoreCase(string first, string second) => Compare(first, second, StringComparison.OrdinalIgnoreCase);

        public static bool AreLabelsEqual(string first, string second) => AreEqual(first, second);

        /// <summary>
        /// After a loads import: every combination gets one coefficient per defined load case, in
        /// case order; coefficients of cases that no longer exist are dropped, new cases get 0.
        /// </summary>
        public static void FixLoadData(MainStorageModel model) => AlignCombinations(model);

        /// <summary>
        /// After a combinations import, the same alignment with the load cases as FixLoadData.
        /// </summary>
        public static void NotifyLoadCombinationDefinitionsChanged(MainStorageModel model) => AlignCombinations(model);

        private static bool Compare(string first, string second, StringComparison comparison) =>
            string.Equals((first ?? string.Empty).Trim(), (second ?? string.Empty).Trim(), comparison);

        private static void AlignCombinations(MainStorageModel model)
        {
            var cases = model.LoadCaseDefinitions.Select(lc => lc.Case).OrderBy(c => c, StringComparer.Ordinal).ToList();
            foreach (var combination in model.ServiceLoadCombinationDefinitions.Concat(model.UltimateLoadCombinationDefinitions))
            {
                var aligned = cases.Select(c => combination.LoadCaseCoefficients.FirstOrDefault(k => AreEqual(k.LoadCase, c)) ?? new LoadCaseCoefficient(c, 0d)).ToList();
                combination.LoadCaseCoefficients.Clear();
                combination.LoadCaseCoefficients.AddRange(aligned);
            }
        }
    }
}
