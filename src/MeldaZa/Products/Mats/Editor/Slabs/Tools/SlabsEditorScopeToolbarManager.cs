/*
 * Manages the slab editor's toolbar. It wraps the rectangle, circle and polygon add tools in
 * ToolWrappers and makes the rectangle tool the default on Activate. Toggle requests from the
 * message bus become activation of the matching wrapper. The diameter, radius and three-point
 * circle tools are given the shared circle wrapper and this manager. After a model change that is
 * not an undo or redo, the active tool is activated again and the circle tool falls back to its
 * default variant.
 */
namespace MeldaZa.Products.Mats.Editor.Slabs.Tools
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using MeldaZa.Products.Mats.Core.API;
    using MeldaZa.Products.Mats.Core.Application;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;


    internal sealed class SlabsEditorScopeToolbarManager : ScopeToolbarManager, ISlabsEditorScopeToolbarManager
    {
        private readonly IToolServices services;

        private readonly IAddRectangleSlabTool addRectangleSlabTool;

        private readonly IAddPolygonSlabTool addPolygonSlabTool;

        /// <summary>
        /// The three main tools are required and throw ArgumentNullException when null. They are
        /// kept both raw, for comparison with toggle requests, and in wrappers used for activation.
        /// </summary>
        public SlabsEditorScopeToolbarManager(
            IToolServices services, 
            IAddRectangleSlabTool addRectangleSlabTool, 
            IAddSlabCircleTool addSlabCircleTool,
            IAddPolygonSlabTool addPolygonSlabTool,
            IAddSlabCircleDiameterTool diameterTool,
            IAddSlabCircleByRadiusTool radiusTool,
            IAddSlabCircleByThreePointsTool threePointsTool)
            : base(services.Viewports, services.MessageBus)
        {
            this.services = services;
            this.addRectangleSlabTool = addRectangleSlabTool ?? throw new ArgumentNullException(nameof(addRectangleSlabTool));
            this.CircleTool = addSlabCircleTool ?? throw new ArgumentNullException(nameof(addSlabCircleTool));
            this.addPolygonSlabTool = addPolygonSlabTool ?? throw new ArgumentNullException(nameof(addPolygonSlabTool));

            this.AddRectangleSlabWrapper = new ToolWrapper(addRectangleSlabTool) { CanDeactivateFromUI = false };
            this.AddCircleSlabWrapper = new ToolWrapper(addSlabCircleTool) { CanDeactivateFromUI = false };
            this.AddPolygonSlabWrapper = new ToolWrapper(addPolygonSlabTool) { CanDeactivateFromUI = false };
            
            // All three circle variants point at the one circle wrapper and at this manager.
            diameterTool.Wrapper = this.AddCircleSlabWrapper;
            diameterTool.Toolbar = this;

            radiusTool.Wrapper = this.AddCircleSlabWrapper;
            radiusTool.Toolbar = this;

            threePointsTool.Wrapper = this.AddCircleSlabWrapper;
            threePointsTool.Toolbar = this;

            services.MessageBus.ToggleToolRequested += this.MessageBusToggleToolRequested;
            services.MessageBus.EditorSlabsSelectionChanged += this.MessageBusEditorSlabsSelectionChanged;
            services.ProjectContext.ModelChanged += this.ProjectContext_ModelChanged;
        }

        public ToolWrapper AddRectangleSlabWrapper { get; }

        public ToolWrapper AddCircleSlabWrapper { get; }

        public ToolWrapper AddPolygonSlabWrapper { get; }

        public IAddSlabCircleTool CircleTool { get; }

        public override void Activate()
        {
            base.Activate();
            // The rectangle tool is the default when the scope is activated.
            this.ExecuteActivateToolCommand(this.AddRectangleSlabWrapper);
        }

        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1125:UseShorthandForNullableTypes", Justification = "Keep it as is")]
        protected override void ExecuteActivateToolCommand(object parameter)
        {
            // Parameters other than a ToolWrapper are ignored.
            if (!(parameter is ToolWrapper tool))
            {
                return;
            }

            var toolWrappers = new[]
            { 
                this.AddRectangleSlabWrapper, 
                this.AddCircleSlabWrapper, 
                this.AddPolygonSlabWrapper
            };

            base.ExecuteActivateToolCommand(parameter);
            
            // After the base activation, choosing one of the three slab wrappers redraws slabs and
            // focuses the editor, unless the template tab is visible.
            if (toolWrappers.Any(item => item == tool) && !this.services.GuiController.IsTemplateTabVisible)
            {
                this.RefreshSlabs();
                this.EditorViewport.Editor.Focus();
            }
        }

        protected override void RefreshToolStates()
        {
        }

        private void ProjectContext_ModelChanged(object sender, ModelChangedEventArgs e)
        {
            // Undo and redo changes leave the active tool as it is.
            if (e.IsUndoRedo)
            {
                return;
            }

            // Switch user to the default tool
            if (this.ActiveTool != null)
            {
                // Re-runs activation for the current tool. For a slab wrapper, while the template
                // tab is hidden, this also redraws slabs and refocuses the editor.
                this.ExecuteActivateToolCommand(this.ActiveTool);
            }

            this.CircleTool.SilentlySwitchToDefaultTool();
        }

        private void MessageBusToggleToolRequested(object sender, RequestToggleToolEventArgs e)
        {
            // Matched by reference against the raw tool instances; requests for any other tool are
            // ignored.
            if (e.Tool == this.addRectangleSlabTool)
            {
                this.ExecuteActivateToolCommand(this.AddRectangleSlabWrapper);
            }
            else if (e.Tool == this.CircleTool)
            {
                this.ExecuteActivateToolCommand(this.AddCircleSlabWrapper);
            }
            else if (e.Tool == this.addPolygonSlabTool)
            {
                this.ExecuteActivateToolCommand(this.AddPolygonSlabWrapper);
            }
        }

        private void MessageBusEditorSlabsSelectionChanged(object sender, EventArgs e)
        {
            this.RefreshToolStates();
        }

        /// <summary>
        /// Redraws slabs and their dependencies through the viewports' renderer.
        /// </summary>
        private void RefreshSlabs()
        {
            this.Viewports.Renderer.RedrawSlabsAndDependencies();
        }
    }
}
