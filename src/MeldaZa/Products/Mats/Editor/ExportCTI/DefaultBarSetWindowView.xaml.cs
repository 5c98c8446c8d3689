/*
 * Code-behind for a window that implements IDefaultBarSetWindowView. Its only work is loading the
 * XAML-defined content in the constructor.
 */
namespace MeldaZa.Products.Mats.Editor.ExportCTI
{
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Views.Core;

    /// <summary>
    /// Interaction logic for DefaultBarSetWindowView.xaml
    /// </summary>
    public sealed partial class DefaultBarSetWindowView : BaseWindow, IDefaultBarSetWindowView
    {
        public DefaultBarSetWindowView()
        {
            this.InitializeComponent();
        }
    }
}
