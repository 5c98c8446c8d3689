/*
 * Reads a COMBINATIONS block into the model: a self-weight flag line, then a service section and
 * an ultimate section. Each section is a count line followed by one line per combination holding a
 * label and one coefficient per load case. Coefficients map to the model's load cases by position,
 * and new lettered cases are appended when a line has more coefficients than there are cases. Any
 * failure while reading the sections removes the appended cases and rethrows. Only after both
 * sections succeed are the self-weight flags set and the model's combination lists replaced.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.LoadCombinationExport;
using FluentValidation;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.LoadCombinations
{
    public sealed class LoadCombinationImporter : ImportBase
    {
        private const string LoadCombinationsBlockName = "COMBINATIONS";
        /// <summary>
        /// Holds the coefficient count of the first combination read by this instance; -1 means
        /// none yet. It persists across the service and ultimate sections, so every combination in
        /// both must have the same count.
        /// </summary>
        private int countFromFirst = -1;
        
        private readonly LoadCombinationDefinitionValidator loadCombinationValidator = new LoadCombinationDefinitionValidator();
        private readonly LoadCombinationCollectionValidator loadCombinationCollectionValidator = new LoadCombinationCollectionValidator();

        private LoadCombinationDefinitionValidator LoadCombinationValidator => loadCombinationValidator;
        private LoadCombinationCollectionValidator LoadCombinationCollectionValidator => loadCombinationCollectionValidator;

        public void Import(DataReader reader, MainStorageModel model)
        {
            var serviceLoadCombinations = new List<LoadCombinationDefinition>();
            var ultimateLoadCombinations = new List<LoadCombinationDefinition>();
            
            reader.SeekKeyword(LoadCombinationsBlockName, true);

            // Only the value 1 turns self-weight on; any other integer turns it off.
            var selfWeightApplicationValue = reader.ReadInt() == 1;

            reader.ExpectEndOfLine();
            reader.AdvanceLine(true);

            // Remembered so the catch can cut the list back to its original length, undoing load
            // cases appended by either section.
            var loadCaseCountBeforeImport = model.LoadCaseDefinitions.Count;
            try
            {
                ImportLoadCombinations(reader, serviceLoadCombinations, model.LoadCaseDefinitions, LoadCombinationLevel.Service);
                ImportLoadCombinations(reader, ultimateLoadCombinations, model.LoadCaseDefinitions, LoadCombinationLevel.Ultimate);

                // Both sections must hold at least one combination. An empty one ends the import
                // with GenerationException, which the rollback below still handles.
                if (!serviceLoadCombinations.Any() || !ultimateLoadCombinations.Any()) throw new GenerationException();
            }
            catch
            {
                model.LoadCaseDefinitions.RemoveRange(loadCaseCountBeforeImport, model.LoadCaseDefinitions.Count - loadCaseCountBeforeImport);
                throw;
            }

            PopulateLoadCaseSelfWeight(model.LoadCaseDefinitions, selfWeightApplicationValue);

            PopulateLoadCombinationDefinitions(model, serviceLoadCombinations, ultimateLoadCombinations);
        }

        private void ImportLoadCombinations(DataReader reader, List<LoadCombinationDefinition> loadCombos, List<LoadCaseDefinition> definedLoadCases, LoadCombinationLevel loadCombinationLevel)
        {
            var numberOfLoadCombinations = reader.ReadInt();

            // Computed once per section from the cases defined at its start, then incremented as
            // cases are appended.
            var firstNewLoadCase = GetFirstNewLoadCase(definedLoadCases);

            if (numberOfLoadCombinations < 0)
            {
                throw new InvalidDataException(
                    Strings.StringLine01.FormatText(reader.GetLineNumber(), Strings.StringNumberOfLoadCombinationsShouldBeGreaterThanOrEqualToZero));
            }

            reader.ExpectEndOfLine();
            reader.AdvanceLine(true);

            for (int i = 0; i < numberOfLoadCombinations; i++)
            {
                var label = reader.ReadString();
                if (string.IsNullOrWhiteSpace(label))
                {
                    throw new InvalidDataException(Strings.StringLine0EmptyLoadCombinationLabel.FormatText(reader.GetLineNumber()).Dot());
                }

                var loadCaseCoefficients = new List<LoadCaseCoefficient>();

                var count = 0;
                // Reads coefficients until the line is exhausted. Example: with cases A and B
                // defined, the line 'C1 1.2 1.5 0.9' gives A=1.2 and B=1.5, and appends case C for
                // 0.9.
                while (reader.HasRemainingText())
                {
                    if (count >= definedLoadCases.Count)
                    {
                        definedLoadCases.Add(NewLoadCaseDefinition(firstNewLoadCase));
                        firstNewLoadCase++;
                    }

                    var coefficient = reader.ReadDouble();
                    var loadCaseCoefficient = new LoadCaseCoefficient(definedLoadCases[count].Case, coefficient);
                    loadCaseCoefficients.Add(loadCaseCoefficient);
                    count++;
                }

                var loadCombination = new LoadCombinationDefinition(label, loadCombinationLevel, loadCaseCoefficients);

                loadCombos.Add(loadCombination);

                if (countFromFirst == -1)
                {
                    countFromFirst = loadCaseCoefficients.Count;
                }
                else if (loadCaseCoefficients.Count != countFromFirst)
                {
                    throw new InvalidDataException(
                        Strings.StringLine01.FormatText(reader.GetLineNumber(), Strings.StringInconsistentAmountOfLoadCaseCoefficients));
                }

                // This check follows the consistency check, so an empty line after a non-empty
                // first one is reported as inconsistent rather than empty.
                if (loadCaseCoefficients.Count == 0)
                {
                    throw new InvalidDataException(Strings.StringLine01.FormatText(reader.GetLineNumber(), Strings.StringEmptyListOfCoefficients));
                }

                // The definition validator gets the current case list, which may have grown on
                // this line. The collection validator then checks the new combination against the
                // ones already read in this section.
                LoadCombinationValidator.DefinedLoadCases = definedLoadCases;
                CheckIfProperlyConverted(loadCombination, LoadCombinationValidator, reader.GetLineNumber());
                CheckIfProperlyConverted<IEnumerable<LoadCombinationDefinition>>(loadCombos, LoadCombinationCollectionValidator, reader.GetLineNumber());

                reader.AdvanceLine(true);
            }
        }

        private bool IsSelfWeightIncludedForLoadCase(bool selfWeightApplicationValue, string loadCaseName)
        {
            // Only the case labelled A can carry self-weight, and only when the flag is on.
            var defaultLoadCombinationName = "A";
            return selfWeightApplicationValue && string.Equals(loadCaseName, defaultLoadCombinationName);
        }

        private void CheckIfProperlyConverted<T>(T item, IValidator<T> validator, int number)
        {
            var validationResult = validator.Validate(item);
            if (!validationResult.IsValid)
            {
                var first = validationResult.Errors.First();
                // Only the first validation error is reported, prefixed with the line number.
                throw new InvalidDataException($"{Strings.StringLine01}".FormatText(number, first));
            }
        }

        private void PopulateLoadCombinationDefinitions(MainStorageModel model, IEnumerable<LoadCombinationDefinition> serviceLoadCombinations, IEnumerable<LoadCombinationDefinition> ultimateLoadCombinations)
        {
            model.ServiceLoadCombinationDefinitions.Clear();
            model.UltimateLoadCombinationDefinitions.Clear();
            model.ServiceLoadCombinationDefinitions.AddRange(serviceLoadCombinations);
            model.UltimateLoadCombinationDefinitions.AddRange(ultimateLoadCombinations);
            // Both lists are replaced, not merged, and LabelComparer is notified only after both
            // are in place.
            LabelComparer.NotifyLoadCombinationDefinitionsChanged(model);
        }

        private char GetFirstNewLoadCase(List<LoadCaseDefinition> definedLoadCases)
        {
            if (!definedLoadCases.Any())
            {
                return 'A';
            }

            // Max compares the case labels as strings, and the next letter comes from the first
            // character of the largest: a max of 'C' gives 'D'.
            var maxLoadCaseChar = definedLoadCases.Max(lc => lc.Case);
            return (char)(maxLoadCaseChar.FirstOrDefault() + 1);
        }

        private LoadCaseDefinition NewLoadCaseDefinition(char loadCase)
        {
            // Appended cases take the letter as their label, an empty second text, no self-weight
            // and type Others.
            return new LoadCaseDefinition(loadCase.ToString(), string.Empty, false, LoadCaseType.Others);
        }

        private void PopulateLoadCaseSelfWeight(IEnumerable<LoadCaseDefinition> loadCaseDefinitions, bool application)
        {
            foreach (var definition in loadCaseDefinitions)
            {
                definition.IsSelfWeightIncluded = IsSelfWeightIncludedForLoadCase(application, definition.Case);

                // Since type Others is allowed, appended cases never fail this check; it rejects a
                // case A of any other type when self-weight is on.
                if (definition.IsSelfWeightIncluded && 
                    (definition.LoadCaseType != LoadCaseType.Dead && definition.LoadCaseType != LoadCaseType.Others))
                {
                    throw new InvalidDataException(Strings.StringSelfWeightCanOnlyBeAppliedToLoadCasesDeadAndOthers);
                }
            }
        }
    }
}
