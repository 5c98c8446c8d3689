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
	/// Pop-up panel for the drawing grid spacing.
	/// </summary>
	internal sealed class DraftingSettingsDrawingGridViewModel : DraftingSettingsPanelViewModelBase<IDraftingSettingsDrawingGridView, DrawingGridSettings>, IDraftingSettingsDrawingGridViewModel
	{
		/// <summary>
		/// nameof yields the string "DrawingGrid", which is the feature key this panel passes to
		/// the base.
		/// </summary>
		public DraftingSettingsDrawingGridViewModel(Lazy<IDraftingSettingsDrawingGridView> view, IViewModelServices services, IReportAvailabilityChecker reportAvailabilityChecker)
			: base(view, services, reportAvailabilityChecker, nameof(DraftingFeature.DrawingGrid))
		{
		}

		/// <summary>
		/// Builds the panel's settings from the storage form of the model's drawing grid settings,
		/// instead of handing out model.DrawingGridSettings itself.
		/// </summary>
		protected override DrawingGridSettings Copy(Model.DraftingSettings model) =>
			DrawingGridSettings.FromStorageModel(model.DrawingGridSettings.ToStorageModel());

		/// <summary>
		/// Writes the edited fields into the model's own DrawingGridSettings. Assign gets the
		/// edited value, the value when the panel opened, and a setter.
		/// </summary>
		protected override bool Apply(DrawingGridSettings edited, DrawingGridSettings opened, Model.DraftingSettings model)
		{
			var target = model.DrawingGridSettings;
			// The non-short-circuit | runs every Assign. With ||, the fields after the first one
			// that returns true would be skipped. The result is true if any Assign returned true.
			return Assign(edited.SpacingX, opened.SpacingX, v => target.SpacingX = v)
				| Assign(edited.SpacingY, opened.SpacingY, v => target.SpacingY = v)
				| Assign(edited.EqualXAndYSpacing, opened.EqualXAndYSpacing, v => target.EqualXAndYSpacing = v)
				| Assign(edited.GridEnabled, opened.GridEnabled, v => target.GridEnabled = v);
		}

		/// <summary>
		/// This explicit implementation maps IPopupPanel's IsValid onto this class's IsValid.
		/// </summary>
		bool IPopupPanel<IDraftingSettingsDrawingGridView>.IsValid => this.IsValid;
	}
}
