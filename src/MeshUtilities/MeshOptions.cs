/*
 * Carries the inputs AnalyticalModelBuilder reads: the shapes, the area fraction a shape must
 * cover to claim a cell, a lower fraction for small cells, the area limit for small cells, whether
 * shape geometry is unioned, and the cancellation token.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.Infrastructure;

namespace MeshUtilities
{
    internal sealed class MeshOptions
    {
        private readonly IList<ShapeGeometry> _shapes;
        private readonly double _requiredElementAreaRatio;
        private readonly bool _createAnalyticalGeometry;
        /// <summary>
        /// The constructor does not set this, and the builder calls ThrowIfCancellationRequested on
        /// it without a null check, so assign it before building.
        /// </summary>
        private ICancellationToken _cancellationToken;
        /// <summary>
        /// A cell whose width times height is at or below this value counts as small.
        /// </summary>
        private double _smallElementAreaThreshold = 1.0;
        private double _smallElementRequiredAreaRatio = 0.45;

        public MeshOptions(IList<ShapeGeometry> shapes, double requiredElementAreaRatio = 0.5, bool createAnalyticalGeometry = false)
        {
            _shapes = shapes;
            _requiredElementAreaRatio = requiredElementAreaRatio;
            _createAnalyticalGeometry = createAnalyticalGeometry;
        }

        public IList<ShapeGeometry> Shapes => _shapes;

        public double RequiredElementAreaRatio => _requiredElementAreaRatio;

        public bool CreateAnalyticalGeometry => _createAnalyticalGeometry;

        public double SmallElementAreaThreshold
        {
            get { return _smallElementAreaThreshold; }
            set { _smallElementAreaThreshold = value; }
        }

        public double SmallElementRequiredAreaRatio
        {
            get { return _smallElementRequiredAreaRatio; }
            set { _smallElementRequiredAreaRatio = value; }
        }

        public ICancellationToken CancellationToken
        {
            get { return _cancellationToken; }
            set { _cancellationToken = value; }
        }
    }
}
