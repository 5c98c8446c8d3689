/*
 * Clears the self-weight flag on the first load case definition of a storage model when that case
 * is "A" and its type is neither Live nor Others. The model is changed in place, and a model with
 * no definitions is left unchanged.
 */
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace LoadCaseRules
{
    /// <summary>
    /// Defines the <see cref="SelfWeightRules" />
    /// </summary>
    internal static class SelfWeightRules
    {
        /// <summary>
        /// The ResetSelfWeight
        /// </summary>
        /// <param name="storageModel">The storageModel<see cref="MainStorageModel" /></param>
        public static void ResetSelfWeight(MainStorageModel storageModel)
        {
            // Remove double description of self-weight load case
            if (storageModel.LoadCaseDefinitions.Any() && storageModel.LoadCaseDefinitions[0].Case == "A"
                                                       && storageModel.LoadCaseDefinitions[0].LoadCaseType !=
                                                       LoadCaseType.Live
                                                       && storageModel.LoadCaseDefinitions[0].LoadCaseType !=
                                                       LoadCaseType.Others)
            {
                // Only index 0 is checked and changed; later definitions named "A" are not
                // touched.
                LoadCaseDefinition loadCaseDefinition = storageModel.LoadCaseDefinitions[0];
                // The definition object itself is changed, so the change shows through
                // storageModel.LoadCaseDefinitions without any write-back.
                loadCaseDefinition.IsSelfWeightIncluded = false;
            }
        }
    }
}
