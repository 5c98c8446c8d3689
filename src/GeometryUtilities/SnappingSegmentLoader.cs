/*
 * Flattens shapes into snapping segments, one per polygon segment. Each is tagged with
 * SnapDataOrigin.Segment and points back to its shape, polygon and segment. Results are appended
 * to the caller's list, which is never cleared, so repeated calls accumulate.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace GeometryUtilities
{
	internal static class SnappingSegmentLoader
	{
		public static void AddShapeSegments(IList<SnappingSegmentData> sink, ShapeData shape)
		{
			ValidationHelper.IsNotNull(sink, "sink", Component.Geometry, "{95C486AC-FFD4-4A48-9A73-8025295F7084}");
			ValidationHelper.IsNotNull(shape, "shape", Component.Geometry, "{A445C66A-E79A-4198-B8A0-EA8697C6F0B6}");

			foreach (var polygon in shape.Polygons)
			{
				foreach (var segment in polygon.Segments)
				{
					sink.Add(new SnappingSegmentData(segment, SnapDataOrigin.Segment)
					{
						SourceObject = shape,
						SourcePolygon = polygon,
						SourceShape = shape,
						SourceSegment = segment
					});
				}
			}
		}

		public static void AddShapeSegments(IList<SnappingSegmentData> sink, IEnumerable<ShapeData> shapes)
		{
			ValidationHelper.IsNotNull(sink, "sink", Component.Geometry, "{E189E9FF-9390-43AF-8441-74858F2B2595}");
			ValidationHelper.IsNotNull(shapes, "shapes", Component.Geometry, "{032636CD-BA17-4ED2-ADFE-0325EC6681DF}");

			foreach (var shape in shapes)
			{
				// Every shape passes through the single-shape overload, so each one is
				// null-checked on its own.
				AddShapeSegments(sink, shape);
			}
		}
	}
}
