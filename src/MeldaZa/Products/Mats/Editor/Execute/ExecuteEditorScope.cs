/*
 * Editor scope for solving the mesh. It reports its panel view through the injected panel view
 * model and passes activation and deactivation on to that view model after the base scope handles
 * them. It can activate only when the base allows it and the viewports manager has an active
 * editor.
 */
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Views.API.Core;
using System;

namespace MeldaZa.Products.Mats.Editor.Execute
{
	internal sealed class ExecuteEditorScope : EditorScope, IExecuteEditorScope
	{
		readonly IViewportsManager viewports;

		public ExecuteEditorScope(IExecuteEditorPanelViewModel panelViewModel, IViewportsManager viewports, IProjectContext project)
			: base(Strings.StringSolveMesh, project)
		{
			this.viewports = viewports;
			this.PanelViewModel = panelViewModel ?? throw new ArgumentNullException(nameof(panelViewModel));
		}

		public IExecuteEditorPanelViewModel PanelViewModel { get; }

		public override bool IsPanelViewCreated => this.PanelViewModel.IsViewCreated;

		public override IView PanelView => this.PanelViewModel.View;

		public override string CreateTitle(IViewport viewport)
		{
			// A null viewport adds nothing to the string, so the title is then just the base
			// title.
			return this.BaseTitle + viewport?.GetDisplayId();
		}

		public override bool CanActivate() => base.CanActivate() && viewports.ActiveEditor is not null;

		public override void Activate()
		{
			base.Activate();
			this.PanelViewModel.Activate();
		}

		public override void Deactivate()
		{
			base.Deactivate();
			this.PanelViewModel.Deactivate();
		}
	}
}
