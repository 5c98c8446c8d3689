using System;
using System.Linq;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Dto;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Viewports.API;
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
			return Assign(edited.Enabled, opened.Enabled, v => target.Enabled = v)
				| Assign(edited.ShowInputBoxes, opened.ShowInputBoxes, v => target.ShowInputBoxes = v)
				| Assign(edited.ShowPrompt, opened.ShowPrompt, v => target.ShowPrompt = v)
				| Assign(edited.Precision, opened.Precision, v => target.Precision = v);
		}

		/// <summary>
		/// As the status bar's toggle does, a change of the flag is pushed into every open model
		/// editor, since each editor holds its own config.
		/// </summary>
		protected override void OnClose()
		{
			var enabled = this.ModelSettings.DynamicInputSettings.Enabled;
			base.OnClose();
			if (this.ModelSettings.DynamicInputSettings.Enabled != enabled)
			{
				foreach (var modelEditorViewport in this.Services.Viewports.Viewports.OfType<IModelEditorViewport>())
				{
					modelEditorViewport.Editor.DynamicInput.Config.Enabled = this.ModelSettings.DynamicInputSettings.Enabled;
				}
			}
		}

		bool IPopupPanel<IDraftingSettingsDynamicInputView>.IsValid => this.IsValid;
	}
}
