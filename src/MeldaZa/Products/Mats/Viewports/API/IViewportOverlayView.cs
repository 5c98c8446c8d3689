namespace MeldaZa.Products.Mats.Viewports.API
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface IViewportOverlayView : MeldaZa.Products.Mats.Views.API.Core.IView
    {

    }
}
