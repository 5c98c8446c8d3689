/*
 * Gives the restraints scope a toolbar that holds a single wrapper around the restraint tool.
 * Activating the toolbar runs the base activation first and then activates that tool through the
 * base command.
 */
using System.ComponentModel;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Restraints.Tools
{
	internal sealed class RestraintsEditorScopeToolbarManager : ScopeToolbarManager, INotifyPropertyChanged, IRestraintsEditorScopeToolbarManager
	{
		public RestraintsEditorScopeToolbarManager(IViewportsManager context, IRestraintTool restraintTool,
			IMessageBus messageBus)
			: base(context, messageBus)
		{
			// IRestraintTool is an IMatsEditorTool, so the injected tool is wrapped as it is.
			RestraintWrapper = new ToolWrapper(restraintTool);
		}

		public ToolWrapper RestraintWrapper { get; }

		public override void Activate()
		{
			base.Activate();

			ExecuteActivateToolCommand(RestraintWrapper);
		}
	}
}
