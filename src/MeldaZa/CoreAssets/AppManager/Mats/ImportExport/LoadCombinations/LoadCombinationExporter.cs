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
            // Cases are sorted by letter so columns line up with the per-combination coefficients,
            // which are sorted the same way.
            IOrderedEnumerable<LoadCaseDefinition> caseDefinitions =
                storageModel.LoadCaseDefinitions.OrderBy(item => item.Case);
            List<LoadCaseDefinition> loadCases = caseDefinitions.ToList();

            List<LoadCombinationDefinition> allowableStressLoadCombinations =
                storageModel.ServiceLoadCombinationDefinitions.ToList();

            List<LoadCombinationDefinition> loadRatingLoadCombinations =
                storageModel.UltimateLoadCombinationDefinitions.ToList();

            // One flag for the whole section: 1 if any case includes self weight.
            var includedSelfWeight = storageModel.LoadCaseDefinitions.Any(x => x.IsSelfWeightIncluded) ? 1 : 0;

            dataExchanger.__n8b781227f1081d5dd746bdfe("COMBINATIONS");
            dataExchanger.__nec88e1fc966df2f56ee8c37c(includedSelfWeight);

            // The row end is written after the self-weight flag, before the case rows.
            dataExchanger.__nfa001317d43453e549a34d6d();

            ExportLoadCaseDefinitions(dataExchanger, loadCases);
            // Service combinations precede ultimate ones; each block carries its own count, so the
            // order must match the reader.
            ExportLoadCombinations(dataExchanger, allowableStressLoadCombinations);
            ExportLoadCombinations(dataExchanger, loadRatingLoadCombinations);


            return dataExchanger.__n46af7a3176fb5a3d12a0ae40();
        }

        /// <summary>
        /// Exports <see cref="LoadCombinationDefinition"/> entities to <paramref name="dataExchanger"/>
        /// </summary>
        /// <param name="dataExchanger"></param>
        /// <param name="loadCombinations"></param>
        private void ExportLoadCombinations(ExportWriter dataExchanger, List<LoadCombinationDefinition> loadCombinations)
        {
            // The count is written ahead of the rows, so it must equal the number of rows that
            // follow.
            dataExchanger.__nec88e1fc966df2f56ee8c37c(loadCombinations.Count);

            dataExchanger.__nfa001317d43453e549a34d6d();

            foreach (LoadCombinationDefinition definition in loadCombinations)
                {
                    // Coefficients are sorted by case so each column matches the case order
                    // written in the header.
                    IOrderedEnumerable<LoadCaseCoefficient> orderedLoadCases =
                        definition.LoadCaseCoefficients.OrderBy(load => load.LoadCase);

                    dataExchanger.__nec88e1fc966df2f56ee8c37c(definition.Label);

                    foreach (LoadCaseCoefficient loadCase in orderedLoadCases)
                    {
                        // Invariant culture with three decimals keeps the decimal point fixed
                        // regardless of locale, e.g. 1.5 becomes "1.500".
                        dataExchanger.__nec88e1fc966df2f56ee8c37c(loadCase.Coefficient.ToString("F3", CultureInfo.InvariantCulture));
                    }

                    dataExchanger.__nfa001317d43453e549a34d6d();
                }
        }

        /// <summary>
        /// Exports <see cref="LoadCaseDefinition"/> entities to <paramref name="dataExchanger"/>
        /// </summary>
        /// <param name="dataExchanger"></param>
        /// <param name="loadCases"></param>
        private void ExportLoadCaseDefinitions(ExportWriter dataExchanger, List<LoadCaseDefinition> loadCases)
        {
            // Types and labels are written in the same sorted order, so the two rows stay aligned
            // column by column.
            foreach (var loadCase in loadCases)
            {
                dataExchanger.__nec88e1fc966df2f56ee8c37c(loadCase.LoadCaseType.ToString()); //Export load case type
            }

            dataExchanger.__n2fd2ac25fda8f710210d8935();

            dataExchanger.__nfa001317d43453e549a34d6d();

            foreach (var loadCase in loadCases)
            {
                dataExchanger.__nec88e1fc966df2f56ee8c37c(loadCase.Label); //Export labels
            }

            dataExchanger.__n2fd2ac25fda8f710210d8935();
            dataExchanger.__nfa001317d43453e549a34d6d();
        }
    }
}
