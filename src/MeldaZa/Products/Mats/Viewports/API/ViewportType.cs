namespace MeldaZa.Products.Mats.Viewports.API
{
	/// <summary>
	/// Type of the viewport
	/// </summary>
	public enum ViewportType
	{
		/// <summary>
		/// The model editor viewport.
		/// </summary>
		ModelEditor,

		/// <summary>
		/// The template editor viewport.
		/// </summary>
		TemplateEditor
	}
}
