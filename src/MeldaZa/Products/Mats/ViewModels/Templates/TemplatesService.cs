/*
 * Reads template packages from the Templates folder, resolved relative to the application, and
 * turns each package group into a TemplatePackageGroupViewModel holding TemplateViewModel entries.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Templates;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.DTO;

namespace MeldaZa.Products.Mats.ViewModels.Templates
{
	public sealed class TemplatesService : ITemplatesService
	{
		private const string LanguageCode = "en-US";
		private readonly ILogger logger;
		private readonly IFileSystemService fileSystemService;

		public TemplatesService(ILogger logger, IFileSystemService fileSystemService)
		{
			this.logger = logger;
			this.fileSystemService = fileSystemService;
		}

		public IList<TemplatePackageGroupViewModel> GetAllTemplates()
		{
			var resourcePath = this.fileSystemService.ResolveApplicationRelativePath(@".\Templates");
			// A new reader is built on every call, so each GetAllTemplates call reads the folder
			// again. Packages are always read for the fixed LanguageCode.
			TemplatePackageReader reader = new TemplatePackageReader(this.logger, this.fileSystemService);
			IList<TemplatePackageItemGroup> items = reader.Read(resourcePath, LanguageCode);
			// Each template keeps its Definition and Name. The group's name, column count and
			// TemplatesGroup are copied onto the view model.
			return items.Select(item => new TemplatePackageGroupViewModel(item.TemplateDefinitions.Select(template => new TemplateViewModel(template.Definition, template.Name)).ToList())
			{
				Name = item.Name,
				DisplayColumnsCount = item.DisplayColumnsCount,
				TemplatesGroup = item.TemplatesGroup,
			}).ToList();
		}
	}
}
