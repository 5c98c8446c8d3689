using System;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.ViewModels.DraftingSettings
{
	/// <summary>
	/// Drafting settings pop-up of the status bar: it edits a copy of the model's settings while
	/// open and writes the copy back as one undoable edit when it closes.
	/// </summary>
	internal abstract class DraftingSettingsPanelViewModelBase<TView, TSettings> : MatsPopupPanelViewModelBase<TView>
		where TView : class, IView
		where TSettings : class
	{
		private readonly IReportAvailabilityChecker reportAvailabilityChecker;
		private TSettings settings;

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
		/// Copies the edited values into the model's settings; returns whether any differed.
		/// </summary>
		protected abstract bool Apply(TSettings edited, Model.DraftingSettings model);

		protected override void OnOpen()
		{
			base.OnOpen();
			this.Settings = this.Copy(this.ModelSettings);
		}

		/// <summary>
		/// A display setting only: neither the analytical model nor the reports become outdated.
		/// </summary>
		protected override void OnClose()
		{
			base.OnClose();
			using (this.Services.UndoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false))
			{
				using (this.reportAvailabilityChecker.Disable())
				{
					this.Services.Editor.Edit(() => this.Apply(this.Settings, this.ModelSettings));
					this.reportAvailabilityChecker.MarkCurrent();
				}
			}

			var model = this.ModelSettings;
			this.Services.SettingsManager.DrawingGrid = model.DrawingGridSettings;
			this.Services.SettingsManager.DynamicInput = model.DynamicInputSettings;
			this.Services.SettingsManager.SnappingSettings = model.SnappingSettings;
			this.Services.Viewports.Renderer.Invalidate();
			this.FocusActiveEditor();
		}

		/// <summary>
		/// Sets the target through the setter only when the value differs.
		/// </summary>
		protected static bool Assign<T>(T value, T current, Action<T> set)
		{
			if (Equals(value, current))
			{
				return false;
			}

			set(value);
			return true;
		}
	}
}
