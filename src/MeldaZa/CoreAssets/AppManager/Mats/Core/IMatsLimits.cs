using System.Collections.Generic;

namespace MeldaZa.CoreAssets.AppManager.Mats.Core
{
    /// <summary>
    /// Capacities of a model and the circle resolutions it may use.
    /// </summary>
    public interface IMatsLimits
    {
        int GridLinesPerDirection { get; }
        int SlabDefinitions { get; }
        int ColumnDefinitions { get; }
        int PileDefinitions { get; }
        int SoilDefinitions { get; }
        int ConcreteDefinitions { get; }
        int ReinforcementDefinitions { get; }
        int DesignParameterDefinitions { get; }
        int NodalSpringDefinitions { get; }
        int SlavedNodesDefinitions { get; }
        int LoadCases { get; }
        int TotalLoadCombinations { get; }
        int TotalNoOfNodes { get; }
        int LinearGeneratedNodes { get; }

        /// <summary>
        /// Default number of segments a circle is drawn with; one of AvailableCircleSegments.
        /// </summary>
        int CircleSegments { get; }

        List<int> AvailableCircleSegments { get; }
    }
}
