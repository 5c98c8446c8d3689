/*
 * Supplies the display scope's toolbar with a single pointing tool, built once in the constructor
 * and wrapped in a ToolWrapper. On activation the base toolbar starts first, and then the pointing
 * wrapper is activated through the activate-tool command.
 */
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;

namespace MeldaZa.Products.Mats.Editor.ModelDisplay.Tools
{
  internal sealed class ModelDisplayEditorScopeToolbarManager : ScopeToolbarManager, IModelDisplayEditorScopeToolbarManager
  {
    public ModelDisplayEditorScopeToolbarManager(IToolServices services) : base(services.Viewports, services.MessageBus)
    {
      var pointingModelEditorTool = new PointingModelEditorTool(services);
      PointingWrapper = new ToolWrapper(pointingModelEditorTool);
    }

    public ToolWrapper PointingWrapper { get; }

    /// <inheritdoc />
    public override void Activate()
    {
      base.Activate();
      ExecuteActivateToolCommand(PointingWrapper);
    }
  }
}
