namespace MeldaZa.Products.Mats.Viewports
{
	/// <summary>
	/// Display mode of the viewport
	/// </summary>
	public enum ViewportDisplayMode
	{
		/// <summary>
		/// Regular display mode
		/// </summary>
		Regular,

		/// <summary>
		/// Overlay display mode
		/// </summary>
		Overlay,

		Wait,
	}
}
