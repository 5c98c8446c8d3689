namespace MeldaZa.Products.Mats.Views.Core
{
	/// <summary>
	/// Base of the forms shown beside a definition grid; BaseDefinitionView asks their view model
	/// for errors.
	/// </summary>
	public class BaseFormView : BaseView
	{
	}
}
