using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// Applies the user's default units of the model's unit system to a loaded storage model.
    /// </summary>
    internal interface IUserDefaultUnitsHelper
    {
        MainStorageModel ChangeToDefaultUnits(MainStorageModel model);
    }
}
