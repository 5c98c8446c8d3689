namespace MeldaZa.CoreAssets.Geometry.Data
{
    /// <summary>
    /// How a shape settles which of its polygons are openings of which.
    /// </summary>
    public enum ShapeOrientation
    {
        /// <summary>Openings and parents are worked out from the geometry.</summary>
        Default,

        /// <summary>Polygons are kept as given.</summary>
        None,

        /// <summary>Openings and parents are worked out from the geometry, as for a flat slab seen from above.</summary>
        Perpendicular
    }
}
