/*
 * Editor scope for contours. It can activate only when the solver state is SolveCompleted and the
 * active viewport is a model editor viewport. It passes its panel view, activation and
 * deactivation on to the panel view model, and builds viewport titles from the viewport's selected
 * contour item.
 */
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using System;
using System.Linq;

namespace MeldaZa.Products.Mats.Editor.Contours
{
	/// <summary>
	/// An editor scope
	/// </summary>
	internal sealed class ContoursEditorScope : EditorScope, IContoursEditorScope
	{
		private readonly ISolverResultsService solverResultsService;
		private readonly IViewportsManager viewports;

		public ContoursEditorScope(IContoursEditorPanelViewModel panelViewModel,
			IProjectContext project,
			ISolverResultsService solverResultsService,
			IViewportsManager viewports)
			: base(Strings.StringContours, project)
		{
			this.solverResultsService = solverResultsService;
			this.viewports = viewports;

			this.PanelViewModel = panelViewModel ?? throw new ArgumentNullException(nameof(panelViewModel));
		}

		public IContoursEditorPanelViewModel PanelViewModel { get; }

		/// <summary>
		/// Gets the side panel view.
		/// </summary>
		public override IView PanelView => this.PanelViewModel.View;

		/// <summary>
		/// Gets if the side panel view is created.
		/// </summary>
		public override bool IsPanelViewCreated => this.PanelViewModel.IsViewCreated;

		public override void ResetExpanders()
		{
			var expanders = this.GetExpanders();
			// Every scope expander is opened, and then the tree's own expansion state is reset
			// through the panel.
			expanders.ForEach(item => item.IsExpanded = true);
			this.PanelViewModel.ResetIsExpanded();
		}

		/// <summary>
		/// Creates a viewport title for perticular style.
		/// </summary>
		public override string CreateTitle(IViewport viewport)
		{
			var selectedItem = (viewport as IModelEditorViewport)?.EditorContext.Contours.SelectedItem as ContourTreeItem;

			if (selectedItem != null)
			{
				// Titles of the item's parent path are joined with " - ". For example, titles "A"
				// and "B" with unit symbol "m" give "A - B (m)", followed by the viewport display
				// id.
				var titlePath = string.Join(" - ", selectedItem.GetParentPath().Select(p => p.Title));
				var unit = selectedItem.GetUnit();

				// Headers and items without a unit get no unit suffix.
				if (!selectedItem.IsHeader && unit != null)
				{
					return titlePath + " (" + unit.SelectedUnit.UnitSymbol.Symbol + ")" + ViewportBaseCounter.GetDisplayId(viewport);
				}

				return titlePath + ViewportBaseCounter.GetDisplayId(viewport);
			}

			// With no selected contour item the base title is used. A null viewport adds nothing,
			// because concatenating null yields an empty string.
			return this.BaseTitle + (viewport != null ? ViewportBaseCounter.GetDisplayId(viewport) : null);
		}

		public override bool CanActivate() => this.solverResultsService.State == SolverStateEnum.SolveCompleted && this.viewports.ActiveViewport is IModelEditorViewport;

		public override void Activate()
		{
			// Base activation runs first and then the panel's Activate, which redraws contours for
			// the active viewport.
			base.Activate();

			this.PanelViewModel.Activate();
		}

		/// <summary>
		/// Forces all the scope objects to unload.
		/// Called when another scope is activated.
		/// </summary>
		public override void Deactivate()
		{
			base.Deactivate();

			this.PanelViewModel.Deactivate();
		}
	}
}
