/*
 * Pairs a list of ShapeData with one NetTopologySuite geometry. The list is created once and
 * filled in place, while the geometry can be replaced at any time. Nothing keeps the two in step,
 * so whoever changes one must update the other.
 */
using System.Collections.Generic;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Implementation;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.Geometry.Data;

namespace GeometryModel
{
    public sealed class ShapeGroup
    {
        #region Properties

        public System.Collections.Generic.List<MeldaZa.CoreAssets.Geometry.Data.ShapeData> Shapes => _shapes;

        public NetTopologySuite.Geometries.Geometry Geometry
        {
            get => _geometry;
            set => _geometry = value;
        }

        #endregion

        #region Data members

        private readonly System.Collections.Generic.List<MeldaZa.CoreAssets.Geometry.Data.ShapeData> _shapes = new System.Collections.Generic.List<MeldaZa.CoreAssets.Geometry.Data.ShapeData>();
        private NetTopologySuite.Geometries.Geometry _geometry;

        #endregion
    }
}
