/*
 * Holds copies of the selected nodes, columns, piles and slabs for later pasting. AppendSelection
 * clones them with undo disabled, so copying records no undo steps. A map shared by the three node
 * lists ensures a node that appears in more than one selection is cloned once, and the same copy
 * goes into each list. CalculateCenter returns the XY center of the bounding box over everything
 * held, with Z left at zero.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using devDept.Geometry;
namespace MeldaZa.Products.Mats.Editor.Select.Tools.Select
{
  internal sealed class ModelClipboardService : IModelClipboardService
  {
    private readonly IUndoManager undoManager;

    public List<NodeModel> Nodes { get; } = new List<NodeModel>();

    public List<NodeModel> Piles { get; } = new List<NodeModel>();

    public List<NodeModel> Columns { get; } = new List<NodeModel>();

    public List<ShapeModel> Slabs { get; } = new List<ShapeModel>();

    public ModelClipboardService(IUndoManager undoManager)
    {
      this.undoManager = undoManager;
    }

    public bool ContainsAnyItem => Nodes.Any() || Piles.Any() || Columns.Any() || Slabs.Any();

    public void Clear()
    {
      Nodes.Clear();
      Piles.Clear();
      Columns.Clear();
      Slabs.Clear();
    }

    public void AppendSelection(SelectionManager selection)
    {
      // Maps each source node to its clone for this call only, so repeated appends still produce
      // fresh copies.
      var cloned = new Dictionary<NodeModel, NodeModel>();
      using (undoManager.Disable())
      {
        Nodes.AddRange(CloneNodes(selection.Nodes.SelectedObjects, cloned));
        Columns.AddRange(CloneNodes(selection.Columns.SelectedObjects, cloned));
        Piles.AddRange(CloneNodes(selection.Piles.SelectedObjects, cloned));
        // CloneSlabs and CloneNodes yield lazily; AddRange enumerates them inside the using block,
        // so cloning happens while undo is disabled.
        Slabs.AddRange(CloneSlabs(selection.Slabs.SelectedObjects));
      }
    }

    public Point3D CalculateCenter()
    {
      var boundingBoxData = BoundingBoxHelper.CalculateBoundingBoxForObjects(Nodes, Piles, Columns, Slabs);
      var center = boundingBoxData.CalculateCenter();
      return new Point3D(center.X, center.Y);
    }

    private IEnumerable<ShapeModel> CloneSlabs(CoreAssets.GUI.Framework.Collections.IReadOnlyOrderedSet<ShapeModel> slabs)
    {
      foreach (var shape in slabs)
      {
        // Openings are cloned as they are; other shapes get slab definitions rebuilt from the
        // source, including concrete, reinforcement and design parameters.
        if (shape.Assignments.Type == ShapeType.Opening)
        {
          yield return shape.Clone();
          continue;
        }

        var model = shape.Clone();
        model.Assignments.SlabDefinition = new SlabDefinitionModel(shape.Assignments.SlabDefinition);
        // Soil is optional, so a missing soil definition stays null; the other parts are rebuilt
        // without a null check.
        model.Assignments.SlabDefinition.Soil = shape.Assignments.SlabDefinition.Soil != null ? new SoilDefinitionModel(shape.Assignments.SlabDefinition.Soil) : null;
        model.Assignments.SlabDefinition.Concrete = new ConcreteDefinitionModel(shape.Assignments.SlabDefinition.Concrete);
        model.Assignments.SlabDefinition.Reinforcement = new ReinforcementDefinitionModel(shape.Assignments.SlabDefinition.Reinforcement);
        model.Assignments.SlabDefinition.DesignParameters = new DesignParametersDefinitionModel(shape.Assignments.SlabDefinition.DesignParameters);
        yield return model;
      }
    }

    private IEnumerable<NodeModel> CloneNodes(IEnumerable<NodeModel> nodes, Dictionary<NodeModel, NodeModel> map)
    {
      foreach (var node in nodes)
      {
        // A node already cloned by an earlier list in this call reuses that clone instead of being
        // copied again.
        if (!map.TryGetValue(node, out var result))
        {
          result = node.Clone();
          var assignments = node.Assignments.Clone();
          // Column and pile definitions are rebuilt only when present, then applied to the clone
          // through CopyFrom.
          if (node.Assignments.ColumnDefinition != null)
          {
            assignments.ColumnDefinition = new ColumnDefinitionModel(node.Assignments.ColumnDefinition);
          }

          if (node.Assignments.PileDefinition != null)
          {
            assignments.PileDefinition = new PileDefinitionModel(node.Assignments.PileDefinition);
          }

          result.Assignments.CopyFrom(assignments);

          map[node] = result;
        }

        yield return result;
      }
    }
  }
}
