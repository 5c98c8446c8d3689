/*
 * Supplies the starting model for a new template for a given unit system and design code. When the
 * settings ask for definitions from templates, it tries to load a stored template stream through
 * the storage facade. If that is switched off, yields nothing usable, or fails, it builds the
 * model with ModelFactory and the user's default units for that system.
 */
using System;
using App.ModelMapping;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.Storage.API;

namespace MeldaZa.Products.Mats.ViewModels.Templates
{
	internal sealed class BaseTemplateModelProvider : IBaseTemplateModelProvider
	{
		private readonly ISettingsManager settings;
		private readonly ITemplatesLoader templatesLoader;
		private readonly IInputStorageProviderFactory inputStorageProviderFactory;
		private readonly IStorageFacade storageFacade;

		public BaseTemplateModelProvider(ISettingsManager settings, ITemplatesLoader templatesLoader, IInputStorageProviderFactory inputStorageProviderFactory, IStorageFacade storageFacade)
		{
			this.settings = settings;
			this.templatesLoader = templatesLoader;
			this.inputStorageProviderFactory = inputStorageProviderFactory;
			this.storageFacade = storageFacade;
		}

		public MainStorageModel Create(UnitSystem unitSystem, DesignCodeId designCode)
		{
			if (settings.StartupDefaultLoadDefinitionsFromTemplates)
			{
				// Any exception while fetching or loading the template is swallowed, so the
				// factory fallback below still runs.
				try
				{
					// The stream is disposed on every path, including the early return. A null
					// stream, an invalid load result or a missing model all fall through to the
					// factory.
					using (var templateStream = templatesLoader.GetTemplate(unitSystem, designCode))
					{
						if (templateStream != null)
						{
							var inputStorageProvider = inputStorageProviderFactory.Create(templateStream);
							var loadResult = storageFacade.Load(inputStorageProvider, new EmptyMatsStorageCallback());
							if (loadResult != null && loadResult.IsValid && loadResult.MainStorageModel != null)
							{
								return loadResult.MainStorageModel;
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}

			// Any unit system other than SIMetric takes the US customary defaults.
			var defaultUnitSystemValue = unitSystem == UnitSystem.SIMetric ? settings.UserDefaultSIMetricUnits : settings.UserDefaultUSCustomaryUnits;
			return ModelFactory.Create(unitSystem, designCode, defaultUnitSystemValue);
		}
	}
}
