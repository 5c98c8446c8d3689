using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;

namespace TemplateSpecs
{
	static class TemplateConstants
	{
		/// <summary>
		/// Const values are compiled into callers, so dependents must be rebuilt after changing
		/// this.
		/// </summary>
		public const string TemplatesUri = "http://mats-templates.example/SPL/Mats/Templates";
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
