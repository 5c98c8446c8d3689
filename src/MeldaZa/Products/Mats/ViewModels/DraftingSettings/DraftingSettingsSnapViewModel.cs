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

		protected override bool Apply(SnappingSettings edited, Model.DraftingSettings model)
		{
			var target = model.SnappingSettings;
			return Assign(edited.SnapSpacingX, target.SnapSpacingX, v => target.SnapSpacingX = v)
				| Assign(edited.SnapSpacingY, target.SnapSpacingY, v => target.SnapSpacingY = v)
				| Assign(edited.EqualXAndYSpacing, target.EqualXAndYSpacing, v => target.EqualXAndYSpacing = v)
				| Assign(edited.SnapStructuralGrid, target.SnapStructuralGrid, v => target.SnapStructuralGrid = v)
				| Assign(edited.SnapDrawingGrid, target.SnapDrawingGrid, v => target.SnapDrawingGrid = v)
				| Assign(edited.SnappingGridEnabled, target.SnappingGridEnabled, v => target.SnappingGridEnabled = v);
		}

		bool IPopupPanel<IDraftingSettingsSnapView>.IsValid => this.IsValid;
	}
}
