/*
 * Orders NetTopologySuite coordinates with Coordinate.CompareTo, which compares X and then Y;
 * Default is a shared instance.
 */
using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;

namespace MeldaZa.Products.Mats.Rendering
{
    public sealed class CoordinateComparer : IComparer<Coordinate>
    {
        public static CoordinateComparer Default { get; } = new CoordinateComparer();

        public int Compare(Coordinate x, Coordinate y)
        {
            return x.CompareTo(y);
        }
    }
}
