/*
 * A line segment that also carries the grid line it belongs to; every constructor simply forwards
 * to SegmentData.
 */
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Rendering
{
    public sealed class GridLineSegment : SegmentData
    {
        public GridLineSegment(Point startPoint, Point endPoint) : base(startPoint, endPoint)
        {
        }

        public GridLineSegment(Point3D startPoint, Point3D endPoint) : base(startPoint, endPoint)
        {
        }

        public GridLineSegment(SegmentData segmentData) : base(segmentData)
        {
        }

        /// <summary>
        /// Stays null until a caller assigns it.
        /// </summary>
        public GridLineModel GridLine { get; set; }
    }
}
