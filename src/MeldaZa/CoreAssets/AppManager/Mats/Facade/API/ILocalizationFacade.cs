using System.Collections.Generic;
using App.Units;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.CoreAssets.AppManager.Mats.Facade.API
{
    /// <summary>
    /// The unit systems and design codes offered, with their display names,
    /// and the default units of a unit system.
    /// </summary>
    public interface ILocalizationFacade
    {
        IDictionary<UnitSystem, string> AvailableUnitSystems { get; }

        IDictionary<DesignCodeId, string> AvailableDesignCodes { get; }

        UnitDefinitions GetUnitSystemSettings(UnitSystem unitSystem);
    }
}
