using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.Editor.API;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// A toolbar button's state around one editor tool (or none, for plain command buttons).
    /// </summary>
    public sealed class ToolWrapper : NotifyPropertyChangedObjectBase
    {
        private bool isEnabled = true;
        private bool isVisible = true;
        private bool isSelected;

        public ToolWrapper()
        {
        }

        internal ToolWrapper(IMatsEditorTool tool)
        {
            this.Tool = tool;
        }

        internal IMatsEditorTool Tool { get; }

        /// <summary>
        /// False for a tool that stays on until another tool is chosen (pressing its button again
        /// does not switch it off).
        /// </summary>
        public bool CanDeactivateFromUI { get; set; } = true;

        public bool IsEnabled
        {
            get => this.isEnabled;
            set { if (this.isEnabled != value) { this.isEnabled = value; this.RaisePropertyChanged(nameof(this.IsEnabled)); } }
        }

        public bool IsVisible
        {
            get => this.isVisible;
            set { if (this.isVisible != value) { this.isVisible = value; this.RaisePropertyChanged(nameof(this.IsVisible)); } }
        }

        public bool IsSelected
        {
            get => this.isSelected;
            set { if (this.isSelected != value) { this.isSelected = value; this.RaisePropertyChanged(nameof(this.IsSelected)); } }
        }
    }
}
