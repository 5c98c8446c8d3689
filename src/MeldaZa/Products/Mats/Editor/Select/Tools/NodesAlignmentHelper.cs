/*
 * Moves nodes onto a reference line by projecting each node's location to its closest point on the
 * line through start and end. Nodes already on the line are skipped. The targets for the rest are
 * collected first, so no node moves unless every projection succeeds. The moves and a follow-up
 * position-change pass run as one undo action, and the returned result tells the caller whether
 * anything was aligned.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;
using System.Linq;
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.Nodes.Tools;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using Point = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
  internal sealed class NodesAlignmentHelper
  {
    private readonly IProjectContext project;
    private readonly IUndoManager undoManager;

    public NodesAlignmentHelper(IProjectContext project, IUndoManager undoManager)
    {
      this.project = project ?? throw new ArgumentNullException(nameof(project));
      this.undoManager = undoManager ?? throw new ArgumentNullException(nameof(undoManager));
    }

    public AlignmentResult Align(IList<NodeModel> nodes, Point start, Point end)
    {
      var result = new AlignmentResult();
      // An empty list returns null rather than the result object, so callers must treat null as
      // "nothing to report".
      if (!nodes.Any())
      {
        result.Success = true;
        return null;
      }

      var alignedNodes = new Dictionary<NodeModel, CoreAssets.Infrastructure.Data.Point>();
      foreach (var node in nodes)
      {
        if (SegmentGeometry.IsCollinear(MatsModelHelper.Convert(start), MatsModelHelper.Convert(end), node.Location, true))
        {
          continue;
        }

        var point = SegmentGeometry.CalculateClosestPointOnLine(MatsModelHelper.Convert(start), MatsModelHelper.Convert(end), node.Location);
        // A failed projection returns before any node has moved, with Success still false.
        if (point == null)
        {
          return result;
        }

        alignedNodes.Add(node, point.Value);
      }

      // When every node already lies on the line, nothing is moved and Success stays false.
      if (!alignedNodes.Any())
      {
        return result;
      }

      // Moving the nodes and notifying the position-change helper inside one undo action lets a
      // single undo restore all of them; Success is set only after this body runs.
      UndoAction.Run(undoManager, () =>
      {
        foreach (var alignedNode in alignedNodes)
        {
          alignedNode.Key.Location = alignedNode.Value;
        }

        var helper = new NodesPositionChangeHelper(project);
        helper.Handle(alignedNodes.Keys.ToList());

        result.Success = true;
      });

      return result;
    }
  }

  internal sealed class AlignmentResult
  {
    public bool Success { get; set; }
    public bool MultipleNodesError { get; set; }
  }
}
