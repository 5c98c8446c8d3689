/*
 * Builds a project's load combinations from design-code factor tables. Each factor set becomes
 * combinations whose Dead, Live, Snow and Soil coefficients come straight from the set, while Wind
 * and EQ cases are expanded one case at a time and repeated with reversed sign. Generate drives
 * the pass, using addSuffix and createLoadCombination for each factor set. It then runs
 * RemoveSimilarEntries, removeEmptyEntries and RelabelEntries on the collected list in that order,
 * so only surviving combinations are numbered. The Service and Ultimate entry points only choose
 * the table level and the label prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.ModelMapping;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.AppManager.Mats.Projects
{
    public sealed class LoadCombinationsCalculator
    {
        /// <summary>
        /// Fetches the service-level factor sets for the design code and labels results with prefix
        /// S; GenerateUltimateCombinations does the same with the ultimate level and prefix U.
        /// </summary>
        public IList<LoadCombinationDefinition> GenerateServiceCombinations(IList<LoadCaseDefinition> loadCases, DesignCodeId designCode)
        {
            var combinationFactors = LoadCombinationTables.GetLoadCombinationFactors(designCode, LoadCombinationLevel.Service);
            return Generate(LoadCombinationLevel.Service, loadCases, combinationFactors, "S");
        }

        public IList<LoadCombinationDefinition> GenerateUltimateCombinations(IList<LoadCaseDefinition> loadCases, DesignCodeId designCode)
        {
            var combinationFactors = LoadCombinationTables.GetLoadCombinationFactors(designCode, LoadCombinationLevel.Ultimate);
            return Generate(LoadCombinationLevel.Ultimate, loadCases, combinationFactors, "U");
        }

        public IList<LoadCombinationDefinition> Generate(LoadCombinationLevel level, IList<LoadCaseDefinition> loadCases, IList<LoadCombinationFactors> combinationFactorsList, string labelPrefix)
        {
            // True when at least one project load case has type t; a factor set with primary types
            // is used only if every one of them passes.
            bool CheckLoadCaseTypeHasLoads(LoadCaseType t)
            {
                return loadCases.Any(l => l.LoadCaseType == t);
            }


            var result = new List<LoadCombinationDefinition>();

            var signChangeLoadCaseTypes = new[] {LoadCaseType.Wind, LoadCaseType.EQ};
            var multiLoadCaseTypes = new[] {LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Snow, LoadCaseType.Soil};

            // Factor sets with a negative Wind or EQ factor are taken out and not generated; the
            // sign-reversed variants come from addSuffix applied to each remaining set instead.
            var scCombinationFactorsList = combinationFactorsList
                .Where(f => (f.HasFactor(LoadCaseType.EQ) && f.GetFactor(LoadCaseType.EQ) < 0) || (f.HasFactor(LoadCaseType.Wind) && f.GetFactor(LoadCaseType.Wind) < 0))
                .ToList();

            combinationFactorsList = combinationFactorsList
                .Except(scCombinationFactorsList)
                .ToList();

            foreach (var combinationFactors in combinationFactorsList)
            {
                if (combinationFactors.PrimaryLoadCaseTypes.Any())
                {
                    // skip these combinations if one or more of the required load cases is not listed in the current project load cases
                    if (!combinationFactors.PrimaryLoadCaseTypes.All(CheckLoadCaseTypeHasLoads))
                        continue;
                }

                var comboFactors = addSuffix(combinationFactors);

                var variations = new List<List<LoadCombinationDefinition>>();
                foreach (var cf in comboFactors)
                {
                    // generate initial load combinations, in the form of a cartesian product
                    List<LoadCombinationDefinition> cartesian = new List<LoadCombinationDefinition>();
                    // The seed is built from combinationFactors, not cf, which is harmless because
                    // the two differ only in Wind and EQ, and those start at zero and are filled
                    // below. The seed has an entry for every load case, which the First lookups
                    // below rely on.
                    cartesian.Add(createLoadCombination(level, loadCases, multiLoadCaseTypes, combinationFactors));

                    foreach (var loadCaseType in signChangeLoadCaseTypes)
                    {
                        var relevantLoadCaseDefinitions = loadCases.Where(lc => lc.LoadCaseType == loadCaseType).ToList();
                        // With several cases of one type, each existing combination is split so
                        // that only one of those cases is active per copy. For example, two Wind
                        // and three EQ cases turn one seed into 2 and then 6 combinations, ordered
                        // W1E1, W1E2, W1E3, W2E1, W2E2, W2E3.
                        if (relevantLoadCaseDefinitions.Count > 1 && cf.HasFactor(loadCaseType))
                        {
                            for (int i = cartesian.Count - 1; i >= 0; i--) // iterate backwards to prevent new items from being included
                            {
                                List<LoadCombinationDefinition> newLoadCombinations = Enumerable.Range(0, relevantLoadCaseDefinitions.Count).Select(j => cartesian[i].Clone()).ToList();
                                for (int j = 0; j < relevantLoadCaseDefinitions.Count; j++) // this gives us our alternating
                                {
                                    var relevantLoadCase = relevantLoadCaseDefinitions[j];
                                    // Only case j gets the factor in copy j; the other cases of
                                    // this type keep the zero from the seed.
                                    newLoadCombinations[j].LoadCaseCoefficients.First(c => c.LoadCase == relevantLoadCase.Case).Coefficient = cf.GetFactor(relevantLoadCase.LoadCaseType);
                                }

                                // save new combinations where current one is, and remove it
                                cartesian.RemoveAt(i);
                                cartesian.InsertRange(i, newLoadCombinations);
                            }
                        }
                        else
                        {
                            // With zero or one case of this type, or when cf has no factor for it,
                            // every such case gets the factor in every combination and the count
                            // stays the same.
                            foreach (var tempLoadCombination in cartesian)
                            {
                                foreach (var relevantLoadCase in relevantLoadCaseDefinitions)
                                {
                                    tempLoadCombination.LoadCaseCoefficients.First(c => c.LoadCase == relevantLoadCase.Case).Coefficient = cf.GetFactor(relevantLoadCase.LoadCaseType);
                                }
                            }
                        }
                    }

                    variations.Add(cartesian);
                }

                // convert from list of list of load cases to just list of load cases
                for (int i = 0, n = variations[0].Count; i < n; i++)
                {
                    // Interleaves by index, so each combination from f is followed by its
                    // sign-reversed counterpart from the clone: f1, g1, f2, g2 and so on. The loop
                    // length is taken from the first variation.
                    foreach (var variation in variations)
                    {
                        result.Add(variation[i]);
                    }
                }
            }


            // Duplicates go first; for example, when a set has no Wind or EQ factor, the reversed
            // copy equals the original and is dropped. Then all-zero combinations are removed, and
            // the rest are numbered in order.
            RemoveSimilarEntries(result);
            removeEmptyEntries(result);
            RelabelEntries(labelPrefix, result);
            return result;
        }

        private static void RelabelEntries(string labelPrefix, List<LoadCombinationDefinition> result)
        {
            var labels = new List<string>();
            foreach (var loadCombinationDefinition in result)
            {
                // labels holds the labels already given in this pass, so each call yields a label
                // not yet used; this replaces the placeholder "1" set in createLoadCombination.
                var label = UniquenessHelper.GetNextLabel(labels, labelPrefix);
                loadCombinationDefinition.Label = label;
                labels.Add(label);
            }
        }

        private static void removeEmptyEntries(List<LoadCombinationDefinition> entries)
        {
            // this handles situations where we have key in combination factors, but it doesnt apply to anything in the specific project - so even coefficient will not be in the combination
            var idx = entries.Count - 1;
            while (idx >= 0)
            {
                // Coefficients within 0.001 of zero count as zero; an entry is removed only when
                // all of its coefficients do.
                if (entries[idx].LoadCaseCoefficients.All(lcc => Math.Abs(lcc.Coefficient) <= 0.001))
                {
                    entries.RemoveAt(idx);
                }

                idx--;
            }
        }

        private static void RemoveSimilarEntries(List<LoadCombinationDefinition> entries)
        {
            var idx = entries.Count - 1;
            while (idx >= 0)
            {
                // here it works backwards
                var entryToCheck = entries[idx];
                // An entry is compared only with those before it, so the earliest of an equivalent
                // group is kept. Walking from the end means a RemoveAt never shifts an index still
                // to be visited.
                for (int i = 0; i < idx; i++)
                {
                    if (entries[i].IsEquivalentTo(entryToCheck))
                    {
                        entries.RemoveAt(idx);
                        break;
                    }
                }

                idx--;
            }
        }

        private static LoadCombinationDefinition createLoadCombination(LoadCombinationLevel level, IList<LoadCaseDefinition> loadCases, LoadCaseType[] multiLoadCaseTypes, LoadCombinationFactors cf)
        {
            var coefficients = new List<LoadCaseCoefficient>();
            foreach (var lcd in loadCases)
            {
                double coefficient = 0.0;
                // Any type outside multiLoadCaseTypes, Wind and EQ among them, starts at 0.0 and
                // is set later by Generate.
                if (multiLoadCaseTypes.Contains(lcd.LoadCaseType))
                {
                    coefficient = cf.GetFactor(lcd.LoadCaseType);
                }

                coefficients.Add(new LoadCaseCoefficient(lcd.Case, coefficient));
            }

            return new LoadCombinationDefinition("1", level, coefficients);
        }

        /// <summary>
        /// Returns f followed by a clone with each Wind and EQ factor negated, so 1.4 becomes -1.4;
        /// all other factors are left unchanged.
        /// </summary>
        private List<LoadCombinationFactors> addSuffix(LoadCombinationFactors f)
        {
            // returns the factors as given and a copy with the wind and EQ factors reversed
            var result = new List<LoadCombinationFactors>();
            result.Add(f);
            var g = f.Clone();
            foreach (var caseType in g.CaseTypes)
            {
                if (caseType == LoadCaseType.Wind || caseType == LoadCaseType.EQ)
                {
                    g.SetFactor(caseType, -1.0 * g.GetFactor(caseType));
                }
            }
            

            result.Add(g);
            return result;
        }
    }
}
