using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// The outline of a column or pile section, as the points the editor draws.
    /// </summary>
    public sealed class EyeshotPolygon
    {
        public EyeshotPolygon(IEnumerable<Point3D> points)
        {
            Points = points.ToList();
        }

        public IList<Point3D> Points { get; }

        /// <summary>
        /// A copy moved by the offset (e.g. a section outline placed at its node).
        /// </summary>
        public EyeshotPolygon Translate(double dx, double dy, double dz = 0) =>
            new EyeshotPolygon(Points.Select(item => new Point3D(item.X + dx, item.Y + dy, item.Z + dz)));

        /// <summary>
        /// A copy moved by the offset (e.g. a section outline placed at its node).
        /// </summary>
        public EyeshotPolygon Translate(Point3D offset) => Translate(offset.X, offset.Y, offset.Z);

        /// <summary>
        /// A copy moved by the offset (e.g. a section outline placed at its node).
        /// </summary>
        public EyeshotPolygon Translate(MeldaZa.CoreAssets.Infrastructure.Data.Point offset) => Translate(offset.X, offset.Y);
    }
}
