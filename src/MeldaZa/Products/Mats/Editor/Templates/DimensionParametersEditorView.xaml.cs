/*
 * Code-behind for the dimension parameters view; it only loads its XAML through
 * InitializeComponent.
 */
namespace MeldaZa.Products.Mats.Editor.Templates
{
    using MeldaZa.Products.Mats.Views.Core;

    /// <summary>
    /// Interaction logic for DimensionParametersEditorView.xaml
    /// </summary>
    public sealed partial class DimensionParametersEditorView : BaseView, IDimensionParametersEditorView
    {
        public DimensionParametersEditorView()
        {
            this.InitializeComponent();
        }
    }
}
