using System;
using System.Linq;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.SplitPolygon
{
	/// <summary>
	///     Helper class for <see cref="SplitPolygonTool">split polygon tool</see>.
	/// </summary>
	public static class SplitPolygonToolHelper
	{
		/// <summary>
		///     To check if the item collides or crosses with the bounded rectangle.
		/// </summary>
		/// <param name="splittingRectangle">The splitting rectangle.</param>
		/// <param name="item">The item.</param>
		/// <param name="splitStartPoint">The start point of the rectangle drawn to split.</param>
		/// <param name="splitEndPoint">The end point of the rectangle drawn to split.</param>
		/// <returns>true if the shape can be split.</returns>
		public static bool HitTest (PolygonData splittingRectangle, ShapeData item, Point splitStartPoint, Point splitEndPoint)
		{
			// splittingRectangle is not checked here; only item is validated.
			ValidationHelper.IsNotNull(item, nameof(item), Component.GUIFramework, "{139FA5F2-D4F3-4C21-8056-E29D55DB8C98}");

			// A rectangle that does not touch the shape cannot split it.
			if (!BooleanOperationsHelper.Intersects(item, splittingRectangle))
			{
				return false;
			}

			// This branch runs when a split corner lies strictly inside the shape, not on one of
			// its outer vertices. If neither does, any intersecting rectangle counts as a split.
			if ((GeometryHelper.HitTest(item, splitStartPoint) && !item.Outer.Points2D.Contains(splitStartPoint)) ||
			    (GeometryHelper.HitTest(item, splitEndPoint) && !item.Outer.Points2D.Contains(splitEndPoint)))
			{
				// Both corners on the outer boundary allow the split.
				if (MyIsCollinear(item.Outer, splitStartPoint) && MyIsCollinear(item.Outer, splitEndPoint))
				{
					return true;
				}

				// Only the end corner is strictly inside here, so the split is allowed when the
				// start corner lies on an outer segment.
				if (!(GeometryHelper.HitTest(item, splitStartPoint) && !item.Outer.Points2D.Contains(splitStartPoint)))
				{
					if (MyIsCollinear(item.Outer, splitStartPoint))
					{
						return true;
					}
				}

				// Only the start corner is strictly inside, so the end corner must lie on an outer
				// segment.
				if (!(GeometryHelper.HitTest(item, splitEndPoint) && !item.Outer.Points2D.Contains(splitEndPoint)))
				{
					if (MyIsCollinear(item.Outer, splitEndPoint))
					{
						return true;
					}
				}

				// A corner strictly inside with no qualifying corner on the boundary would leave
				// the cut ending within the shape, so the split is refused.
				return false;
			}

			return true;
		}

		private static bool MyIsCollinear (PolygonData polygon, Point point)
		{
			// Only the outer boundary is tested; holes of the shape are not considered.
			return polygon.Segments.Any(item => item.DoesLieOnSegment(point, true));
		}
	}
}
