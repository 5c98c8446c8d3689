/*
 * Holds the full list of templates in one group and exposes an observable filtered subset in
 * Templates. Filter rebuilds that subset with the templates whose header supports the given unit
 * system and design code, adjusting each kept template's visuals first.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ModelSupport;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.ViewModels.Templates
{
	public sealed class TemplatePackageGroupViewModel : NotifyPropertyChangedObjectBase
	{
		private readonly List<TemplateViewModel> allTemplates = new List<TemplateViewModel>();

		public string Name { get; set; }

		[NotNull]
		public RadObservableCollection<TemplateViewModel> Templates { get; } = new RadObservableCollection<TemplateViewModel>();

		public TemplatesGroup TemplatesGroup { get; set; }

		public int DisplayColumnsCount { get; set; }

		public TemplatePackageGroupViewModel([NotNull] IList<TemplateViewModel> templates)
		{
			// The elements are copied into a private list, so later changes to the caller's list
			// are not seen.
			allTemplates.AddRange(templates);
		}

		public void Filter(UnitSystem unit, DesignCodeId code)
		{
			// Templates is cleared first, so a filter with no matches leaves it empty. The full
			// list never changes, so filtering again can bring items back.
			Templates.Clear();
			var filteredTemplates = allTemplates.Where(item => TemplateFilters.SupportsUnitAndCode(item.Definition.Header, unit, code)).ToList();
			filteredTemplates.ForEach(item =>
			{
				item.AdjustVisuals(unit, code);
			});
			Templates.AddRange(filteredTemplates);
		}
	}
}
