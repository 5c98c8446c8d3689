/*
 * Converts a storage model into the user's default units, using the per-unit-system defaults held
 * by the settings manager. ChangeToDefaultUnits picks the SI metric or US customary defaults that
 * match the model's unit system and converts the model only when those defaults exist. In both
 * cases ApplyDefaultUnits then copies whichever stored defaults exist onto the model's attribute
 * sets.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.API;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal sealed class UserDefaultUnitsHelper : IUserDefaultUnitsHelper
    {
        private readonly ISettingsManager settings;

        public UserDefaultUnitsHelper(ISettingsManager settings)
        {
            this.settings = settings;
        }

        public MainStorageModel ChangeToDefaultUnits(MainStorageModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Any unit system other than SIMetric uses the US customary defaults.
            var userUnits = model.ModelInfo.UnitSystem == UnitSystem.SIMetric
                ? this.settings.UserDefaultSIMetricUnits
                : this.settings.UserDefaultUSCustomaryUnits;

            // With no defaults for this system no conversion is done, yet defaults stored for the
            // other system are still copied on.
            if (userUnits == null)
            {
                this.ApplyDefaultUnits(model);
                return model;
            }

            var converter = new MatsProjectUnitsConverter();
            // The converter's return value replaces the local model, and that instance is the one
            // updated and returned.
            model = converter.Convert(model, model.ModelInfo.UnitSystem, userUnits);

            this.ApplyDefaultUnits(model);
            return model;
        }

        private void ApplyDefaultUnits(MainStorageModel model)
        {
            if (this.settings.UserDefaultSIMetricUnits != null)
            {
                // The model gets a clone of the settings' attributes rather than the settings' own
                // instance.
                model.SIMetricModelAttributes = this.settings.UserDefaultSIMetricUnits.Clone();
            }

            if (this.settings.UserDefaultUSCustomaryUnits != null)
            {
                model.USCustomaryModelAttributes = this.settings.UserDefaultUSCustomaryUnits.Clone();
            }
        }
    }
}
