/*
 * Extends the core pile values with a label, the spring flag and constant, the pile material and a
 * reference to a soil definition model.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    public interface IPileDefinitionData : IPileCoreData
    {
        string Label { get; set; }
        bool IsSpringAutoCalculated { get; set; }
        double SpringConstant { get; set; }        
        PileMaterialType PileMaterial { get; set; }
        SoilDefinitionModel Soil { get; set; }
    }
}
