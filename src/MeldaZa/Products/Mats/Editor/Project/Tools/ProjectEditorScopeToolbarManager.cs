/*
 * Toolbar manager for the project scope. It builds one pointing project tool in its constructor,
 * wrapped in a ToolWrapper. Activate runs the base activation and then makes that tool active.
 */
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;

namespace MeldaZa.Products.Mats.Editor.Project.Tools
{
    internal sealed class ProjectEditorScopeToolbarManager : ScopeToolbarManager, IProjectEditorScopeToolbarManager
    {
        public ProjectEditorScopeToolbarManager(IToolServices services) : base(services.Viewports, services.MessageBus)
        {
            var pickingFaceTool = new PointingProjectTool(services);
            PointingWrapper = new ToolWrapper(pickingFaceTool);
        }

        public ToolWrapper PointingWrapper { get; }
         
        public override void Activate()
        {
            base.Activate();
            // Base activation runs first, then this scope's pointing tool is activated.
            ExecuteActivateToolCommand(PointingWrapper);
        }
    }
}
