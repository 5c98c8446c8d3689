/*
 * Builds a new project model from settings alone, without a template file. Attributes start from
 * the localization facade's settings for the startup unit system and are then overwritten by the
 * user's saved defaults for that same system when present. These attributes, together with the
 * startup unit system and design code, feed ModelFactory. The result is converted into a MatsModel
 * with undo recording disabled.
 */
using App.ModelMapping;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage.API;

namespace MeldaZa.Products.Mats.Storage
{
    internal sealed class EmptyProjectProvider : IEmptyProjectProvider
    {
        private readonly IUndoManager undoManager;
        private readonly ISettingsManager settings;
        private readonly IApplicationFacade applicationFacade;

        public EmptyProjectProvider(IUndoManager undoManager, ISettingsManager settings, IApplicationFacade applicationFacade)
        {
            this.undoManager = undoManager;
            this.settings = settings;
            this.applicationFacade = applicationFacade;
        }

        public MatsModel CreateEmptyProject()
        {
            using (undoManager.Disable())
            {
                return MyCreateHardcodedFallbackModel();
            }
        }

        private MatsModel MyCreateHardcodedFallbackModel()
        {
            var unitSystem = settings.StartupDefaultUnitSystem;
            var matsModelAttributes = new MatsModelAttributes();
            matsModelAttributes.LoadAttributes(applicationFacade.LocalizationFacade.GetUnitSystemSettings(unitSystem));
            // Only the set matching the startup unit system is overlaid here; for example, with an
            // SIMetric startup the US customary defaults are ignored at this step.
            var overwriteAttributes = unitSystem == UnitSystem.SIMetric
                ? settings.UserDefaultSIMetricUnits
                : settings.UserDefaultUSCustomaryUnits;
            if (overwriteAttributes != null)
            {
                matsModelAttributes.LoadFrom(overwriteAttributes);
            }

            var mainModel = ModelFactory.Create(settings.StartupDefaultUnitSystem, settings.StartupDefaultDesignCode,
                StorageConversionHelper.Convert(matsModelAttributes));
            // Both saved sets are stored on the model whatever the startup unit system is, each as
            // a clone rather than the settings instance itself.
            if (settings.UserDefaultSIMetricUnits != null)
            {
                mainModel.SIMetricModelAttributes = settings.UserDefaultSIMetricUnits.Clone();
            }

            if (settings.UserDefaultUSCustomaryUnits != null)
            {
                mainModel.USCustomaryModelAttributes = settings.UserDefaultUSCustomaryUnits.Clone();
            }

            var converter = new StorageModelConverter(undoManager, applicationFacade);
            var model = converter.Convert(mainModel);
            return model;
        }
    }
}
