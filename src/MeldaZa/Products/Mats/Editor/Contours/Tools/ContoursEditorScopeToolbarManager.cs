/*
 * Toolbar manager for the contours scope. It activates the contours pointing tool on scope
 * activation, and falls back to that tool whenever an activate-tool command leaves the manager
 * active with no tool.
 */
using MeldaZa.Products.Mats.Editor.Core;

namespace MeldaZa.Products.Mats.Editor.Contours.Tools
{
	internal sealed class ContoursEditorScopeToolbarManager : ScopeToolbarManager, IContoursEditorScopeToolbarManager
	{
		public ContoursEditorScopeToolbarManager(IToolServices toolServices, IContoursPointingTool pointingTool) : base(toolServices.Viewports, toolServices.MessageBus)
		{
			this.PointingWrapper = new ToolWrapper(pointingTool);
		}

		public ToolWrapper PointingWrapper { get; }

		public override void Activate()
		{
			base.Activate();

			this.ExecuteActivateToolCommand(this.PointingWrapper);
		}

		protected override void ExecuteActivateToolCommand(object parameter)
		{
			base.ExecuteActivateToolCommand(parameter);

			// Covers commands that end with no active tool, for example when a tool is
			// deactivated, so the pointing tool takes over while the manager is active.
			if (this.IsActive && this.ActiveTool == null)
			{
				this.ExecuteActivateToolCommand(this.PointingWrapper);
			}
		}
	}
}
