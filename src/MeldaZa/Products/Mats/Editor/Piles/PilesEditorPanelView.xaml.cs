/*
 * Code-behind for the piles editor panel: builds its XAML content and exposes the embedded
 * properties editor control through IPilesEditorPanelView.
 */
using System.Windows;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.Core;
using MeldaZa.Products.Mats.Editor.Loads;

namespace MeldaZa.Products.Mats.Editor.Piles
{
    /// <summary>
    ///     Interaction logic for PilesEditorPanelView.xaml.
    /// </summary>
    public sealed partial class PilesEditorPanelView : BaseView, IPilesEditorPanelView
    {
        public PilesEditorPanelView()
        {
            this.InitializeComponent();
        }

        public IPilePropertiesEditorView PropertiesEditor => this.MyPropertiesEditor;
    }
}
