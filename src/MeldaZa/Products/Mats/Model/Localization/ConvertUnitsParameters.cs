using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Model.Localization
{
    /// <summary>
    /// Provides the parameters required for the conversion of the Mats model units, 
    /// upon unit system change.
    /// </summary>
    public sealed class ConvertUnitsParameters
    {
        /// <summary>
        /// Target unit system for the conversion.
        /// </summary>
        public UnitSystem UnitSystem { get; set; }

        public MatsModelAttributes ModelAttributes { get; set; }

        /// <summary>
        /// Facade used to perform the localized unit conversion.
        /// </summary>
        public ILocalizationFacade LocalizationFacade { get; set; }
    }
}
