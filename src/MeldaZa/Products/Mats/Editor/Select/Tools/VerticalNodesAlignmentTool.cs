/*
 * Vertical variant of the alignment tool: with Horizontal false, the user gives an X coordinate
 * and the selected nodes move onto a vertical line at that X, spanning the grid and model bounds.
 */
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
  internal sealed class VerticalNodesAlignmentTool : NodesAlignmentToolBase, IVerticalNodesAlignmentTool
  {
    public VerticalNodesAlignmentTool(IToolServices services, IContextsSelectStateInvalidator contextsSelectStateInvalidator) : base(services, contextsSelectStateInvalidator)
    {
      Horizontal = false;
    }
  }
}
