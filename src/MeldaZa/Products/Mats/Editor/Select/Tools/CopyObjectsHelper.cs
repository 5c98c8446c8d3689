/*
 * Copies the selected slabs, piles, columns and nodes of the Mats model by an offset inside one
 * undoable action. Every copy is pointed at a definition owned by the model: it first looks for a
 * match on label and properties, then on properties alone, and otherwise adds a new definition.
 * That definition keeps the original label if it is free, or else gets a generated one. Slabs are
 * copied first, then piles and columns that are not also in the node list, then nodes. Last, the
 * snapping cache is refreshed and the pile and column selection is restored on the nodes that
 * received the copies.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage.API;

using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
	internal static class CopyObjectsHelper
	{
		#region Public Methods

		/// <summary>
		/// Entry point. change is the offset added to every copied location, and the lists hold the
		/// selected originals. The lambda's return value tells the undo manager whether anything
		/// changed.
		/// </summary>
		public static void CopyObjects(IStorageModelConverter modelConverter, IEditorContext editorContext, List<NodeModel> nodesToMove, List<NodeModel> pilesToMove, List<NodeModel> columnsToMove, List<ShapeModel> slabsToMove, Point change)
		{
			// Ensure consistency
			MatsModelHelper.EnsureDefinitionsConsistency(editorContext.ProjectContext);

			// Snapshot taken before any edit, so the comparison at the end can tell whether the
			// copy changed the model.
			var initialModelContents = MatsModelHelper.GetSerializedModel(modelConverter, editorContext.ProjectContext.Model);

			// This undo-able operation doesn't always cause the model to change.
			// For example if the user clicks "copy" on a single selected node but doesn't drag it,
			// no changes are made.
			UndoAction.Run(editorContext.UndoManager, () =>
			{
				// Piles that are also selected as nodes travel with the node's cloned assignments
				// in CopyNodes. They are removed from the pile pass so they are not copied twice.
				var nodesOnPiles = pilesToMove.Intersect(nodesToMove);
				var nodesOnColumns = columnsToMove.Intersect(nodesToMove);

				// First copy the slbas
				CopySlabs(editorContext, slabsToMove, change);

				// Then copy the piles without including the nodes that are being copied
				CopyPiles(editorContext, pilesToMove.Except(nodesOnPiles).ToList(), change);

				// Then copy the columns without including the piles that are being copied
				CopyColumns(editorContext, columnsToMove.Except(nodesOnColumns).ToList(), change);

				// Then copy the nodes and keep a reference to the new node a list
				var map = CopyNodes(editorContext, nodesToMove, change);

				// Update snapping cache, to be able to properly update piles/columns on the new nodes
				editorContext.Snapping.Cache.UpdateSnappingCache(editorContext.ProjectContext);

				// Restore selected piles and columns
				var columns = columnsToMove.ToHashSet();
				// The map's keys are original nodes. If an original was a selected pile or column,
				// the node now holding its copy is added to that selection. This adds to the
				// selection CopyPiles, CopyColumns and CopyNodes already set.
				var piles = pilesToMove.ToHashSet();

				foreach (var item in map)
				{
					if (columns.Contains(item.Key)) editorContext.Selection.Columns.AddSelected(item.Value);
					if (piles.Contains(item.Key)) editorContext.Selection.Piles.AddSelected(item.Value);
				}
				editorContext.Selection.Verify();
				editorContext.Selection.State.Invalidate();

				// Identify if the model was modified
				var serializedModel = MatsModelHelper.GetSerializedModel(modelConverter, editorContext.ProjectContext.Model);
				// Ordinal text comparison of the before and after snapshots. For example, a node
				// copied with a zero offset lands on itself and only unions its own assignments,
				// so the texts match and false is returned.
				return !string.Equals(initialModelContents, serializedModel, StringComparison.Ordinal);
			});
		}

		#endregion

		#region Assignments Helpers

		#region Nodes

		/// <summary>
		/// Returns a map from each original node to the node that now carries its copy. That is
		/// either the moved clone or an existing node found at the target location.
		/// </summary>
		private static IDictionary<NodeModel, NodeModel> CopyNodes(IEditorContext editorContext, List<NodeModel> nodes, Point change)
		{
			var model = editorContext.ProjectContext.Model;
			var result = new Dictionary<NodeModel, NodeModel>();
			var newNodes = new List<NodeModel>();
			// Every node is cloned before any copy lands, so a selected node that absorbs another
			// node's copy is still copied with its own assignments.
			var clones = nodes.Distinct().ToDictionary(x => x, x => x.Clone());
			foreach (var item in nodes)
			{
				var newNode = clones[item];
				// The clone gets a fresh id from the model so it does not share the original's id.
				newNode.Id = model.GetNewNodeId();
				// Makes sure matching pile and column definitions exist in the model. The lookups
				// below pass true and would throw if none matched.
				VerifyAssignments(model, newNode);

				// Update the pile/column reference to one from the model, otherwise snapping will cause problems
				newNode.Assignments.PileDefinition = newNode.Assignments.PileDefinition != null ? FindPileDefinitions(model.PileDefinitions, newNode.Assignments.PileDefinition, true) : null;
				newNode.Assignments.ColumnDefinition = newNode.Assignments.ColumnDefinition != null ? FindColumnDefinitions(model.ColumnDefinitions, newNode.Assignments.ColumnDefinition, true) : null;

				// Calculate new location
				var location = new Point(newNode.Location.X + change.X, newNode.Location.Y + change.Y);

				// Check to see if a node exists
				var modelNode = MatsModelHelper.FindNode(model, location.Convert());
				// Any node already at the target, including one that is itself being copied,
				// absorbs the assignments instead of a duplicate node being created.
				if (modelNode != null)
				{
					// Just add the assignments to the existing node
					modelNode.Assignments.UnionWith(newNode.Assignments);
					// The clone is not added to the model here; only its assignments are merged
					// into the node already at the target.
					result[item] = modelNode;
					newNodes.Add(modelNode);
				}
				else
				{
					// The clone is placed and added only when no node exists at the target.
					newNode.Location = location;
					result[item] = newNode;
					newNodes.Add(newNode);
					model.Nodes.Add(newNode);
				}
			}

			// Select the new nodes
			editorContext.Selection.Nodes.SetSelection(newNodes);
			return result;
		}

		#endregion

		#region Slabs

		/// <summary>
		/// Ordering by a bool puts false first, so non-solid shapes come before solid ones, each
		/// group sorted by its existing SlabOrder. New ids and orders are then handed out in that
		/// sequence.
		/// </summary>
		private static void CopySlabs(IEditorContext editorContext, List<ShapeModel> slabs, Point change)
		{
			// First copy the voids
			slabs = slabs.OrderBy(item => item.Assignments.Type == ShapeType.Solid).ThenBy(item => item.Assignments.SlabOrder).ToList();
			var result = new List<ShapeModel>();

			var model = editorContext.ProjectContext.Model;
			foreach (var slab in slabs)
			{
				var newSlab = slab.Clone();

				// Always create a new slab Id.
				newSlab.Assignments.SlabId = editorContext.ProjectContext.Model.GetNewSlabId();
				newSlab.Assignments.SlabOrder = editorContext.ProjectContext.Model.GetNewSlabOrder();

				// Update definition reference
				if (newSlab.Assignments.Type == ShapeType.Solid)
				{
					// SingleOrDefault throws if two definitions match on both case-insensitive
					// label and properties. The fallback takes the last definition whose
					// properties alone match.
					var definition = model.SlabDefinitions.SingleOrDefault(x => x.Label.EqualsIC(slab.Assignments.SlabDefinition.Label) && x.CompareProperties(slab.Assignments.SlabDefinition)) ??
											model.SlabDefinitions.LastOrDefault(x => x.CompareProperties(slab.Assignments.SlabDefinition));

					if (definition == null)
					{
						// If the label is already used by a definition with different properties,
						// a new label is generated from the prefix. Otherwise the original label
						// is kept.
						var existingLabel = model.SlabDefinitions.Any(x => x.Label.EqualsIC(slab.Assignments.SlabDefinition.Label)) ? null : slab.Assignments.SlabDefinition.Label;
						// Nested definitions are resolved the same way, so the new slab definition
						// refers only to definitions owned by the model.
						definition = new SlabDefinitionModel(slab.Assignments.SlabDefinition)
						{
							Label = existingLabel ?? (UniquenessHelper.GetNextLabel(model.SlabDefinitions.Select(x => x.Label).ToList(), SlabDefinition.LabelPrefix)),
							Soil = GetSoilDefinition(model, slab.Assignments.SlabDefinition.Soil),
							Concrete = GetConcreteDefinition(model, slab.Assignments.SlabDefinition.Concrete),
							Reinforcement = GetReinforcementDefinition(model, slab.Assignments.SlabDefinition.Reinforcement),
							DesignParameters = GetDesignParametersDefinition(model, slab.Assignments.SlabDefinition.DesignParameters)
						};

						// Added before the next slab is processed, so later slabs with the same
						// definition reuse this one.
						model.SlabDefinitions.Add(definition);
					}

					newSlab.Assignments.SlabDefinition = definition;
				}

				editorContext.ProjectContext.Model.Shapes.Add(newSlab);
				result.Add(newSlab);
			}

			// Move the shape at once with the selected nodes, (knots, voids), so that the new position doesn't
			// overlap with the original position. Otherwise only the original node and corresponding faces are modified
			MatsSlabsHelper.ModifyShape(editorContext, result, change);
			editorContext.ModelContext.Geometry.Update(result);
			editorContext.Selection.Slabs.SetSelection(result);
		}

		/// <summary>
		/// A null soil stays null. Otherwise it is matched or added in the same way as slab
		/// definitions.
		/// </summary>
		private static SoilDefinitionModel GetSoilDefinition(MatsModel model, SoilDefinitionModel slabSoil)
		{
			if (slabSoil == null)
			{
				return null;
			}

			// Label and properties first, then properties alone; SingleOrDefault throws on more
			// than one exact match.
			var definition = model.SoilDefinitions.SingleOrDefault(x => x.Label.EqualsIC(slabSoil.Label) && x.CompareProperties(slabSoil)) ??
									model.SoilDefinitions.LastOrDefault(x => x.CompareProperties(slabSoil));

			if (definition == null)
			{
				var existingLabel = model.SoilDefinitions.Any(x => x.Label.EqualsIC(slabSoil.Label)) ? null : slabSoil.Label;
				definition = new SoilDefinitionModel(slabSoil)
				{
					Label = existingLabel ?? (UniquenessHelper.GetNextLabel(model.SoilDefinitions.Select(x => x.Label).ToList(), SoilDefinition.LabelPrefix)),
				};

				model.SoilDefinitions.Add(definition);
			}

			return definition;
		}
		/// <summary>
		/// Same matching and labelling rule as the soil definition, applied to the model's concrete
		/// definitions.
		/// </summary>
		private static ConcreteDefinitionModel GetConcreteDefinition(MatsModel model, ConcreteDefinitionModel slabConcrete)
		{
			var definition = model.ConcreteDefinitions.SingleOrDefault(x => x.Label.EqualsIC(slabConcrete.Label) && x.CompareProperties(slabConcrete)) ??
									model.ConcreteDefinitions.LastOrDefault(x => x.CompareProperties(slabConcrete));

			if (definition == null)
			{
				var existingLabel = model.ConcreteDefinitions.Any(x => x.Label.EqualsIC(slabConcrete.Label)) ? null : slabConcrete.Label;
				definition = new ConcreteDefinitionModel(slabConcrete)
				{
					Label = existingLabel ?? (UniquenessHelper.GetNextLabel(model.ConcreteDefinitions.Select(x => x.Label).ToList(), ConcreteDefinition.LabelPrefix)),
				};

				model.ConcreteDefinitions.Add(definition);
			}

			return definition;
		}

		/// <summary>
		/// Same matching and labelling rule, applied to reinforcement definitions.
		/// </summary>
		private static ReinforcementDefinitionModel GetReinforcementDefinition(MatsModel model, ReinforcementDefinitionModel slabReinforcement)
		{
			var definition = model.ReinforcementDefinitions.SingleOrDefault(x => x.Label.EqualsIC(slabReinforcement.Label) && x.CompareProperties(slabReinforcement)) ??
									model.ReinforcementDefinitions.LastOrDefault(x => x.CompareProperties(slabReinforcement));

			if (definition == null)
			{
				var existingLabel = model.ReinforcementDefinitions.Any(x => x.Label.EqualsIC(slabReinforcement.Label)) ? null : slabReinforcement.Label;
				definition = new ReinforcementDefinitionModel(slabReinforcement)
				{
					Label = existingLabel ?? (UniquenessHelper.GetNextLabel(model.ReinforcementDefinitions.Select(x => x.Label).ToList(), ReinforcementDefinition.LabelPrefix)),
				};

				model.ReinforcementDefinitions.Add(definition);
			}

			return definition;
		}

		/// <summary>
		/// Same matching and labelling rule, applied to design parameter definitions.
		/// </summary>
		private static DesignParametersDefinitionModel GetDesignParametersDefinition(MatsModel model, DesignParametersDefinitionModel slabDesignParameters)
		{
			var definition = model.DesignParametersDefinitions.SingleOrDefault(x => x.Label.EqualsIC(slabDesignParameters.Label) && x.CompareProperties(slabDesignParameters)) ??
									model.DesignParametersDefinitions.LastOrDefault(x => x.CompareProperties(slabDesignParameters));

			if (definition == null)
			{
				var existingLabel = model.DesignParametersDefinitions.Any(x => x.Label.EqualsIC(slabDesignParameters.Label)) ? null : slabDesignParameters.Label;
				definition = new DesignParametersDefinitionModel(slabDesignParameters)
				{
					Label = existingLabel ?? (UniquenessHelper.GetNextLabel(model.DesignParametersDefinitions.Select(x => x.Label).ToList(), DesignParametersDefinition.LabelPrefix)),
				};

				model.DesignParametersDefinitions.Add(definition);
			}

			return definition;
		}

		#endregion

		#region Piles

		/// <summary>
		/// Only the pile definition is carried to the target. A node already at the target has its
		/// pile definition overwritten and keeps its PileId. Otherwise a new node is created with a
		/// new id and a new PileId. The pile selection is replaced with the targets.
		/// </summary>
		private static void CopyPiles(IEditorContext editorContext, List<NodeModel> piles, Point change)
		{
			var model = editorContext.ProjectContext.Model;
			var newOrMoved = new List<NodeModel>();

			foreach (var pile in piles)
			{
				// Runs before the lookup with nullResultNotAccepted set, so a matching definition
				// exists and the lookup does not throw.
				VerifyAssignments(model, pile);

				// Uses the Point + operator here, while CopyNodes builds the point by components
				// and converts it.
				var location = pile.Location + change;
				var modelNode = MatsModelHelper.FindNode(model, location);
				var newAssignment = FindPileDefinitions(model.PileDefinitions, pile.Assignments.PileDefinition, nullResultNotAccepted: true);

				if (modelNode != null)
				{
					modelNode.Assignments.PileDefinition = newAssignment;
					newOrMoved.Add(modelNode);
				}
				else
				{
					var newNode = model.CreateNewNodeWithId();
					newNode.Assignments.PileId = model.GetNewPileId();
					newNode.Assignments.PileDefinition = newAssignment;
					newNode.Location = location;
					model.Nodes.Add(newNode);
					newOrMoved.Add(newNode);
				}
			}

			editorContext.Selection.Piles.SetSelection(newOrMoved);
		}

		#endregion

		#region Columns

		/// <summary>
		/// Mirrors CopyPiles for column definitions and ColumnId. A node already at the target has
		/// its column definition replaced, not merged.
		/// </summary>
		private static void CopyColumns(IEditorContext editorContext, List<NodeModel> columns, Point change)
		{
			var model = editorContext.ProjectContext.Model;
			var newOrMoved = new List<NodeModel>();

			foreach (var column in columns)
			{
				VerifyAssignments(model, column);

				var location = column.Location + change;
				var modelNode = MatsModelHelper.FindNode(model, location);
				var newAssignment = FindColumnDefinitions(model.ColumnDefinitions, column.Assignments.ColumnDefinition, nullResultNotAccepted: true);

				if (modelNode != null)
				{
					modelNode.Assignments.ColumnDefinition = newAssignment;
					newOrMoved.Add(modelNode);
				}
				else
				{
					var newNode = model.CreateNewNodeWithId();
					newNode.Assignments.ColumnId = model.GetNewColumnId();
					newNode.Assignments.ColumnDefinition = newAssignment;
					newNode.Location = location;
					model.Nodes.Add(newNode);
					newOrMoved.Add(newNode);
				}
			}

			editorContext.Selection.Columns.SetSelection(newOrMoved);
		}

		#endregion

		/// <summary>
		/// Handles the pile and column definitions separately. If the node's definition has no
		/// match in the model, a copy is added. For example, a pile definition labelled P1 whose
		/// properties differ from the model's own P1 is added under the next label generated from
		/// PileDefinition.LabelPrefix.
		/// </summary>
		private static void VerifyAssignments(MatsModel model, NodeModel node)
		{
			// If the assignment exists or if the pile/column assigned to this node (excluding
			// other nodes to be copied) doesn't exists, add a new pile or column definition
			var pileDef = node.Assignments.PileDefinition;
			if (pileDef != null && FindPileDefinitions(model.PileDefinitions, node.Assignments.PileDefinition) == null)
			{
				var existingLabel = model.PileDefinitions.Any(x => x.Label.EqualsIC(pileDef.Label)) ? null : pileDef.Label;
				var newPileDef = new PileDefinitionModel(pileDef)
				{
					Label = existingLabel ?? (UniquenessHelper.GetNextLabel(model.PileDefinitions.Select(x => x.Label).ToList(), PileDefinition.LabelPrefix)),
				};
				model.PileDefinitions.Add(newPileDef);
			}

			var columnDef = node.Assignments.ColumnDefinition;
			if (columnDef != null && FindColumnDefinitions(model.ColumnDefinitions, node.Assignments.ColumnDefinition) == null)
			{
				var existingLabel = model.ColumnDefinitions.Any(x => x.Label.EqualsIC(columnDef.Label)) ? null : columnDef.Label;
				var newColumnDef = new ColumnDefinitionModel(columnDef)
				{
					Label = existingLabel ?? (UniquenessHelper.GetNextLabel(model.ColumnDefinitions.Select(x => x.Label).ToList(), ColumnDefinition.LabelPrefix)),
				};
				model.ColumnDefinitions.Add(newColumnDef);
			}
		}

		#region Find Definition

		/// <summary>
		/// Matching uses IsEqual, not CompareProperties. An exact label-and-equality match wins,
		/// but SingleOrDefault throws if there are several. Otherwise the last equal definition is
		/// used. With nullResultNotAccepted true, no match throws ArgumentNullException, so callers
		/// run VerifyAssignments first.
		/// </summary>
		private static ColumnDefinitionModel FindColumnDefinitions(CustomObservableCollection<ColumnDefinitionModel> items, ColumnDefinitionModel item, bool nullResultNotAccepted = false)
		{
			var result = items.SingleOrDefault(x => x.Label.EqualsIC(item.Label) && x.IsEqual(item)) ?? items.LastOrDefault(x => x.IsEqual(item));
			if (nullResultNotAccepted)
			{
				if (result == null)
				{
					throw new ArgumentNullException();
				}
			}
			return result;
		}

		/// <summary>
		/// Same lookup and failure rule as FindColumnDefinitions, over pile definitions.
		/// </summary>
		private static PileDefinitionModel FindPileDefinitions(CustomObservableCollection<PileDefinitionModel> items, PileDefinitionModel item, bool nullResultNotAccepted = false)
		{
			var result = items.SingleOrDefault(x => x.Label.EqualsIC(item.Label) && x.IsEqual(item)) ?? items.LastOrDefault(x => x.IsEqual(item));
			if (nullResultNotAccepted)
			{
				if (result == null)
				{
					throw new ArgumentNullException();
				}
			}
			return result;
		}

		#endregion

		#endregion
	}
}
