using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
  /// <summary>
  /// Aligns the selected nodes on a horizontal line, as its vertical twin does on a vertical one.
  /// </summary>
  internal sealed class HorizontalNodesAlignmentTool : NodesAlignmentToolBase, IHorizontalNodesAlignmentTool
  {
    public HorizontalNodesAlignmentTool(IToolServices services, IContextsSelectStateInvalidator contextsSelectStateInvalidator) : base(services, contextsSelectStateInvalidator)
    {
      Horizontal = true;
    }
  }
}
