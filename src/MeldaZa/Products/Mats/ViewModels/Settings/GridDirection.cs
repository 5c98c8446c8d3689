namespace MeldaZa.Products.Mats.ViewModels.Settings
{
	/// <summary>
	/// Direction of the grid lines whose labels are reordered.
	/// </summary>
	internal enum GridDirection
	{
		Horizontal,
		Vertical
	}
}
