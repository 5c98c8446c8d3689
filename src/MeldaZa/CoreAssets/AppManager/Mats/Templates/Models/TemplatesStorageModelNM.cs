/*
 * Holds the XML namespace string for template documents and a model contract that carries
 * design-code and unit-system specifications.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	static class TemplatesNamespace
	{
		public const string NS_TEMPLATES = "http://mats-templates.example/SPL/Mats/Templates";
	}

	interface ModelBase
	{
		DesignCodeSpecs DesignCodes
		{
			get;
			set;
		}

		UnitSystemSpecs UnitSystems
		{
			get;
			set;
		}
	}
}
