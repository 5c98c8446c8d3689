/*
 * Writes the load cases and both groups of load combinations from the storage model into an
 * ExportWriter as a COMBINATIONS section, then returns the writer's content. The section has a
 * self-weight flag row, a row of load case types and a row of labels, then the service
 * combinations, then the ultimate combinations. Each combination group is headed by its count, and
 * the order of the calls in Export fixes this layout.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.LoadCombinations
{
    /// <summary>
    /// Exporter for load combinations to <see cref="ExportWriter"/>
    /// </summary>
    public sealed class LoadCombinationExporter : ExportFormatBase
    {
        /// <inheritdoc />  
        public string Export(ExportWriter dataExchanger, MainStorageModel storageModel)
        {
            // Sorting by Case once and materializing the list makes the types row and the labels
            // row list the cases in the same order.
            IOrderedEnumerable<LoadCaseDefinition> caseDefinitions =
                storageModel.LoadCaseDefinitions.OrderBy(item => item.Case);
            List<LoadCaseDefinition> loadCases = caseDefinitions.ToList();

            List<LoadCombinationDefinition> allowableStressLoadCombinations =
                storageModel.ServiceLoadCombinationDefinitions.ToList();

            List<LoadCombinationDefinition> loadRatingLoadCombinations =
                storageModel.UltimateLoadCombinationDefinitions.ToList();

            // The flag is 1 if any load case includes self weight. It is 0 otherwise, including
            // when there are no load cases.
            var includedSelfWeight = storageModel.LoadCaseDefinitions.Any(x => x.IsSelfWeightIncluded) ? 1 : 0;

            dataExchanger.AppendLine("COMBINATIONS");
            dataExchanger.AppendField(includedSelfWeight);

            // Ends the flag row so the load case rows start on a new line.
            dataExchanger.AppendLine();

            ExportLoadCaseDefinitions(dataExchanger, loadCases);
            ExportLoadCombinations(dataExchanger, allowableStressLoadCombinations);
            ExportLoadCombinations(dataExchanger, loadRatingLoadCombinations);


            return dataExchanger.GetContent();
        }

        /// <summary>
        /// Exports <see cref="LoadCombinationDefinition"/> entities to <paramref name="dataExchanger"/>
        /// </summary>
        /// <param name="dataExchanger"></param>
        /// <param name="loadCombinations"></param>
        private void ExportLoadCombinations(ExportWriter dataExchanger, List<LoadCombinationDefinition> loadCombinations)
        {
            // The count gets its own row before the group's rows. For example, three combinations
            // give a row holding 3, followed by three rows that each start with a label.
            dataExchanger.AppendField(loadCombinations.Count);

            dataExchanger.AppendLine();

            foreach (LoadCombinationDefinition definition in loadCombinations)
                {
                    // Coefficients are written in order of their LoadCase value, not in their
                    // stored order.
                    IOrderedEnumerable<LoadCaseCoefficient> orderedLoadCases =
                        definition.LoadCaseCoefficients.OrderBy(load => load.LoadCase);

                    dataExchanger.AppendField(definition.Label);

                    foreach (LoadCaseCoefficient loadCase in orderedLoadCases)
                    {
                        // Uses fixed three decimals in the invariant culture, so 1.5 becomes 1.500
                        // with a point separator under any locale.
                        dataExchanger.AppendField(loadCase.Coefficient.ToString("F3", CultureInfo.InvariantCulture));
                    }

                    dataExchanger.AppendLine();
                }
        }

        /// <summary>
        /// Exports <see cref="LoadCaseDefinition"/> entities to <paramref name="dataExchanger"/>
        /// </summary>
        /// <param name="dataExchanger"></param>
        /// <param name="loadCases"></param>
        private void ExportLoadCaseDefinitions(ExportWriter dataExchanger, List<LoadCaseDefinition> loadCases)
        {
            foreach (var loadCase in loadCases)
            {
                dataExchanger.AppendField(loadCase.LoadCaseType.ToString()); //Export load case type
            }

            // Called while the types row is still current, before AppendLine ends it.
            dataExchanger.CommentCurrentLine();

            dataExchanger.AppendLine();

            foreach (var loadCase in loadCases)
            {
                dataExchanger.AppendField(loadCase.Label); //Export labels
            }

            dataExchanger.CommentCurrentLine();
            dataExchanger.AppendLine();
        }
    }
}
