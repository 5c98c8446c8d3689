/*
 * Holds the nodes panel's settings for the multiple-node tools: the kind of input, a node count
 * and a spacing. It publishes all three on the message bus each time one changes and each time the
 * panel is activated, and the circular tool takes its node count from that message. Activation and
 * deactivation are passed on to the toolbar manager. Activation also refreshes commands and
 * bindings, puts the active viewport into its regular view and turns off that viewport's built-in
 * tool.
 */
using System;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;

namespace MeldaZa.Products.Mats.Editor.Nodes
{
    /// <summary>
    /// The nodes scope's panel: the node tools and how many nodes the line tool places (a count or
    /// a spacing), which it hands to the tools through the message bus.
    /// </summary>
    internal sealed class NodesEditorPanelViewModel : MatsViewModelBase<INodesEditorPanelView>, INodesEditorPanelViewModel
    {
        /// <summary>
        /// These defaults give 2 nodes, the same starting count the circular tool holds, so the
        /// panel and the tool agree before the first message is sent.
        /// </summary>
        private MultipleNodesType addType = MultipleNodesType.NumberOfNodes;
        private int nodesCount = 2;
        private double nodesSpacing = 1;

        public NodesEditorPanelViewModel(Lazy<INodesEditorPanelView> view, IViewModelServices services,
            INodesEditorScopeToolbarManager toolbarManager, IDisplayOptionsViewModelFactory displayOptionsViewModelFactory)
            : base(view, services)
        {
            this.Toolbar = toolbarManager ?? throw new ArgumentNullException(nameof(toolbarManager));
            this.DisplayOptionsPopup = (displayOptionsViewModelFactory ?? throw new ArgumentNullException(nameof(displayOptionsViewModelFactory))).Create(ScopeType.Nodes);
        }

        public INodesEditorScopeToolbarManager Toolbar { get; }

        public IDisplayOptionsViewModel DisplayOptionsPopup { get; }

        public MultipleNodesType AddType
        {
            get => this.addType;
            set
            {
                // A message goes out only when SetProperty reports a change, so setting the
                // current value again publishes nothing.
                if (this.SetProperty(ref this.addType, value))
                {
                    this.NotifyParameters();
                }
            }
        }

        public int NodesCount
        {
            get => this.nodesCount;
            set
            {
                if (this.SetProperty(ref this.nodesCount, value))
                {
                    this.NotifyParameters();
                }
            }
        }

        public double NodesSpacing
        {
            get => this.nodesSpacing;
            set
            {
                if (this.SetProperty(ref this.nodesSpacing, value))
                {
                    this.NotifyParameters();
                }
            }
        }

        public void Activate()
        {
            this.InitializeView();
            this.Toolbar.Activate();
            // Publishes the current values again on every activation, so listeners receive them
            // even when nothing has changed since the last message.
            this.NotifyParameters();
            this.InvalidateCommands();
            this.RefreshAllProperties();
            this.SetActiveViewportToRegularView();
            this.TurnOffActiveViewportBuiltInTool();
        }

        public void Deactivate()
        {
            this.InitializeView();
            this.Toolbar.Deactivate();
        }

        /// <summary>
        /// Cancelling the panel's work means cancelling the toolbar's active tool.
        /// </summary>
        public void CancelTools() => this.Toolbar.CancelTool();

        /// <summary>
        /// The message always carries all three values together, whichever one changed.
        /// </summary>
        private void NotifyParameters() => this.Services.MessageBus.NotifyMultipleNodesParametersChanged(this.addType, this.nodesCount, this.nodesSpacing);
    }
}
