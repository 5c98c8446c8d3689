/*
 * Code-behind for the model display editor panel; the constructor only loads the XAML layout
 * through InitializeComponent.
 */
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.ModelDisplay
{
    public sealed partial class ModelDisplayEditorPanelView : BaseView, IModelDisplayEditorPanelView
    {
        public ModelDisplayEditorPanelView()
        {
            InitializeComponent();
        }
    }
}
