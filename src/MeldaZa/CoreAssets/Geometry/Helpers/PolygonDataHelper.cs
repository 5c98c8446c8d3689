/*
 * Builds T-SQL text from polygon geometry. Each polygon becomes a SELECT of
 * geometry::STGeomFromText with its WKT and SRID 4326. ToUnionAllSql joins the non-empty selects
 * with UNION ALL on new lines. A null input, or a polygon without geometry text, yields an empty
 * string and is dropped.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    /// <summary>
    /// Polygon data helper methods.
    /// </summary>
    public static class PolygonDataHelper
    {
        /// <summary>
        /// Convert from polygon data definition to SQL polygon definition.
        /// </summary>
        /// <param name="polygonData">The polygon data.</param>
        /// <returns>SQL Polygon string definition.</returns>
        public static string ToGeometrySelect(PolygonData polygonData)
        {
            if (polygonData == null)
            {
                return string.Empty;
            }

            var result = polygonData.SqlGeometry?.STAsText()?.ToSqlString().Value;
            if (string.IsNullOrWhiteSpace(result))
            {
                return string.Empty;
            }
            // Single quotes are doubled so the WKT stays a valid SQL string literal.
            return "select  geometry::STGeomFromText('" + result.Replace("'", "''") + "', 4326)";
        }

        public static string ToUnionAllSql(IEnumerable<PolygonData> polygonDatas)
        {
            if (polygonDatas == null)
            {
                return string.Empty;
            }

            // Empty selects are filtered out so no dangling UNION ALL appears.
            IEnumerable<string> allData = polygonDatas.Select(ToGeometrySelect).Where(ad => !string.IsNullOrWhiteSpace(ad)).ToList();

            // One polygon gives a single select with no UNION ALL, and none gives an empty string.
            var allDataString = string.Join(System.Environment.NewLine + "UNION ALL ", allData);

            return allDataString;
        }
    }
}
