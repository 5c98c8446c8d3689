using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    /// <summary>
    /// The plan dimensions of a column.
    /// </summary>
    public interface IColumnGeometry
    {
        ColumnType Type { get; set; }
        double XDimension { get; set; }
        double YDimension { get; set; }
    }
}
