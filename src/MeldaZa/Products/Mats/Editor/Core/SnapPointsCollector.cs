using devDept.Geometry;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// How the collector picks among the snap candidates.
    /// </summary>
    public enum SnapPointsCollectorMode
    {
        /// <summary>The candidate closest to the cursor wins, whatever its kind.</summary>
        ClosestMatch,

        /// <summary>The first candidate found wins; later kinds are not collected.</summary>
        FirstMatch
    }

    /// <summary>
    /// The point a snap landed on and the kind of object it came from; both are null when nothing
    /// was close enough.
    /// </summary>
    public sealed class SnapToPointResult
    {
        public SnapToPointResult(Point3D point, SnapItemType? type)
        {
            this.Point = point;
            this.Type = type;
        }

        public Point3D Point { get; }

        public SnapItemType? Type { get; }
    }

    /// <summary>
    /// Gathers the snap candidates of each kind, in the order the snapping provider asks for them.
    /// </summary>
    public sealed class SnapPointsCollector
    {
        private readonly Point3D position;
        private readonly SnapPointsCollectorMode mode;
        private Point3D best;
        private SnapItemType? bestType;
        private double bestDistance = double.MaxValue;

        public SnapPointsCollector(Point3D position, SnapPointsCollectorMode mode)
        {
            this.position = position;
            this.mode = mode;
        }

        /// <summary>
        /// False once a first-match collector has its point.
        /// </summary>
        public bool ShouldCollect => this.mode == SnapPointsCollectorMode.ClosestMatch || this.best == null;

        public void Collect(Point3D point, SnapItemType type)
        {
            if (point == null || !this.ShouldCollect)
            {
                return;
            }

            var distance = point.DistanceTo(this.position);
            if (distance < this.bestDistance)
            {
                this.best = point;
                this.bestType = type;
                this.bestDistance = distance;
            }
        }

        public SnapToPointResult RetrieveResult() => new SnapToPointResult(this.best, this.bestType);
    }
}
