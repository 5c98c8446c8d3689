/*
 * Holds a pile's type, four dimensions named A to D, length, embedment and Young's modulus as
 * plain properties, with no change notification or validation.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    public interface IPileCoreData
    {
        PileType Type { get; set; }
        double DimensionA { get; set; }
        double DimensionB { get; set; }
        double DimensionC { get; set; }
        double DimensionD { get; set; }
        double Length { get; set; }
        double Embedment { get; set; }
        double YoungModulus { get; set; }
    }
}
