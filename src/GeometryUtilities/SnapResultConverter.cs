/*
 * Extension returning a SnapResult's Point as a nullable Point3D, or null when the result itself
 * is null.
 */
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace GeometryUtilities
{
    internal static class SnapResultConverter
    {
        public static Point3D? ToNullablePoint3D(this SnapResult p)
        {
            if (p == null) return null;
            return p.Point;
        }
    }
}
