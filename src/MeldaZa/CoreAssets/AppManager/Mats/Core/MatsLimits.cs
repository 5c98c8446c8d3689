/*
 * Fixed capacities behind IMatsLimits. Most definition kinds allow 50 entries, load cases 26 (the
 * slots A to Z), and nodes 20000. The load combination total is taken from MatsGlobalInfo, so that
 * limit changes in one place.
 */
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.AppManager.Mats.Core
{
    /// <summary>
    /// The program's model capacities.
    /// </summary>
    public sealed class MatsLimits : IMatsLimits
    {
        public int GridLinesPerDirection => 100;
        public int SlabDefinitions => 50;
        public int ColumnDefinitions => 50;
        public int PileDefinitions => 50;
        public int SoilDefinitions => 50;
        public int ConcreteDefinitions => 50;
        public int ReinforcementDefinitions => 50;
        public int DesignParameterDefinitions => 50;
        public int NodalSpringDefinitions => 50;
        public int SlavedNodesDefinitions => 50;
        public int LoadCases => 26;
        public int TotalLoadCombinations => MatsGlobalInfo.MaxNumberOfLoadCombinations;
        public int TotalNoOfNodes => 20000;
        public int LinearGeneratedNodes => 1000;
        public int CircleSegments => 16;
        /// <summary>
        /// Each get builds a new list, so a caller that edits the list does not change later
        /// results. The default of 16 from CircleSegments is one of the values.
        /// </summary>
        public List<int> AvailableCircleSegments => new List<int> { 8, 12, 16, 24, 32, 48, 64 };
    }
}
