using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Select.Tools;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
    /// <summary>
    /// Provides helper methods to move objects, including nodes, piles, columns, and slabs within an editor context.
    /// </summary>
    static class MoveObjectsHelper
    {
        /// <summary>
        /// Moves the specified objects by a given change in position.
        /// </summary>
        /// <param name="editorContext">The editor context in which the objects are being moved.</param>
        /// <param name="nodesToMove">List of nodes to move.</param>
        /// <param name="pilesToMove">List of piles to move.</param>
        /// <param name="columnsToMove">List of columns to move.</param>
        /// <param name="slabsToMove">List of slabs to move.</param>
        /// <param name="change">The change in position.</param>
        public static void MoveObjects(IEditorContext editorContext, List<NodeModel> nodesToMove, List<NodeModel> pilesToMove, List<NodeModel> columnsToMove, List<ShapeModel> slabsToMove, Point change)
        {
            // Dictionary to store node mappings
            IDictionary<NodeModel, NodeModel> map = null;

            // Execute the move operation within an undo action
            UndoAction.Run(editorContext.UndoManager, () =>
            {
                // Find nodes that are both in nodesToMove and columnsToMove or pilesToMove
                var intersectingNodesPiles = pilesToMove.Intersect(nodesToMove);
                // A pile or column that is also in nodesToMove is moved only by MoveNodes, so the
                // set differences below keep it from being shifted twice by the same offset.
                var intersectingNodesColumns = columnsToMove.Intersect(nodesToMove);

                // Move slabs
                MoveSlabs(editorContext, slabsToMove, change);

                // Move piles (excluding the piles that are also being moved as regular nodes)
                MovePiles(editorContext, pilesToMove.Except(intersectingNodesPiles).ToList(), change);

                // Move columns (excluding the columns that are also being moved as regular nodes)
                MoveColumns(editorContext, columnsToMove.Except(intersectingNodesColumns).ToList(), change);

                // Move nodes and get the mapping of old to new nodes
                map = MoveNodes(editorContext, nodesToMove, change);

                // Update the snapping cache to reflect the moved nodes
                editorContext.Snapping.Cache.UpdateSnappingCache(editorContext.ProjectContext);

                // After a merge the moved node is gone from the model, so selection must follow
                // the mapped node; hash sets keep the lookup constant time per mapped entry.
                var columnsHashSet = columnsToMove.ToHashSet();
                var pilesHashSet = pilesToMove.ToHashSet();
                // Every node in nodesToMove has an entry, mapped either to itself or to the
                // existing node it merged into.
                foreach (var kMap in map)
                {
                    // A moved column that merged into an existing node hands its column selection
                    // to that node.
                    if (columnsHashSet.Contains(kMap.Key))
                    {
                        editorContext.Selection.Columns.AddSelected(kMap.Value);
                    }
                    // A node can be both a column and a pile, so both checks run rather than an
                    // else branch.
                    if (pilesHashSet.Contains(kMap.Key))
                    {
                        editorContext.Selection.Piles.AddSelected(kMap.Value);
                    }
                }

                // Verify and update the selection state
                editorContext.Selection.Verify();
                // Invalidation comes last so the selection state is rebuilt from the verified
                // selection, all inside the same undo action.
                editorContext.Selection.State.Invalidate();
            });
        }

        /// <summary>
        /// Moves the specified nodes by a given change in position and merges overlapping nodes.
        /// </summary>
        /// <param name="editorContext">The editor context containing the project context.</param>
        /// <param name="nodes">List of nodes to move.</param>
        /// <param name="change">The change in position.</param>
        /// <returns>A dictionary mapping old nodes to their new corresponding nodes.</returns>
        public static IDictionary<NodeModel, NodeModel> MoveNodes(IEditorContext editorContext, List<NodeModel> nodes, Point change)
        {
            // Dictionary to store old to new node mappings
            var nodeMapping = new Dictionary<NodeModel, NodeModel>();

            // Access the model from the editor context
            var model = editorContext.ProjectContext.Model;

            // List to store updated nodes for selection purposes
            List<NodeModel> affectedNodes = new List<NodeModel>();

            // Iterate over each node to be moved
            foreach (var node in nodes)
            {
                // Calculate the new location for the node
                var newLocation = new Point(node.Location.X + change.X, node.Location.Y + change.Y);

                // Find an existing node at the new location
                var existingNode = MatsModelHelper.FindNode(model, MatsSlabsHelper.Convert(newLocation));

                // If an existing node is found and it is not one of the nodes being moved
                if (existingNode != null && !nodes.Contains(existingNode))
                {
                    // Merge the assignments of the existing node and the node being moved
                    existingNode.Assignments.UnionWith(node.Assignments);

                    // Set booleans for presence of nodal spring and pile assignments
                    bool nodeSpringPresent = !string.IsNullOrEmpty(node.Assignments.NodalSpringLabel);
                    // Flags are read after UnionWith, so the existing node's flags already include
                    // labels copied from the moved node; the tests below therefore also fire when
                    // the moved node alone carried both.
                    bool nodePilePresent = !string.IsNullOrEmpty(node.Assignments.PileLabel);
                    bool existingNodeHasSpring = !string.IsNullOrEmpty(existingNode.Assignments.NodalSpringLabel);
                    bool existingNodeHasPile = !string.IsNullOrEmpty(existingNode.Assignments.PileLabel);

                    // Ensure only one post assignment (either pile or nodal spring) exists
                    if (nodeSpringPresent && existingNodeHasPile)
                    {
                        // A moved spring landing on a pile drops the pile, so the node keeps one
                        // support, the one that was moved in.
                        existingNode.Assignments.PileDefinition = null;
                        existingNode.Assignments.PileId = 0;
                    }
                    if (nodePilePresent && existingNodeHasSpring)
                    {
                        // Likewise a moved pile landing on a spring drops the spring; if both
                        // flags pairs hold, both supports are cleared.
                        existingNode.Assignments.NodalSpringLabel = null;
                    }

                    // Remove the node being moved from the model
                    model.Nodes.Remove(node);

                    // Add both old and new nodes to the affected nodes list
                    affectedNodes.Add(node);
                    // Both the removed node and the survivor are passed on so selection can drop
                    // the first and pick up the second.
                    affectedNodes.Add(existingNode);

                    // Map the old node to the new existing node
                    nodeMapping[node] = existingNode;
                }
                else
                {
                    // Update the location of the node being moved
                    node.Location = newLocation;

                    // Map the node to itself
                    nodeMapping[node] = node;
                }
            }

            // Update the selection state with the affected nodes
            editorContext.Selection.Nodes.UpdateSelections(affectedNodes);

            // Only nodes that merged reach UpdateSelections; nodes moved in place keep their
            // selection unchanged.
            return nodeMapping;
        }

        /// <summary>
        /// Moves the specified piles by a given change in position.
        /// </summary>
        /// <param name="editorContext">The editor context containing the project context.</param>
        /// <param name="piles">List of piles to move.</param>
        /// <param name="change">The change in position.</param>
        private static void MovePiles(IEditorContext editorContext, List<NodeModel> piles, Point change)
        {
            // Access the model from the editor context
            var model = editorContext.ProjectContext.Model;

            // List to track modified piles for updating selections
            List<NodeModel> modifiedPiles = new List<NodeModel>();

            // Iterate over each pile to be moved
            foreach (var pile in piles)
            {
                // Update the position of the pile
                MatsModelHelper.PutPilesAtRightPosition(model, pile, change, modifiedPiles,
                    editorContext.Selection.Piles.SelectedObjects);
            }

            // Update the selection state with the modified piles
            editorContext.Selection.Piles.UpdateSelections(modifiedPiles);
        }

        /// <summary>
        /// Moves the specified columns by a given change in position.
        /// </summary>
        /// <param name="editorContext">The editor context containing the project context.</param>
        /// <param name="columns">List of columns to move.</param>
        /// <param name="change">The change in position.</param>
        private static void MoveColumns(IEditorContext editorContext, List<NodeModel> columns, Point change)
        {
            // Access the model from the editor context
            var model = editorContext.ProjectContext.Model;

            // List to track modified columns for updating selections
            List<NodeModel> modifiedColumns = new List<NodeModel>();

            // Iterate over each column to be moved
            foreach (var column in columns)
            {
                // Update the position of the column
                MatsModelHelper.PutColumnAtRightPosition(model, column, change, modifiedColumns,
                    editorContext.Selection.Columns.SelectedObjects);
            }

            // Update the selection state with the modified columns
            editorContext.Selection.Columns.UpdateSelections(modifiedColumns);
        }

        /// <summary>
        /// Moves the specified slabs by a given change in position.
        /// </summary>
        /// <param name="editorContext">The editor context containing the project context.</param>
        /// <param name="slabs">List of slabs to move.</param>
        /// <param name="change">The change in position.</param>
        private static void MoveSlabs(IEditorContext editorContext, List<ShapeModel> slabs, Point change)
        {
            // Modify the shape of the slabs
            MatsSlabsHelper.ModifyShape(editorContext, slabs, change);

            // Update the geometry in the model context
            editorContext.ModelContext.Geometry.Update(slabs, null);
        }

        /// <summary>
        /// Checks if moving nodes, piles, or columns would overwrite any springs or piles.
        /// </summary>
        /// <param name="editorContext">The editor context containing the project context.</param>
        /// <param name="nodesToMove">List of nodes to move.</param>
        /// <param name="pilesToMove">List of piles to move.</param>
        /// <param name="columnsToMove">List of columns to move.</param>
        /// <param name="change">The change in position.</param>
        /// <returns>True if moving the objects would overwrite any springs or piles, otherwise false.</returns>
        public static bool CheckIfMoveWillOverwriteSpringsOrPiles(IEditorContext editorContext, List<NodeModel> nodesToMove, List<NodeModel> pilesToMove, List<NodeModel> columnsToMove, Point change)
        {
            // Combine all objects to be moved into a single hashset for efficient lookup
            var combinedHashset = nodesToMove.Concat(pilesToMove).Concat(columnsToMove).ToHashSet();

            // Filter nodes that have either piles or nodal springs assigned
            var nodesWithPiles = combinedHashset.Where(n => !string.IsNullOrEmpty(n.Assignments.PileLabel));
            // Nodes in more than one input list are counted once because the lists are combined
            // into one set.
            var nodesWithSprings = combinedHashset.Where(n => !string.IsNullOrEmpty(n.Assignments.NodalSpringLabel));

            // Check if moving nodes with piles would land on any existing springs
            bool couldOverwriteSpring = nodesWithPiles.Select(n => MatsSlabsHelper.Convert(n.Location + change))
                                                      .Select(n => editorContext.Snapping.GetExistingNode(n))
                                                      .Where(n => n != null)
                                                      .Where(n => !combinedHashset.Contains(n))
                                                      .Any(n => !string.IsNullOrEmpty(n.Assignments.NodalSpringLabel));

            // Check if moving nodes with springs would land on any existing piles
            bool couldOverwritePile = nodesWithSprings.Select(n => MatsSlabsHelper.Convert(n.Location + change))
                                                      .Select(n => editorContext.Snapping.GetExistingNode(n))
                                                      .Where(n => n != null)
                                                      .Where(n => !combinedHashset.Contains(n))
                                                      .Any(n => !string.IsNullOrEmpty(n.Assignments.PileLabel));

            // Check if any of the nodes to be moved already have piles or nodal springs assigned
            bool foundPileAssignmentToMovingNode = combinedHashset.Any(n => !string.IsNullOrEmpty(n.Assignments.PileLabel));
            // These two flags are always true whenever the matching filter above is non-empty, so
            // the result rests on the couldOverwrite checks; a target that is itself moving is
            // skipped, because it leaves its spot.
            bool foundSpringAssignmentToMovingNode = combinedHashset.Any(n => !string.IsNullOrEmpty(n.Assignments.NodalSpringLabel));

            // Return true if any overwrite condition is met
            return (foundPileAssignmentToMovingNode & couldOverwriteSpring) || (foundSpringAssignmentToMovingNode & couldOverwritePile);
        }
    }
}
