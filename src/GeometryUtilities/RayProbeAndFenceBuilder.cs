/*
 * Builds long axis-aligned probe segments ("fences") through a world point, and wraps ray segments
 * with a cached bounding box. A fence runs through the point's Y (horizontal) or X (vertical). It
 * reaches past the workspace on both sides by the workspace's larger dimension, and at least a
 * fixed shift past the point itself. MaxHalfLength reduces a pair of fences to half the longer
 * one's length.
 */
using System;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace GeometryUtilities
{
	[System.Diagnostics.DebuggerDisplay("S({Segment.StartPoint} -> {Segment.EndPoint}) - O({Point})")]
	internal sealed class RayProbe
	{
		/// <summary>
		/// The bounding rectangle is built once from the segment end points and reused for overlap
		/// checks; Point is the origin used for distance ranking.
		/// </summary>
		public RayProbe(SegmentData segment, Point point)
		{
			Segment = segment;
			Point = point;
			BoundingRect = new Rect(segment.StartPoint, segment.EndPoint);
		}

		/// <summary>
		/// Gets the segment data.
		/// </summary>
		public SegmentData Segment { get; private set; }

		/// <summary>
		/// Gets the point data.
		/// </summary>
		public Point Point { get; private set; }

		/// <summary>
		/// Gets the bounding rectangle.
		/// </summary>
		public Rect BoundingRect { get; private set; } //Computed from segment
	}

	internal static class FenceBuilder
	{
		/// <summary>
		/// Minimum reach of a fence past the world point on each side, so a point outside the
		/// workspace still lies on its own fence.
		/// </summary>
		private const double LineOffsetShiftSize = 100d;

		public static SegmentData CreateHorizontalFence(Point3D worldPoint, BoundingBoxData workspaceSize)
		{
			ValidationHelper.IsNotNull(workspaceSize, "workspaceSize", Component.Geometry, "{FADA114A-5635-48D4-A66D-C30BCDF49754}");
			var maxDimension = Math.Max(workspaceSize.Width, workspaceSize.Height);

			// Example: MinX 0, MaxX 50, width 50 and height 20 give maxDimension 50, so the fence
			// spans -50 to 100; a point at X 120 moves the end to 220.
			var extendedStartX = workspaceSize.MinX - maxDimension;
			var endX = workspaceSize.MaxX + maxDimension;

			var startX = Math.Min(extendedStartX, worldPoint.X - LineOffsetShiftSize);
			endX = Math.Max(endX, worldPoint.X + LineOffsetShiftSize);

			return new SegmentData(new Point(startX, worldPoint.Y), new Point(endX, worldPoint.Y));
		}

		public static SegmentData CreateVerticalFence(Point3D worldPoint, BoundingBoxData workspaceSize)
		{
			ValidationHelper.IsNotNull(workspaceSize, "workspaceSize", Component.Geometry, "{756751F6-3993-469B-8BAE-E407DAC77A1B}");
			var maxDimension = Math.Max(workspaceSize.Width, workspaceSize.Height);

			var extendedStartY = workspaceSize.MinY - maxDimension;
			var endY = workspaceSize.MaxY + maxDimension;

			var startY = Math.Min(extendedStartY, worldPoint.Y - LineOffsetShiftSize);
			endY = Math.Max(endY, worldPoint.Y + LineOffsetShiftSize);

			return new SegmentData(new Point(worldPoint.X, startY), new Point(worldPoint.X, endY));
		}

		public static double MaxHalfLength(SegmentData horizontalFenceData, SegmentData verticalFenceData)
		{
			ValidationHelper.IsNotNull(horizontalFenceData, "horizontalFenceData", Component.Geometry, "{5BD94959-CDA4-45A2-BD85-2A8F157F07DB}");
			ValidationHelper.IsNotNull(verticalFenceData, "verticalFenceData", Component.Geometry, "{2EE27404-6BBC-4C7B-B3E8-479B8A8EC60E}");

			var dist1 = GeometryHelper.Distance(horizontalFenceData.StartPoint, horizontalFenceData.EndPoint);
			var dist2 = GeometryHelper.Distance(verticalFenceData.StartPoint, verticalFenceData.EndPoint);
			// Fences of length 300 and 200 give 150.
			return (dist1 > dist2 ? dist1 : dist2) / 2d;
		}
	}
}
