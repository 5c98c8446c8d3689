using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.Products.Mats.Editor.Core.UI
{
    /// <summary>
    /// One toggle of the display options pop-up: shows or hides the render option it names.
    /// </summary>
    public class DisplayOption : NotifyPropertyChangedObjectBase
    {
        private bool isChecked;
        private bool isEnabled = true;

        public DisplayOption(string renderOptionProperty)
        {
            RenderOptionProperty = renderOptionProperty;
        }

        /// <summary>
        /// The name of the MatsRenderOptions property this option drives.
        /// </summary>
        public string RenderOptionProperty { get; }

        public bool IsChecked
        {
            get => isChecked;
            set => SetProperty(ref isChecked, value);
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set => SetProperty(ref isEnabled, value);
        }

        /// <summary>
        /// Options enabled only while this one is checked.
        /// </summary>
        public List<DisplayOption> ChildOptions { get; } = new List<DisplayOption>();
    }
}
