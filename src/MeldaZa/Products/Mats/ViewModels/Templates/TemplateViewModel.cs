/*
 * View model for one template entry. It holds the template's definition and name and exposes a
 * preview image that AdjustVisuals reloads for a given unit system and design code.
 */
using System;
using System.Linq;
using System.Windows.Media.Imaging;
using ModelSupport;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.SharedResources;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.Products.Mats.ViewModels.Templates
{
	public sealed class TemplateViewModel : NotifyPropertyChangedObjectBase
	{
		private BitmapImage imageSource;

		public TemplateViewModel(TemplateDefinition definition, string name)
		{
			this.Definition = definition;
			this.Name = name;
		}

		public TemplateDefinition Definition { get; }

		public string Name { get; }

		public BitmapImage ImageSource
		{
			get => this.imageSource;
			private set
			{
				if (this.imageSource != value)
				{
					this.RaisePropertyChanging(nameof(this.ImageSource));
					this.imageSource = value;
					this.RaisePropertyChanged(nameof(this.ImageSource));
				}
			}
		}

		public void AdjustVisuals(UnitSystem unitSystem, DesignCodeId designCode)
		{
			// Takes the first TemplateSelector image among those the header's Filter returns for
			// this unit system and design code.
			var image = this.Definition.Header.Images.Filter(unitSystem, designCode).FirstOrDefault(item => item.Type == TemplateImageType.TemplateSelector);
			if (image != null && !string.IsNullOrWhiteSpace(image.Data))
			{
				try
				{
					var buffer = Convert.FromBase64String(image.Data);
					this.ImageSource = WpfResourcesHelper.LoadImage(buffer);
					return;
				}
				catch
				{
				}
			}
			this.ImageSource = null;
		}
	}
}
