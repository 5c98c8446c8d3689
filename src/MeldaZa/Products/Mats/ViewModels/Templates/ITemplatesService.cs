using System.Collections.Generic;

namespace MeldaZa.Products.Mats.ViewModels.Templates
{
	/// <summary>
	/// Interface for the service that provides access ti the template assets.
	/// </summary>
	public interface ITemplatesService
	{
		/// <summary>
		/// Gets all templates.
		/// </summary>
		/// <returns></returns>
		IList<TemplatePackageGroupViewModel> GetAllTemplates();
	}
}
