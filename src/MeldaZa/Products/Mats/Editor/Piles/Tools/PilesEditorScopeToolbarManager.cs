/*
 * Toolbar manager for the piles editor scope, holding a single wrapper around the add piles tool.
 * Activating the scope activates that wrapper. Whenever a tool activation leaves the scope active
 * with no tool, the add tool is activated again, so it acts as the default. RefreshToolStates
 * keeps the wrapper visible, and RefreshAddToolRender repaints the editor viewport only while the
 * project model is not being changed.
 */
using System;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;

using MeldaZa.Products.Mats.Editor.API;

namespace MeldaZa.Products.Mats.Editor.Piles.Tools
{
    internal sealed class PilesEditorScopeToolbarManager : ScopeToolbarManager, IPilesEditorScopeToolbarManager
    {
        private readonly IToolServices services;

        public PilesEditorScopeToolbarManager(IToolServices services, IAddPilesTool addPilesTool)
            : base(services.Viewports, services.MessageBus)
        {
            if (addPilesTool == null)
            {
                throw new ArgumentNullException(nameof(addPilesTool));
            }

            this.services = services;
            AddWrapper = new ToolWrapper(addPilesTool);
        }

        public ToolWrapper AddWrapper { get; }

        public override void Activate()
        {
            base.Activate();
            this.ExecuteActivateToolCommand(AddWrapper);
        }

        public void RefreshAddToolRender()
        {
            if (!this.services.ProjectContext.IsModelBeingChanged())
            {
                this.EditorViewport?.Renderer.Invalidate();
            }
        }

        protected override void ExecuteActivateToolCommand(object parameter)
        {
            base.ExecuteActivateToolCommand(parameter);
            if (IsActive && ActiveTool == null)
            {
                ExecuteActivateToolCommand(AddWrapper);
            }
        }

        protected override void RefreshToolStates()
        {
            AddWrapper.IsVisible = true;
        }
    }
}
