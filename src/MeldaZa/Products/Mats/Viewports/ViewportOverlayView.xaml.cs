/*
 * The overlay's view, created on demand by the overlay factory; InitializeComponent loads its XAML
 * content.
 */
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// Interaction logic for ViewportOverlayView.xaml
    /// </summary>
    public sealed partial class ViewportOverlayView : BaseView, IViewportOverlayView
    {
        public ViewportOverlayView()
        {
            this.InitializeComponent();
        }
    }
}
