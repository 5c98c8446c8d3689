/*
 * Code-behind for the slab editor panel, exposing the embedded properties editor control and
 * keeping the circle-type drop-down closed once a choice is made or the circle tool is activated.
 */
using JetBrains.Annotations;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Slabs {
    public sealed partial class SlabsEditorPanelView : BaseView, ISlabsEditorPanelView {
        public SlabsEditorPanelView() {
            InitializeComponent();
        }

        public ISlabPropertiesEditor PropertiesEditor => MyPropertiesEditor;

        /// <summary>
        /// Closes the drop-down as soon as a circle type is picked.
        /// </summary>
        private void ItemsControlSelector_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
            CircleTypesDropDown.IsOpen = false;
        }

        /// <summary>
        /// Activates the circle slab tool on click; when that tool is already selected, nothing
        /// happens and the drop-down stays as it is.
        /// </summary>
        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            var viewModel = DataContext as SlabsEditorPanelViewModel;
            if(viewModel != null) {
                var tool = viewModel.Toolbar.AddCircleSlabWrapper;
                if(!tool.IsSelected) {
                    viewModel.Toolbar.ActivateTool(tool);
                    CircleTypesDropDown.IsOpen = false;
                }
            }
        }
    }
}
