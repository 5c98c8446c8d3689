namespace MeldaZa.Products.Mats.Editor.Slabs.Tools
{
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using Point3D = devDept.Geometry.Point3D;

    /// <summary>
    /// Adds a circular slab from its centre and a point of the circle (the radius); the rest
    /// works as the circle-by-diameter tool, from which it is derived.
    /// </summary>
    internal sealed class AddSlabCircleByRadiusTool : AddSlabCircleByDiameterTool, IAddSlabCircleByRadiusTool
    {
        public AddSlabCircleByRadiusTool(IToolServices services)
            : base(services)
        {
        }

        public override string ToString() => "By radius";

        /// <summary>
        /// The first point is the centre and the second a point of the circle: points (0,0) and
        /// (4,0) give radius 4 and centre (0,0).
        /// </summary>
        protected override void GetCircle(Point3D startPoint, Point3D endPoint, out Point3D center, out double radius)
        {
            radius = System.Math.Abs(startPoint.DistanceTo(endPoint));
            center = startPoint;
        }
    }
}
