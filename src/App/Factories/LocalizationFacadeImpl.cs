/*
 * Supplies the choices for unit systems and design codes as dictionaries mapping each enum value
 * to its display text. It also maps a chosen UnitSystem to a UnitDefinitions object.
 */
using System;
using System.Collections.Generic;
using App.Units.Attributes;
using App.Units;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;

namespace App.Factories
{
    internal sealed class LocalizationFacadeImpl : ILocalizationFacade
    {
        /// <summary>
        /// Each get builds a new dictionary, so a caller that changes the returned one does not
        /// affect later calls. It holds two entries, and the US customary text comes from the
        /// localized Strings resource.
        /// </summary>
        public IDictionary<UnitSystem, string> AvailableUnitSystems
        {
            get
            {
                return new Dictionary<UnitSystem, string>
                {
                    {UnitSystem.USCustomary, Strings.StringEnglish},
                    {UnitSystem.SIMetric, Strings.StringMetric}
                };
            }
        }

        /// <summary>
        /// The eight design-code labels are fixed literals rather than localized strings, and, like
        /// the unit systems, a new dictionary is built on each access.
        /// </summary>
        public IDictionary<DesignCodeId, string> AvailableDesignCodes
        {
            get
            {
                return new Dictionary<DesignCodeId, string>
                {
                    {DesignCodeId.ACI31814, "ACI 318-14"},
                    {DesignCodeId.ACI31811, "ACI 318-11"},
                    {DesignCodeId.ACI31808, "ACI 318-08"},
                    {DesignCodeId.ACI31805, "ACI 318-05"},
                    {DesignCodeId.ACI31802, "ACI 318-02"},
                    {DesignCodeId.CSAA23314, "CSA A23.3-14"},
                    {DesignCodeId.CSAA23304, "CSA A23.3-04"},
                    {DesignCodeId.CSAA23394, "CSA A23.3-94"}
                };
            }
        }

        public UnitDefinitions GetUnitSystemSettings(UnitSystem unitSystem)
        {
            // Only SIMetric and USCustomary are mapped; any other UnitSystem value, including an
            // undefined cast integer, throws ArgumentOutOfRangeException.
            switch (unitSystem)
            {
                case UnitSystem.SIMetric:
                    return new ValidatedUnitSettings();
                case UnitSystem.USCustomary:
                    return new UnitValidationRules();
                default:
                    throw new ArgumentOutOfRangeException("unitSystem");
            }
        }

    }
}
