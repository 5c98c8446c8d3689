/*
 * Keeps a section's point-load rows in step with the template engine. Load rebuilds Items from the
 * engine model when the section is visible. An edit to a row's force or moment properties goes
 * through only once neither the section nor any row has errors; each row then copies its final
 * values, and the section's parameter change is raised. Cancelling an edit in the view clears the
 * section's errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.Editor.Templates
{
	internal sealed class PointLoadParametersEditorViewModel :
		TemplateSectionViewModelBase<IPointLoadParametersEditorView>
	{
		public ObservableItemCollection<PointLoadItemViewModel> Items { get; } =
			new ObservableItemCollection<PointLoadItemViewModel>();

		public PointLoadParametersEditorViewModel (IPointLoadParametersEditorView view,
		                                           IViewModelServices services) : base(view, services, true)
		{
			Items.ItemChanged += Items_ItemChanged;
			view.EditionCanceled += View_EditionCanceled;
		}

		public override bool CheckIsValid ()
		{
			if (IsValid && Items.All(item => item.IsValid))
			{
				// This is reached only when every item already reports IsValid. All stops at the
				// first false result, so items after a failing one are not checked. An empty Items
				// list counts as valid.
				return Items.Select(item => item.CheckIsValid()).All(item => item);
			}

			return false;
		}

		public override void Load (TemplateEngine engine)
		{
			base.Load(engine);

			if (engine.Model.Definition.PointLoads == null)
			{
				SetVisible(false);
				return;
			}

			SetVisible(engine.Model.Definition.PointLoads.IsVisible);

			Items.Clear();
			if (IsVisible)
			{
				Items.AddRange(engine.Model.PointLoads.Select(item => new PointLoadItemViewModel(item, Project)));
			}
		}

		private void View_EditionCanceled (object sender, EventArgs e)
		{
			ClearErrors();
		}

		private void Items_ItemChanged (object sender, ItemChangedEventArgs<PointLoadItemViewModel> e)
		{
			if (e.PropertyName != nameof(PointLoadItemViewModel.ForceZ) &&
			    e.PropertyName != nameof(PointLoadItemViewModel.MomentX) &&
			    e.PropertyName != nameof(PointLoadItemViewModel.MomentY))
			{
				return;
			}

			if (HasErrors)
			{
				return;
			}

			if (Items.Any(item => item.HasErrors))
			{
				return;
			}

			Items.ForEachItem(item => item.CopyFinalValues());
			OnParameterChanged();
		}
	}
}
