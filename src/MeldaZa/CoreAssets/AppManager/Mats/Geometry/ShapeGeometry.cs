/*
 * Holds the data computed for one source shape: effective shapes and geometry, an SqlGeometry
 * form, analytical geometry and data, mesh vertices and index triangles, an error flag, an overlap
 * flag and an ordering value. The source shape is fixed at construction. The lists are created
 * once and filled in place, while the geometry properties are plain settable slots.
 */
using devDept.Geometry;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry
{
    public sealed class ShapeGeometry
    {
        #region Constructor

        public ShapeGeometry(MeldaZa.CoreAssets.Geometry.Data.ShapeData shape)
        {
            // A null shape throws here, so Shape is never null afterwards.
            _shape = shape ?? throw new System.ArgumentNullException("shape");
        }

        #endregion

        #region Properties

        public MeldaZa.CoreAssets.Geometry.Data.ShapeData Shape => _shape;

        public MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing.AnalyticalModelShapeData AnalyticalShapeData
        {
            get => _analyticalShapeData;
            set => _analyticalShapeData = value;
        }

        public System.Collections.Generic.List<MeldaZa.CoreAssets.Geometry.Data.ShapeData> EffectiveShapes => _effectiveShapes;

        public NetTopologySuite.Geometries.Geometry EffectiveGeometry
        {
            get => _effectiveGeometry;
            set => _effectiveGeometry = value;
        }

        public Microsoft.SqlServer.Types.SqlGeometry EffectiveSqlGeometry
        {
            get => _effectiveSqlGeometry;
            set => _effectiveSqlGeometry = value;
        }

        public NetTopologySuite.Geometries.Geometry AnalyticalGeometry
        {
            get => _analyticalGeometry;
            set => _analyticalGeometry = value;
        }

        public bool GeometryErrorOcurred
        {
            get => _geometryErrorOcurred;
            set => _geometryErrorOcurred = value;
        }

        public List<Point3D> MeshVertices => _meshVertices;

        public List<IndexTriangle> MeshTriangles => _meshTriangles;

        /// <summary>
        /// Counts as empty when there are no effective shapes, or when EffectiveGeometry is null or
        /// itself empty: for a missing geometry the null-conditional yields null, and null != false
        /// is true.
        /// </summary>
        public bool IsEmpty => !EffectiveShapes.Any() || EffectiveGeometry?.IsEmpty != false;

        /// <summary>
        /// Counts as triangulated only when both mesh lists have entries; vertices without
        /// triangles do not qualify.
        /// </summary>
        public bool IsTriangulated => MeshVertices.Any() && MeshTriangles.Any();

        public bool DidOverlapWithOters
        {
            get { return _didOverlapWithOthers; }
            set { _didOverlapWithOthers = value; }
        }

        public int EffectiveOrder
        {
            get { return _effectiveOrder; }
            set { _effectiveOrder = value; }
        }

        #endregion

        #region Public methods

        public string GetEffectiveText()
        {
            // Returns the effective geometry as WKT, or null when none is set.
            return EffectiveGeometry?.AsText();
        }

        #endregion

        #region Data members

        private readonly MeldaZa.CoreAssets.Geometry.Data.ShapeData _shape;
        private MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing.AnalyticalModelShapeData _analyticalShapeData;
        private readonly System.Collections.Generic.List<MeldaZa.CoreAssets.Geometry.Data.ShapeData> _effectiveShapes = new System.Collections.Generic.List<MeldaZa.CoreAssets.Geometry.Data.ShapeData>();
        private NetTopologySuite.Geometries.Geometry _effectiveGeometry;
        private Microsoft.SqlServer.Types.SqlGeometry _effectiveSqlGeometry;
        private NetTopologySuite.Geometries.Geometry _analyticalGeometry;
        private bool _geometryErrorOcurred;

        private readonly List<Point3D> _meshVertices = new List<Point3D>();
        private readonly List<IndexTriangle> _meshTriangles = new List<IndexTriangle>();
        private bool _didOverlapWithOthers;
        private int _effectiveOrder;

        #endregion
    }
}
