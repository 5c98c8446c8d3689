/*
 * Toolbar manager for the execute editor scope. It wraps one pointing tool and, on each
 * activation, activates that tool after the base manager's own activation.
 */
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;

namespace MeldaZa.Products.Mats.Editor.Execute.Tools
{
    internal sealed class ExecuteEditorScopeToolbarManager : ScopeToolbarManager, IExecuteEditorScopeToolbarManager
    {
        public ExecuteEditorScopeToolbarManager(IToolServices services) : base(services.Viewports, services.MessageBus)
        {
            var pointingTool = new PointingExecuteEditorTool(services);
            PointingWrapper = new(pointingTool);
        }

        public ToolWrapper PointingWrapper { get; }

        public override void Activate()
        {
            base.Activate();
            ExecuteActivateToolCommand(PointingWrapper);
        }
    }

    /// <summary>
    /// Adds nothing to PointingTool; it gives the execute editor a tool type of its own.
    /// </summary>
    internal sealed class PointingExecuteEditorTool : PointingTool
    {
        public PointingExecuteEditorTool(IToolServices services) : base(services)
        {
        }
    }
}
