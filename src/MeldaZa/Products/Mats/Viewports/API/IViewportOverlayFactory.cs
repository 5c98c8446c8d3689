namespace MeldaZa.Products.Mats.Viewports.API
{
	/// <summary>
	/// Interface for the viewport overlay factory
	/// </summary>
	internal interface IViewportOverlayFactory
	{
		/// <summary>
		/// Creates the overlay.
		/// </summary>
		/// <returns></returns>
		IViewportOverlayViewModel CreateOverlay();
	}
}
