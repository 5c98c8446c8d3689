/*
 * Orders 2D and 3D points by X, then by Y, for use wherever points need sorting. Null comes before
 * any non-null point, and two nulls compare equal. The shared Instance can be reused because the
 * class holds no state.
 */
using System;
using System.Collections.Generic;

using devDept.Geometry;

namespace MeldaZa.Products.Mats.Rendering
{
  public sealed class PointComparer : IComparer<Point2D>, IComparer<Point3D>
  {
    #region Static Fields

    public static PointComparer Instance { get; } = new PointComparer();

    #endregion

    public int Compare( Point2D x, Point2D y )
    {
      if ( x == null && y == null )
      {
        return 0;
      }

      if ( ( x != null ) && ( y != null ) )
      {
        int compare = x.X.CompareTo( y.X );

        if ( compare == 0 )
        {
          // Y decides only on an X tie, e.g. (1,5) against (1,2) gives a positive result.
          return x.Y.CompareTo( y.Y );
        }
        else
        {
          return compare;
        }
      }
      else
      {
        // Exactly one side is null here, and that side sorts first.
        return x == null ? -1 : 1;
      }
    }

    /// <summary>
    /// Z is never compared: only X and Y are read, so points that differ only in Z compare as
    /// equal.
    /// </summary>
    public int Compare( Point3D x, Point3D y )
    {
      if ( x == null && y == null )
      {
        return 0;
      }

      if ( ( x != null ) && ( y != null ) )
      {
        int compare = x.X.CompareTo( y.X );

        if ( compare == 0 )
        {
          return x.Y.CompareTo( y.Y );
        }
        else
        {
          return compare;
        }
      }
      else
      {
        return x == null ? -1 : 1;
      }
    }
  }
}
