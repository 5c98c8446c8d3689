/*
 * Makes the restraints panel an editor scope. Activation and deactivation are forwarded to the
 * panel view model after the base scope's own step. Activation is refused unless the active
 * viewport is a model-editor viewport and the model has at least one load case definition.
 */
using System;
using System.Linq;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Views.API.Core;
using IProjectContext = MeldaZa.Products.Mats.Core.API.IProjectContext;
using IViewportsManager = MeldaZa.Products.Mats.Viewports.API.IViewportsManager;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Restraints
{
	internal sealed class RestraintsEditorScope : EditorScope, IRestraintsEditorScope
	{
		private readonly IViewportsManager viewports;

		public RestraintsEditorScope(IRestraintsEditorPanelViewModel panelViewModel, IViewportsManager viewports, IProjectContext projectContext)
			: base(Strings.StringRestraint, projectContext)
		{
			PanelViewModel = panelViewModel ?? throw new ArgumentNullException(nameof(panelViewModel));
			this.viewports = viewports ?? throw new ArgumentNullException(nameof(viewports));
		}

		public IRestraintsEditorPanelViewModel PanelViewModel { get; }

		public override bool IsPanelViewCreated => PanelViewModel.IsViewCreated;

		public override IView PanelView => PanelViewModel.View;

		/// <summary>
		/// For example, a model with no load case definitions cannot enter this scope, even from a
		/// model-editor viewport.
		/// </summary>
		public override bool CanActivate()
		{
			return base.CanActivate() && viewports.ActiveViewport is IModelEditorViewport &&
			       Project.Model.LoadCaseDefinitions.Any();
		}

		public override void Activate()
		{
			base.Activate();

			PanelViewModel.Activate();
		}

		public override void Deactivate()
		{
			base.Deactivate();

			PanelViewModel.Deactivate();
		}
	}
}
