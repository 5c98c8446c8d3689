/*
 * The nodes editing scope connects the nodes panel to the editor's scope machinery. Its panel,
 * panel view and view-created state all come from the nodes panel view model. Activation and
 * deactivation first run the base scope steps and then pass on to that panel. The scope can be
 * activated only while the active viewport is a model editor viewport.
 */
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Nodes
{
    /// <summary>
    /// The nodes scope: adding single nodes, nodes along a line and nodes on a circle.
    /// </summary>
    internal sealed class NodesEditorScope : EditorScope, INodesEditorScope
    {
        private readonly IViewportsManager viewports;

        public NodesEditorScope(INodesEditorPanelViewModel panelViewModel, IViewportsManager viewports, IProjectContext project)
            : base(Strings.StringNodes, project)
        {
            this.viewports = viewports;
            this.NodesPanelViewModel = panelViewModel;
        }

        public INodesEditorPanelViewModel NodesPanelViewModel { get; }

        public override IEditorPanelViewModel PanelViewModel => this.NodesPanelViewModel;

        public override bool IsPanelViewCreated => this.NodesPanelViewModel.IsViewCreated;

        public override Views.API.Core.IView PanelView => this.NodesPanelViewModel.View;

        // Nodes are placed only in a model editor viewport.
        public override bool CanActivate() => base.CanActivate() && this.viewports.ActiveViewport is IModelEditorViewport;

        public override void Activate()
        {
            // The base scope is activated before the panel, and deactivation keeps the same order.
            base.Activate();
            this.NodesPanelViewModel.Activate();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            this.NodesPanelViewModel.Deactivate();
        }
    }
}
