/*
 * Collapses nodes lying within a distance tolerance of each other into a single node whose point
 * loads are summed per load case. Nodes are scanned in input order. Each node not yet absorbed
 * takes in every later unabsorbed node within tolerance of itself, and those absorbed nodes are
 * dropped from the result. The grouping is not transitive: a node close to an absorbed node but
 * out of range of the kept node stays separate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Loads
{
    public sealed class PointLoadMerger
    {
        private readonly double _mergingTolerance;

        public PointLoadMerger(double mergingTolerance)
        {
            _mergingTolerance = mergingTolerance;
        }

        public List<Node> MergeConcentratedLoads(IEnumerable<Node> nodes)
        {
            List<Node> originalNodes = nodes.ToList();
            List<Node> result = new List<Node>();
            HashSet<Node> removedNodes = new HashSet<Node>();
            for (int i = 0; i < originalNodes.Count; i++)
            {
                Node currentNode = originalNodes[i];
                if (removedNodes.Contains(currentNode))
                {
                    continue;
                }

                int startIndex = i + 1;
                // Distance is measured to currentNode only. Earlier kept nodes need no check here,
                // because if one had been in range it would already have absorbed this node.
                List<Node> nodesWithinTolerance = originalNodes.Skip(startIndex).Where(n => !removedNodes.Contains(n) && IsWithinTolerance(n, currentNode)).ToList();
                IEnumerable<PointLoadAssignment> pointLoadAssignments = nodesWithinTolerance.SelectMany(n => n.ConcentratedLoads).Concat(currentNode.ConcentratedLoads);

                List<PointLoadAssignment> mergedPointLoadAssignments = SumPointLoadValuesWithinLoadCase(pointLoadAssignments);
                // The current node is changed in place: its own loads are replaced by the merged
                // list.
                currentNode.ConcentratedLoads.Clear();
                currentNode.ConcentratedLoads.AddRange(mergedPointLoadAssignments);

                result.Add(currentNode);
                removedNodes.AddRange(nodesWithinTolerance);
            }

            return result;
        }

        private bool IsWithinTolerance(Node node1, Node node2)
        {
            double dx = node1.Location.X - node2.Location.X;
            double dy = node1.Location.Y - node2.Location.Y;
            double squaredDistance = dx * dx + dy * dy;
            // Squared distances are compared, so no square root is needed. Rounding both sides to
            // 7 decimals makes the boundary inclusive. For example, tolerance 0.1 and an offset of
            // (0.06, 0.08) give 0.01 on both sides, so the two nodes merge.
            return Math.Round(squaredDistance, 7) <= Math.Round(_mergingTolerance * _mergingTolerance, 7);
        }

        private List<PointLoadAssignment> SumPointLoadValuesWithinLoadCase(IEnumerable<PointLoadAssignment> pointLoadAssignments)
        {
            List<PointLoadAssignment> result = new List<PointLoadAssignment>();
            foreach (IGrouping<string, PointLoadAssignment> group in pointLoadAssignments.GroupBy(p => p.LoadCase))
            {
                // Only LoadCase, Pz, Mx and My are set on the merged assignment. For example, two
                // loads of case D with Pz 10 and Pz 5 become one load with Pz 15.
                PointLoadAssignment mergedLoad = new PointLoadAssignment
                {
                    LoadCase = group.Key
                };
                foreach (PointLoadAssignment load in group)
                {
                    mergedLoad.Pz += load.Pz;
                    mergedLoad.Mx += load.Mx;
                    mergedLoad.My += load.My;
                }
                result.Add(mergedLoad);
            }
            return result;
        }
    }
}
