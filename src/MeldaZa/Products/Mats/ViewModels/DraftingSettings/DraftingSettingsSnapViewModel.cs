/*
 * Edits snap spacing, equal X and Y spacing, structural and drawing grid snapping, and the
 * snapping grid switch in the drafting settings pop-up. It shares the snapping settings object
 * with the object snap panel but writes back only its own six fields, so closing one panel leaves
 * the other's values as they are.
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
	/// Pop-up panel for snapping to the snap spacing, the structural grid and the drawing grid.
	/// </summary>
	internal sealed class DraftingSettingsSnapViewModel : DraftingSettingsPanelViewModelBase<IDraftingSettingsSnapView, SnappingSettings>, IDraftingSettingsSnapViewModel
	{
		public DraftingSettingsSnapViewModel(Lazy<IDraftingSettingsSnapView> view, IViewModelServices services, IReportAvailabilityChecker reportAvailabilityChecker)
			: base(view, services, reportAvailabilityChecker, nameof(DraftingFeature.Snap))
		{
		}

		protected override SnappingSettings Copy(Model.DraftingSettings model) =>
			SnappingSettings.FromStorageModel(model.SnappingSettings.ToStorageModel());

		protected override bool Apply(SnappingSettings edited, SnappingSettings opened, Model.DraftingSettings model)
		{
			var target = model.SnappingSettings;
			// Each Assign compares the panel's value with its value when the panel opened, not
			// with the model, so a toggle made elsewhere while the panel is open survives. The |
			// operator evaluates all six even after one reports a change.
			return Assign(edited.SnapSpacingX, opened.SnapSpacingX, v => target.SnapSpacingX = v)
				| Assign(edited.SnapSpacingY, opened.SnapSpacingY, v => target.SnapSpacingY = v)
				| Assign(edited.EqualXAndYSpacing, opened.EqualXAndYSpacing, v => target.EqualXAndYSpacing = v)
				| Assign(edited.SnapStructuralGrid, opened.SnapStructuralGrid, v => target.SnapStructuralGrid = v)
				| Assign(edited.SnapDrawingGrid, opened.SnapDrawingGrid, v => target.SnapDrawingGrid = v)
				| Assign(edited.SnappingGridEnabled, opened.SnappingGridEnabled, v => target.SnappingGridEnabled = v);
		}

		bool IPopupPanel<IDraftingSettingsSnapView>.IsValid => this.IsValid;
	}
}
