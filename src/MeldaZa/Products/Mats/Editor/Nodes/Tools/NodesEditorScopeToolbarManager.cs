/*
 * Builds the nodes toolbar from three add-node tools, each wrapped with CanDeactivateFromUI set to
 * false. Activating the toolbar selects the single-node tool. Any activation command that leaves
 * no tool on while the toolbar is active falls back to that same tool.
 */
using System;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;

namespace MeldaZa.Products.Mats.Editor.Nodes.Tools
{
    /// <summary>
    /// The nodes toolbar: one node, nodes along a line, nodes on a circle. One tool is always on.
    /// </summary>
    internal sealed class NodesEditorScopeToolbarManager : ScopeToolbarManager, INodesEditorScopeToolbarManager
    {
        public NodesEditorScopeToolbarManager(IToolServices services, IAddSingleNodeTool addSingleNodeTool,
            IAddMultipleNodesTool addMultipleNodesTool, IAddCircularNodesTool addCircularNodesTool)
            : base(services.Viewports, services.MessageBus)
        {
            this.AddSingleNodeWrapper = new ToolWrapper(addSingleNodeTool ?? throw new ArgumentNullException(nameof(addSingleNodeTool))) { CanDeactivateFromUI = false };
            this.AddMultipleNodesWrapper = new ToolWrapper(addMultipleNodesTool ?? throw new ArgumentNullException(nameof(addMultipleNodesTool))) { CanDeactivateFromUI = false };
            this.AddCircularNodesWrapper = new ToolWrapper(addCircularNodesTool ?? throw new ArgumentNullException(nameof(addCircularNodesTool))) { CanDeactivateFromUI = false };
        }

        public ToolWrapper AddSingleNodeWrapper { get; }

        public ToolWrapper AddMultipleNodesWrapper { get; }

        public ToolWrapper AddCircularNodesWrapper { get; }

        public override void Activate()
        {
            base.Activate();
            // Activation always starts on the single-node tool, whichever tool was on before.
            this.ExecuteActivateToolCommand(this.AddSingleNodeWrapper);
        }

        protected override void ExecuteActivateToolCommand(object parameter)
        {
            base.ExecuteActivateToolCommand(parameter);
            // The scope never stays without a tool: the single node tool takes over.
            if (this.IsActive && this.ActiveTool == null)
            {
                this.ExecuteActivateToolCommand(this.AddSingleNodeWrapper);
            }
        }
    }
}
