using System;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// The kinds of points a snap may land on; a request combines them.
    /// </summary>
    [Flags]
    public enum SnapItemType
    {
        None = 0,
        TemporaryPoints = 1,
        Intersections = 2,
        Centroids = 4,
        Objects = 8,
        StructuralGrid = 16,
        SnappingGrid = 32,
        DrawingGrid = 64,
        GeometryLevel = 128,
        PlanLevel = 256,
        AllGridLines = StructuralGrid | SnappingGrid | DrawingGrid,
        All = TemporaryPoints | Intersections | Centroids | Objects | AllGridLines | GeometryLevel | PlanLevel,
        OverrideSettings = 512
    }
}
