/*
 * Edits the ten object colors of the application settings as one settings panel. The fields are
 * working copies: Set fills them from an ObjectsSettings, InitializeData uses the stored settings,
 * and ResetToDefaultValues uses ObjectsSettings.Default. CommitChanges writes all ten back to the
 * settings manager and triggers a full redraw only when at least one color differs from what was
 * stored. Adding a color means touching the field, its property, Set, HasChanged and CommitChanges
 * together, or it will not load, save or trigger a redraw.
 */
using System.Windows;
using System.Windows.Media;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.CoreAssets.GUI.Framework;
using System;

namespace MeldaZa.Products.Mats.ViewModels.Settings
{
	internal sealed class ObjectsSettingsPanelViewModel : ProjectDataPanelViewModelBase<IObjectsSettingsPanelView>, IObjectsSettingsPanelViewModel
	{
		/// <summary>
		/// Working values bound to the view; nothing reaches the settings manager until
		/// CommitChanges.
		/// </summary>
		private Color slabsColor;
		private Color columnsColor;
		private Color pilesColor;
		private Color nodesColor;
		private Color openingsColor;
		private Color springsColor;
		private Color restraintsColor;
		private Color slavedColor;
		private Color pointLoadsColor;
		private Color areaLoadsColor;

		public ObjectsSettingsPanelViewModel(Lazy<IObjectsSettingsPanelView> view, IViewModelServices services) : base(view, services)
		{
		}

		public Color SlabsColor
		{
			get {return slabsColor;}
			set
			{
				// Skipping equal values means Set raises a notification only for colors that
				// actually differ from the current ones.
				if(slabsColor != value)
				{
					slabsColor = value;
					RaisePropertyChanged(nameof(SlabsColor));
				}
			}
		}

		public Color ColumnsColor
		{
			get {return columnsColor;}
			set
			{
				if(columnsColor != value)
				{
					columnsColor = value;
					RaisePropertyChanged(nameof(ColumnsColor));
				}
			}
		}

		public Color PilesColor
		{
			get {return pilesColor;}
			set
			{
				if(pilesColor != value)
				{
					pilesColor = value;
					RaisePropertyChanged(nameof(PilesColor));
				}
			}
		}

		public Color NodesColor
		{
			get {return nodesColor;}
			set
			{
				if(nodesColor != value)
				{
					nodesColor = value;
					RaisePropertyChanged(nameof(NodesColor));
				}
			}
		}

		public Color OpeningsColor
		{
			get {return openingsColor;}
			set
			{
				if(openingsColor != value)
				{
					openingsColor = value;
					RaisePropertyChanged(nameof(OpeningsColor));
				}
			}
		}

		public Color SpringsColor
		{
			get {return springsColor;}
			set
			{
				if(springsColor != value)
				{
					springsColor = value;
					RaisePropertyChanged(nameof(SpringsColor));
				}
			}
		}

		public Color RestraintsColor
		{
			get {return restraintsColor;}
			set
			{
				if(restraintsColor != value)
				{
					restraintsColor = value;
					RaisePropertyChanged(nameof(RestraintsColor));
				}
			}
		}

		public Color SlavedColor
		{
			get {return slavedColor;}
			set
			{
				if(slavedColor != value)
				{
					slavedColor = value;
					RaisePropertyChanged(nameof(SlavedColor));
				}
			}
		}

		public Color PointLoadsColor
		{
			get {return pointLoadsColor;}
			set
			{
				if(pointLoadsColor != value)
				{
					pointLoadsColor = value;
					RaisePropertyChanged(nameof(PointLoadsColor));
				}
			}
		}

		public Color AreaLoadsColor
		{
			get {return areaLoadsColor;}
			set
			{
				if(areaLoadsColor != value)
				{
					areaLoadsColor = value;
					RaisePropertyChanged(nameof(AreaLoadsColor));
				}
			}
		}

		public override void InitializeData()
		{
			base.InitializeData();
			// Base initialization runs first, then the panel loads the currently stored colors.
			Set(Services.SettingsManager.ObjectsSettings);
		}

		public override void ResetToDefaultValues()
		{
			base.ResetToDefaultValues();
			// Defaults replace only the working colors here; the stored settings stay unchanged
			// until a commit.
			Set(ObjectsSettings.Default);
		}

		public override SettingsCommitResult CommitChanges()
		{
			ObjectsSettings settings = Services.SettingsManager.ObjectsSettings;
			// The comparison must run before the writes below: if the manager returns the same
			// instance each time, comparing after copying the colors in would always report no
			// change.
			bool changed = HasChanged();

			settings.SlabsColor		= SlabsColor;
			settings.ColumnsColor	= ColumnsColor;
			settings.PilesColor		= PilesColor;
			settings.NodesColor		= NodesColor;
			settings.OpeningsColor	= OpeningsColor;
			settings.SpringsColor	= SpringsColor;
			settings.RestraintsColor	= RestraintsColor;
			settings.SlavedColor	= SlavedColor;
			settings.PointLoadsColor = PointLoadsColor;
			settings.AreaLoadsColor	= AreaLoadsColor;

			// Assigning back through the manager's setter hands it the updated settings, which
			// matters if its getter returns a copy.
			Services.SettingsManager.ObjectsSettings = settings;

			// The redraw is skipped when every color matches, so committing an untouched panel
			// costs no redraw.
			if(changed)
				Services.Renderer.RedrawAll(true, true);

			// The base result is returned whether or not a redraw happened.
			return base.CommitChanges();
		}

		private bool HasChanged()
		{
			ObjectsSettings settings = Services.SettingsManager.ObjectsSettings;

			// The checks short-circuit: if only NodesColor differs, the fourth comparison returns
			// true and the rest are never evaluated.
			return settings.SlabsColor			!= SlabsColor		||
					settings.ColumnsColor		!= ColumnsColor		||
					settings.PilesColor			!= PilesColor		||
					settings.NodesColor			!= NodesColor		||
					settings.OpeningsColor		!= OpeningsColor	||
					settings.SpringsColor		!= SpringsColor		||
					settings.RestraintsColor	!= RestraintsColor	||
					settings.SlavedColor		!= SlavedColor		||
					settings.PointLoadsColor	!= PointLoadsColor	||
					settings.AreaLoadsColor		!= AreaLoadsColor;
		}

		/// <summary>
		/// Each assignment goes through a property setter, so the view is notified per changed
		/// color.
		/// </summary>
		private void Set(ObjectsSettings settings)
		{
			SlabsColor			= settings.SlabsColor;
			ColumnsColor		= settings.ColumnsColor;
			PilesColor			= settings.PilesColor;
			NodesColor			= settings.NodesColor;
			OpeningsColor		= settings.OpeningsColor;
			SpringsColor		= settings.SpringsColor;
			RestraintsColor		= settings.RestraintsColor;
			SlavedColor			= settings.SlavedColor;
			PointLoadsColor		= settings.PointLoadsColor;
			AreaLoadsColor		= settings.AreaLoadsColor;
		}
	}
}
