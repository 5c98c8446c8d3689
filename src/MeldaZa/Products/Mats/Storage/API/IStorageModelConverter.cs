/*
 * Converts between MatsModel and MainStorageModel in both directions by overload, and clones a
 * MatsModel.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.Products.Mats.Model;

namespace MeldaZa.Products.Mats.Storage.API
{
    interface IStorageModelConverter
    {
        MainStorageModel Convert(MatsModel model);
        MatsModel Convert(MainStorageModel mainStorageModel);
        MatsModel Clone(MatsModel model);
    }
}
