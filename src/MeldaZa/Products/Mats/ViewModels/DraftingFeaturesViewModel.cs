/*
 * Holds five independent on/off flags for the drafting aids. Each setter passes its value to the
 * base SetProperty, the change-notification path that bound views use.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.Products.Mats.ViewModels
{
	/// <summary>
	/// On/off state of the drafting aids shown as toggles in the status bar.
	/// </summary>
	public sealed class DraftingFeaturesViewModel : NotifyPropertyChangedObjectBase
	{
		/// <summary>
		/// The backing fields start as false, so every aid is off on a new instance.
		/// </summary>
		private bool isSnapChecked;
		private bool isObjectSnapChecked;
		private bool isDrawingGridChecked;
		private bool isDynamicInputChecked;
		private bool isOrthoChecked;

		public bool IsSnapChecked { get => this.isSnapChecked; set => this.SetProperty(ref this.isSnapChecked, value); }

		public bool IsObjectSnapChecked { get => this.isObjectSnapChecked; set => this.SetProperty(ref this.isObjectSnapChecked, value); }

		public bool IsDrawingGridChecked { get => this.isDrawingGridChecked; set => this.SetProperty(ref this.isDrawingGridChecked, value); }

		public bool IsDynamicInputChecked { get => this.isDynamicInputChecked; set => this.SetProperty(ref this.isDynamicInputChecked, value); }

		public bool IsOrthoChecked { get => this.isOrthoChecked; set => this.SetProperty(ref this.isOrthoChecked, value); }
	}
}
