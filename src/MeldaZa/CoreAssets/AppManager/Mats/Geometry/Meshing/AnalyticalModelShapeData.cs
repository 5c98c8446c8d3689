/*
 * Pairs a stored Shape entity with the ShapeData built from its polygons, so meshing code can
 * reach both.
 */
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing
{
    public sealed class AnalyticalModelShapeData
    {
        #region Fields

        public ShapeData ShapeData;
        public Shape ShapeEntity;

        #endregion
    }
}
