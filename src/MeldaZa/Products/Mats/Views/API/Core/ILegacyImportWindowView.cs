namespace MeldaZa.Products.Mats.Views.API.Core
{
	/// <summary>
	/// The legacy projects import window.
	/// </summary>
	public interface ILegacyImportWindowView : IApplicationWindow
	{
	}
}
