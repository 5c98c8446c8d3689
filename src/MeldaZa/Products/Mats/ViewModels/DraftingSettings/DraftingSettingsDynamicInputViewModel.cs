/*
 * Edits the dynamic input settings (on/off, input boxes, prompt and precision) in the drafting
 * settings pop-up. The panel base calls Copy twice when the panel opens. When it closes, the base
 * calls Apply first on a throwaway copy of the model and then inside an undoable edit on the model
 * itself.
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
	/// Pop-up panel for the dynamic input boxes and prompt shown beside the cursor.
	/// </summary>
	internal sealed class DraftingSettingsDynamicInputViewModel : DraftingSettingsPanelViewModelBase<IDraftingSettingsDynamicInputView, DynamicInputSettings>, IDraftingSettingsDynamicInputViewModel
	{
		public DraftingSettingsDynamicInputViewModel(Lazy<IDraftingSettingsDynamicInputView> view, IViewModelServices services, IReportAvailabilityChecker reportAvailabilityChecker)
			: base(view, services, reportAvailabilityChecker, nameof(DraftingFeature.DynamicInput))
		{
		}

		protected override DynamicInputSettings Copy(Model.DraftingSettings model) =>
			DynamicInputSettings.FromStorageModel(model.DynamicInputSettings.ToStorageModel());

		protected override bool Apply(DynamicInputSettings edited, DynamicInputSettings opened, Model.DraftingSettings model)
		{
			var target = model.DynamicInputSettings;
			// The single | rather than || runs every Assign even after one returns true. With
			// short-circuiting, any field edited after the first changed one would never be
			// written.
			return Assign(edited.Enabled, opened.Enabled, v => target.Enabled = v)
				| Assign(edited.ShowInputBoxes, opened.ShowInputBoxes, v => target.ShowInputBoxes = v)
				| Assign(edited.ShowPrompt, opened.ShowPrompt, v => target.ShowPrompt = v)
				| Assign(edited.Precision, opened.Precision, v => target.Precision = v);
		}

		bool IPopupPanel<IDraftingSettingsDynamicInputView>.IsValid => this.IsValid;
	}
}
