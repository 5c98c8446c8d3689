/*
 * Popup panel for choosing the precision of status bar coordinates. On open it fills Precisions
 * with the formatter's allowed values and selects the one stored in the model's StatusBarSettings.
 * On close it writes the choice back through Services.Editor.Edit and refreshes the status bar.
 * Foot/inch and floating-point precisions are stored separately, and IsFootUnit decides which one
 * is read and written.
 */
using App.ModelMapping;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Views.API;
using System;
using System.Linq;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.ViewModels.DraftingSettings
{
	internal sealed class DraftingSettingsCoordinatesViewModel : MatsPopupPanelViewModelBase<IDraftingSettingsCoordinatesView>, IDraftingSettingsCoordinatesViewModel
	{
		private readonly IReportAvailabilityChecker reportAvailabilityChecker;
		private AttributePrecision precision;

		public RadObservableCollection<AttributePrecision> Precisions { get; } = new RadObservableCollection<AttributePrecision>();

		public DraftingSettingsCoordinatesViewModel(Lazy<IDraftingSettingsCoordinatesView> view, IViewModelServices services, IReportAvailabilityChecker reportAvailabilityChecker) :
			base(view, services, CoreAssets.Localizer.Strings.StringCoordinates)
		{
			this.reportAvailabilityChecker = reportAvailabilityChecker;
		}

		public AttributePrecision Precision
		{
			get => this.precision;
			set
			{
				if (this.precision != value)
				{
					this.precision = value;
					this.RaisePropertyChanged(nameof(this.Precision));
				}
			}
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			this.Precisions.Clear();
			// The list is rebuilt on every open so it follows the current geometry unit formatter,
			// capped at MatsModelHelper.MaxAvailablePrecision. It must be filled before Set, which
			// looks up its entries.
			this.Precisions.AddRange(Services.ProjectContext.Model.Units.GeometryDimension.UnitValueFormatter.GetAllowedPrecisions(MatsModelHelper.MaxAvailablePrecision));
			this.Set(Services.ProjectContext.Model.DraftingSettings.StatusBarSettings);
		}

		protected override void OnClose()
		{
			base.OnClose();
			// Set before saving, so coordinates are shown even when the precision is unchanged and
			// SaveChanges returns early.
			Services.SettingsManager.StatusBar.ShowCoordinates = true;
			this.SaveChanges();
			Services.GuiController.StatusBar.RefreshLastCurrentCoordinate();
			this.FocusActiveEditor();
		}

		private void SaveChanges()
		{
			var settings = Services.ProjectContext.Model.DraftingSettings.StatusBarSettings;
			// An unchanged precision returns early, skipping the edit, the report checker and the
			// SettingsManager assignment.
			var precision = this.IsFootUnit() ? settings.FootInchPrecision : settings.FloatingPointPrecision;
			if (precision == this.Precision.Precision)
				return;
			// The edit runs inside both scopes, and MarkCurrent is called before the report
			// checker scope is disposed.
			using (Services.UndoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false))
			{
				using (this.reportAvailabilityChecker.Disable())
				{
					Services.Editor.Edit(() =>
					{
						if (this.IsFootUnit())
						{
							settings.FootInchPrecision = this.Precision.Precision;
						}
						else
						{
							settings.FloatingPointPrecision = this.Precision.Precision;
						}
					}, null);
					this.reportAvailabilityChecker.MarkCurrent();
				}
			}
			Services.SettingsManager.StatusBar = settings;
		}

		private bool IsFootUnit()
		{
			// This is an exact type comparison, so a formatter derived from FootUnitValueFormatter
			// counts as not foot.
			return Services.ProjectContext.Model.Units.GeometryDimension.UnitValueFormatter.GetType() == typeof(CoreAssets.Units.Formatters.FootUnitValueFormatter);
		}

		private void Set(StatusBarSettings settings)
		{
			var defaultSettings = ModelFactory.CreateDraftingSettings(Services.ProjectContext.Model.ModelInfo.UnitSystem).StatusBarSettings;
			var current = this.IsFootUnit() ? settings.FootInchPrecision : settings.FloatingPointPrecision;
			var defaultPrecision = this.IsFootUnit() ? defaultSettings.FootInchPrecision : defaultSettings.FloatingPointPrecision;
			// If the stored precision is not among the allowed values, the precision from freshly
			// created default drafting settings for the model's unit system is used. First throws
			// if that one is missing as well.
			this.Precision = this.Precisions.FirstOrDefault(item => item.Precision == current) ?? this.Precisions.First(item => item.Precision == defaultPrecision);
		}

		bool IPopupPanel<IDraftingSettingsCoordinatesView>.IsValid => this.IsValid;
	}
}
