using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeshUtilities
{
    /// <summary>
    ///     Holds the parameters of the analytical model builder.
    /// </summary>
    public sealed class MeshParameters
    {
        #region Constructors

        /// <summary>
        /// The collections start empty, never null, so callers can AddRange on them right away.
        /// </summary>
        public MeshParameters()
        {
        }
        #endregion

        #region Fields

        private double _MaxMeshSize;
        private ICancellationToken _CancellationToken;
        /// <summary>
        /// Defaults apply only when a caller leaves a value unset. BuildMeshParameters sets all
        /// three ratios and thresholds explicitly.
        /// </summary>
        private double _SmallElementAreaThreshold = 1;
        private List<ShapeGeometry> _Geometries = new List<ShapeGeometry>();
        private List<Point> _MeshNodes = new List<Point>();
        private List<Point> _FreeNodes = new List<Point>();
        private double _RequiredElementAreaRatio = 0.5;

        /// <summary>
        /// BuildMeshParameters overrides this with 0.4.
        /// </summary>
        private double _SmallElementRequiredAreaRatio = 0.45;
        #endregion

        #region Properties

        /// <summary>
        /// Passed as the size limit to MeshLinesGenerator.Generate.
        /// </summary>
        public double MaxMeshSize
        {
            get => _MaxMeshSize;
            set => _MaxMeshSize = value;
        }

        public List<ShapeGeometry> Geometries
        {
            get => _Geometries;
            set => _Geometries = value;
        }

        /// <summary>
        /// Points forced into the mesh. Generate appends accepted free nodes here, so the list
        /// grows on each call.
        /// </summary>
        public List<Point> MeshNodes
        {
            get => _MeshNodes;
            set => _MeshNodes = value;
        }

        /// <summary>
        /// Candidates only. A free node reaches MeshNodes only if it lies inside or near a shape.
        /// </summary>
        public List<Point> FreeNodes
        {
            get => _FreeNodes;
            set => _FreeNodes = value;
        }

        /// <summary>
        ///     Gets or sets the minimum allowed element area compared to the shape area from which it was generated.
        /// </summary>
        public double RequiredElementAreaRatio
        {
            get => _RequiredElementAreaRatio;
            set => _RequiredElementAreaRatio = value;
        }

        /// <summary>
        ///     Gets or sets the threshold under which small elements are triangles and light weighted.
        /// </summary>
        public double SmallElementAreaThreshold
        {
            get => _SmallElementAreaThreshold;
            set => _SmallElementAreaThreshold = value;
        }

        /// <summary>
        ///     Gets or sets the small element minimum allowed element compared to the shape area from which it was generated.
        /// </summary>
        public double SmallElementRequiredAreaRatio
        {
            get => _SmallElementRequiredAreaRatio;
            set => _SmallElementRequiredAreaRatio = value;
        }

        /// <summary>
        /// Never set by default, so it stays null unless assigned. Generate calls it without a null
        /// check.
        /// </summary>
        public ICancellationToken CancellationToken
        {
            get => _CancellationToken;
            set => _CancellationToken = value;
        }
        #endregion
    }
}
