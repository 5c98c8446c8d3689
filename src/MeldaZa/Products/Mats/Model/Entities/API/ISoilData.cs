/*
 * Holds two soil values: subgrade modulus and allowable pressure.
 */
namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface ISoilData
    {
        double SubgradeModulus { get; set; }
        double AllowablePressure { get; set; }
    }
}
