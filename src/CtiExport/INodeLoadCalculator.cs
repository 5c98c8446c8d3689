using CtiExport;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace CtiExport
{
    /// <summary>
    /// Combines the point loads of a node for one load combination.
    /// </summary>
    internal interface INodeLoadCalculator
    {
        NodeReaction ComputeNodeLoad(Node node, LoadCombinationDefinition combinationDefinition);
    }
}
