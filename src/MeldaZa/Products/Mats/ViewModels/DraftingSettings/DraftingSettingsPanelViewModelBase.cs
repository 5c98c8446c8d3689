using System;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.ViewModels.DraftingSettings
{
	/// <summary>
	/// Drafting settings pop-up of the status bar: it edits a copy of the model's settings while
	/// open and writes what was edited in it back as one undoable edit when it closes.
	/// </summary>
	internal abstract class DraftingSettingsPanelViewModelBase<TView, TSettings> : MatsPopupPanelViewModelBase<TView>
		where TView : class, IView
		where TSettings : class
	{
		private readonly IReportAvailabilityChecker reportAvailabilityChecker;
		private TSettings settings;
		private TSettings opened;

		protected DraftingSettingsPanelViewModelBase(Lazy<TView> view, IViewModelServices services, IReportAvailabilityChecker reportAvailabilityChecker, string title)
			: base(view, services, title)
		{
			this.reportAvailabilityChecker = reportAvailabilityChecker;
		}

		/// <summary>
		/// The edited copy the panel binds to.
		/// </summary>
		public TSettings Settings
		{
			get => this.settings;
			private set => this.SetProperty(ref this.settings, value);
		}

		protected Model.DraftingSettings ModelSettings => this.Services.ProjectContext.Model.DraftingSettings;

		protected abstract TSettings Copy(Model.DraftingSettings model);

		/// <summary>
		/// Copies into the model's settings the values edited in the panel, those that differ from
		/// the copy taken when it opened, so a flag the status bar toggled meanwhile is kept;
		/// returns whether any was edited.
		/// </summary>
		protected abstract bool Apply(TSettings edited, TSettings opened, Model.DraftingSettings model);

		protected override void OnOpen()
		{
			base.OnOpen();
			this.opened = this.Copy(this.ModelSettings);
			this.Settings = this.Copy(this.ModelSettings);
		}

		/// <summary>
		/// A display setting only: neither the analytical model nor the reports become outdated.
		/// PopupClosed is raised last, once the model holds the panel's values, for the status bar
		/// to read its toggles again. As in the coordinates pop-up, nothing edited records no edit:
		/// Apply tried on a copy of the model's settings tells whether anything was.
		/// </summary>
		protected override void OnClose()
		{
			if (this.Apply(this.Settings, this.opened, Model.DraftingSettings.FromStorageModel(this.ModelSettings.ToStorageModel())))
			{
				using (this.Services.UndoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false))
				{
					using (this.reportAvailabilityChecker.Disable())
					{
						this.Services.Editor.Edit(() => this.Apply(this.Settings, this.opened, this.ModelSettings));
						this.reportAvailabilityChecker.MarkCurrent();
					}
				}
			}

			var model = this.ModelSettings;
			this.Services.SettingsManager.DrawingGrid = model.DrawingGridSettings;
			this.Services.SettingsManager.DynamicInput = model.DynamicInputSettings;
			this.Services.SettingsManager.SnappingSettings = model.SnappingSettings;
			this.Services.Viewports.Renderer.Invalidate();
			this.FocusActiveEditor();
			base.OnClose();
		}

		/// <summary>
		/// Sets the target through the setter only when the edited value differs from the opened one.
		/// </summary>
		protected static bool Assign<T>(T value, T opened, Action<T> set)
		{
			if (Equals(value, opened))
			{
				return false;
			}

			set(value);
			return true;
		}
	}
}
