/*
 * Edits the object snapping fields of the shared snapping settings in the drafting settings
 * pop-up. The panel base calls Copy when the panel opens, then Apply when it closes: once on a
 * copy to test for changes, once inside the undoable edit. The snap pop-up edits other fields of
 * the same settings object, so this panel writes back only its own four.
 */
using System;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Dto;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.DraftingSettings
{
	/// <summary>
	/// Pop-up panel for snapping to objects, their centroids and intersections.
	/// </summary>
	internal sealed class DraftingSettingsObjectSnapViewModel : DraftingSettingsPanelViewModelBase<IDraftingSettingsObjectSnapView, SnappingSettings>, IDraftingSettingsObjectSnapViewModel
	{
		public DraftingSettingsObjectSnapViewModel(Lazy<IDraftingSettingsObjectSnapView> view, IViewModelServices services, IReportAvailabilityChecker reportAvailabilityChecker)
			: base(view, services, reportAvailabilityChecker, nameof(DraftingFeature.ObjectSnap))
		{
		}

		protected override SnappingSettings Copy(Model.DraftingSettings model) =>
			SnappingSettings.FromStorageModel(model.SnappingSettings.ToStorageModel());

		protected override bool Apply(SnappingSettings edited, SnappingSettings opened, Model.DraftingSettings model)
		{
			var target = model.SnappingSettings;
			// The non-short-circuit | compares all four fields. For example, if SnapIntersection
			// was false when the panel opened and is true now, only that field is written.
			return Assign(edited.SnapObjects, opened.SnapObjects, v => target.SnapObjects = v)
				| Assign(edited.SnapObjectsCentroid, opened.SnapObjectsCentroid, v => target.SnapObjectsCentroid = v)
				| Assign(edited.SnapIntersection, opened.SnapIntersection, v => target.SnapIntersection = v)
				| Assign(edited.ObjectSnappingEnabled, opened.ObjectSnappingEnabled, v => target.ObjectSnappingEnabled = v);
		}

		bool IPopupPanel<IDraftingSettingsObjectSnapView>.IsValid => this.IsValid;
	}
}
