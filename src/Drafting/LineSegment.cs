/*
 * Holds a segment as two endpoints of the Point type from the infrastructure data namespace. Both
 * can be set through the constructor or replaced later through their setters.
 */
using System.Windows;

namespace Drafting
{
    internal sealed class LineSegment
    {
        public MeldaZa.CoreAssets.Infrastructure.Data.Point StartPoint { get; set; }
        public MeldaZa.CoreAssets.Infrastructure.Data.Point EndPoint { get; set; }

        public LineSegment(MeldaZa.CoreAssets.Infrastructure.Data.Point startPoint, MeldaZa.CoreAssets.Infrastructure.Data.Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        /// <summary>
        /// Leaves both endpoints at their default value.
        /// </summary>
        public LineSegment()
        {
            
        }
    }
}
