/*
 * Code-behind for the pile parameters view; it only loads its XAML through InitializeComponent.
 */
namespace MeldaZa.Products.Mats.Editor.Templates
{
    using MeldaZa.Products.Mats.Views.Core;

    /// <summary>
    /// Interaction logic for PileParametersEditorView.xaml
    /// </summary>
    public sealed partial class PileParametersEditorView : BaseView, IPileParametersEditorView
    {
        public PileParametersEditorView()
        {
            this.InitializeComponent();
        }
    }
}
