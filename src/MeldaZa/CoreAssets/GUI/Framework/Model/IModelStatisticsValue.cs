/*
 * Holds one statistic: a name, its numeric value and the text shown for it.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Model
{
    public interface IModelStatisticsValue
    {
        string Name { get; set; }

        double RealValue { get; set; }

        string DisplayValue { get; set; }
    }
}
