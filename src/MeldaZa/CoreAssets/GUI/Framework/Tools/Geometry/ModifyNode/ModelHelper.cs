/*
 * Finds the first polygon vertex, across all given shapes, that equals a 3D point. It returns what
 * an editor needs to move that vertex: the shape, the polygon, a copy of its points, the polygon's
 * index in the shape, the vertex index, the positions to move and the two neighbour indices.
 * Shapes, then polygons, then points are scanned in order, and the first match ends all three
 * loops. When nothing matches, it returns null.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode
{
	using System.Collections.Generic;
	using MeldaZa.CoreAssets.Geometry.Data;
	using MeldaZa.CoreAssets.Geometry.Helpers;
	using MeldaZa.CoreAssets.Infrastructure.Data;
	using MeldaZa.CoreAssets.Infrastructure.Helpers;
	using Model.Entities;

	/// <summary>
	/// Model helper.
	/// </summary>
	public static class ModelHelper
	{
		/// <summary>
		/// Finds the shape by point.
		/// </summary>
		/// <param name="shapes">The shapes.</param>
		/// <param name="point3D">The point3 D.</param>
		/// <returns>The shape data of the found point, or null when no polygon holds it.</returns>
		public static ModifyNodeShapeData FindShape(IEnumerable<ShapeDataModel> shapes, Point3D point3D)
		{
			ValidationHelper.IsNotNull(shapes, "shapes", MeldaZa.CoreAssets.Infrastructure.Exceptions.Component.GUIFramework, "{658A95A3-2A13-41B5-8106-9CBC2B0334E2}");

			ShapeDataModel foundShape = null;
			PolygonData foundPolygon = null;
			var foundPointIndex = -1;
			List<Point3D> polygonPoints = null;
			// Set on a match so that both outer loops also break after the inner one does.
			var findPointFlag = false;
			var index = -1;
			foreach (ShapeDataModel scannedShape in shapes)
			{
				for (var i = 0; i < scannedShape.PolygonsCount; i++)
				{
					PolygonData scannedPolygon = scannedShape.GetPolygon(i);
					// A new list, so the points handed back later are a separate copy and not the
					// polygon's own collection.
					var scannedPolygonPoints = new List<Point3D>(scannedPolygon.Points3D);
					var foundIndex = 0;
					for (; foundIndex < scannedPolygonPoints.Count; foundIndex++)
					{
						if (PointsConverter.AreEqual(scannedPolygonPoints[foundIndex], point3D))
						{
							foundShape = scannedShape;
							foundPolygon = scannedPolygon;
							findPointFlag = true;
							foundPointIndex = foundIndex;
							polygonPoints = scannedPolygonPoints;
							index = i;
							break;
						}
					}

					if (findPointFlag)
					{
						break;
					}
				}

				if (findPointFlag)
				{
					break;
				}
			}

			// found it -  reorder the points
			if (foundPolygon != null && foundPointIndex >= 0)
			{
				var foundPointOrders = new List<int>();
				int prevIndex, nextIndex;

				// A match at either end records both positions 0 and Count-1, with neighbours 1
				// and Count-2. For example, with 5 points and a match at 4 this gives orders {0,
				// 4}, prev 1 and next 3.
				if (foundPointIndex == 0)
				{
					foundPointOrders.Add(0);
					foundPointOrders.Add(polygonPoints.Count - 1);
					prevIndex = 1;
					nextIndex = polygonPoints.Count - 2;
				}
				else if (foundPointIndex == polygonPoints.Count - 1)
				{
					foundPointOrders.Add(0);
					foundPointOrders.Add(polygonPoints.Count - 1);
					prevIndex = 1;
					nextIndex = polygonPoints.Count - 2;
				}
				else
				{
					// An inner match moves only itself. For example, a match at 2 of 5 points
					// gives orders {2}, prev 1 and next 3.
					foundPointOrders.Add(foundPointIndex);
					prevIndex = foundPointIndex - 1;
					nextIndex = foundPointIndex + 1;
				}

				return new ModifyNodeShapeData(foundShape, foundPolygon, polygonPoints, foundPointOrders, index, foundPointIndex, prevIndex, nextIndex);
			}

			return null;
		}
	}
}
