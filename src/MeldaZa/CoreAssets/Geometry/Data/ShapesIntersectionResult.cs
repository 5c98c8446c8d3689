using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using Polygon = MeldaZa.CoreAssets.Geometry.Data.PolygonData;
using ShapeGeometryData = MeldaZa.CoreAssets.Geometry.Data.ShapeData;

namespace MeldaZa.CoreAssets.Geometry.Data
{
    /// <summary>
    /// Represents a result of the shapes intersection calculation.
    /// </summary>
    public sealed class ShapesIntersectionResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShapesIntersectionResult"/> class.
        /// </summary>
        /// <param name="shapeGeometryData">The shape.</param>
        /// <param name="intersections">The intersections.</param>
        /// <exception cref="System.ArgumentNullException">
        /// shapeGeometryData
        /// or
        /// intersections
        /// </exception>
        public ShapesIntersectionResult(ShapeGeometryData shapeGeometryData, IEnumerable<Polygon> intersections)
        {
            // Both arguments are checked before either property is set, so a failed check assigns
            // nothing. Each check carries its own GUID literal.
            shapeGeometryData.IsNotNull("ShapeGeometryData", Component.Geometry, "{D93D2F7A-AA44-422E-A8BE-3686D24AAE69}");
            intersections.IsNotNull("intersections", Component.Geometry, "{51E6A5C0-8748-4AE1-86ED-D94A1A7F3915}");
            ShapeGeometryData = shapeGeometryData;
            // The sequence is stored as given, not materialised. A lazy query runs again on every
            // enumeration, and an empty sequence is accepted.
            Intersections = intersections;
        }

        /// <summary>
        /// Gets the shape.
        /// </summary>
        public ShapeGeometryData ShapeGeometryData { get; private set; }

        /// <summary>
        /// Gets the intersections.
        /// </summary>
        public IEnumerable<Polygon> Intersections { get; private set; }
    }
}
