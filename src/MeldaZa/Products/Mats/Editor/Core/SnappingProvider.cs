/*
 * Snaps a cursor position to nearby model points. It tests point sets held in the shared Cache,
 * such as temporary points, intersections, centroids, columns, piles, nodes, midpoints, shapes and
 * the structural grid, plus the snapping and drawing grids. Every test uses a radius scaled to the
 * editor's current zoom. Snap is the central path: each category allowed by CanCollect feeds a
 * SnapPointsCollector in ClosestMatch mode, and the collector's result is returned. Snape builds
 * the category flags from settings, PerpendicularSnap projects candidates onto the ortho axis
 * before calling Snap, and the node and structural-grid helpers test a single set. Settings and
 * viewport bounds are read again on every call.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Tools;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using devDept.Eyeshot;
using devDept.Geometry;
using GeometryUtilities;

#endregion

namespace MeldaZa.Products.Mats.Editor.Core
{
	/// <summary>
	/// Provider that performs all snap logic
	/// </summary>
	internal sealed class SnappingProvider : EyeshotSnappingProviderBase
	{
		#region Fields

		/// <summary>
		/// Represents a settings manager contract reference
		/// </summary>
		private readonly ISettingsManager settings;

		/// <summary>
		/// Represents an editor instance reference
		/// </summary>
		private readonly EyeshotEditor editor;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SnappingProvider"/> class.
		/// </summary>
		/// <param name="cache">The cache.</param>
		/// <param name="settings">The settings.</param>
		/// <param name="editor">The editor.</param>
		/// <exception cref="ArgumentNullException">
		/// cache
		/// or
		/// settings
		/// or
		/// editor
		/// </exception>
		public SnappingProvider(ISnappingProviderCache cache, ISettingsManager settings, EyeshotEditor editor)
		{
			// All three dependencies are checked here, so later calls can use them without null
			// checks.
			this.Cache = cache ?? throw new ArgumentNullException(nameof(cache));
			this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
			this.editor = editor ?? throw new ArgumentNullException(nameof(editor));
		}

		#endregion

		#region Public properties

		/// <inheritdoc />
		public ISnappingProviderCache Cache { get; }

		#endregion

		#region Public methods

		/// <inheritdoc />
		public double GetDistance()
		{
			// The base radius of 10 is scaled by the world units per pixel. For example, 200 world
			// units across 1000 pixels gives 0.2, so the radius is 2 world units, which stays
			// about 10 pixels wide at any zoom.
			var distance = 10;
			var zoomFactor = this.CalculateZoomFactor();
			return zoomFactor == null ? distance : zoomFactor.Value * distance;
		}

		/// <inheritdoc />
		public SnapToPointResult Snape(MatsRenderOptions options, Point2D point) => this.Snap(options, this.GetItemType(), point);

		/// <inheritdoc />
		public IList<Point3D> GetPointsInBox(SnapItemType types, RectangleF rect)
		{
			// WorldToScreen is assumed to return an array parallel to StructuralGrid, because
			// index i is used below to return the original world point.
			var points = this.editor.WorldToScreen(this.Cache.StructuralGrid);
			var eligibleCorePoints = new List<Point3D>(points.Length / 2 + 1);

			for (var i = 0; i < points.Length; i++)
			{
				var point = points[i];
				// The test is done in screen space, but the point added is the untouched world
				// point at the same index.
				if (!rect.Contains((float)point.X, (float)point.Y))
					continue;

				eligibleCorePoints.Add(this.Cache.StructuralGrid[i]);
			}

			return eligibleCorePoints;
		}

		/// <inheritdoc />
		public IEnumerable<Point3D> GetEligibleOrthoSnapPoints(Point3D currentPosition, MatsRenderOptions options, SnapItemType types)
		{
			// This collector is never fed. It only lets CanCollect read its initial ShouldCollect
			// state.
			var collector = new SnapPointsCollector(currentPosition, SnapPointsCollectorMode.ClosestMatch);
			var collectedPoints = new List<Point3D>();
			// Unlike Snap, nothing here is filtered by distance, because the caller first projects
			// these points onto an axis and measures them there.
			collectedPoints.AddRange(this.Cache.TemporaryPoints);

			if (this.CanCollect(collector, options, types, SnapItemType.Intersections))
			{
				if (this.settings.DrawingGrid.GridEnabled && options.ShowSlabs)
					collectedPoints.AddRange(this.Cache.ShapeToDrawingGridIntersections);

				if (this.settings.DrawingGrid.GridEnabled && options.ShowGrid)
					collectedPoints.AddRange(this.Cache.StructuralGridToDrawingGridIntersections);

				if (options.ShowSlabs)
					collectedPoints.AddRange(this.Cache.ShapeToShapeIntersections);

				if (options.ShowSlabs && options.ShowGrid)
					collectedPoints.AddRange(this.Cache.ShapeToStructuralGridIntersections);
			}

			if (this.CanCollect(collector, options, types, SnapItemType.Centroids))
			{
				collectedPoints.AddRange(this.Cache.Centroids);

				if (options.ShowColumns)
					collectedPoints.AddRange(this.Cache.Columns);

				if (options.ShowPiles)
					collectedPoints.AddRange(this.Cache.Piles);
			}

			if (this.CanCollect(collector, options, types, SnapItemType.Objects))
			{
				// Nodes, midpoints and shapes are added without the ShowNodes or ShowSlabs checks
				// that Snap applies, and neither the snapping grid nor the drawing grid is
				// included.
				collectedPoints.AddRange(this.Cache.Nodes);
				collectedPoints.AddRange(this.Cache.Midpoints);
				collectedPoints.AddRange(this.Cache.Shapes);
			}

			if (this.CanCollect(collector, options, types, SnapItemType.StructuralGrid))
				collectedPoints.AddRange(this.Cache.StructuralGrid);

			return collectedPoints;
		}

		/// <inheritdoc />
		public SnapToPointResult PerpendicularSnap(MatsRenderOptions options, SnapItemType types, OrthoController orthoController, Point2D point)
		{
			// With ortho off this is the same as Snap with the caller's flags.
			if (!orthoController.IsOrthoActive)
				return this.Snap(options, types, point);

			var currentPosition = new Point3D(point.X, point.Y);
			// A separate copy is constrained, so currentPosition keeps the raw cursor for choosing
			// the axis and for the fallback.
			var currentPositionOnAxis = new Point3D(currentPosition.X, currentPosition.Y);
			orthoController.ApplyConstraintsOnPosition(currentPositionOnAxis);

			var eligiblePoints = this.GetEligibleOrthoSnapPoints(currentPosition, options, types);
			var nearestAxis = orthoController.GetNearestAxis(currentPosition);

			var projectedPoints = eligiblePoints.Select(snapPoint => snapPoint.ProjectTo(nearestAxis));
			var maxDistance = this.GetDistance();
			// Only projections within the zoom-scaled radius of the constrained cursor count, and
			// the closest one wins. If none qualifies, the result is null.
			var nearestPoint = projectedPoints.Where(projectedPoint => projectedPoint.DistanceTo(currentPositionOnAxis) < maxDistance).OrderBy(projectedPoint => projectedPoint.DistanceTo(currentPositionOnAxis)).FirstOrDefault();

			// The chosen projection still goes through the full Snap, so a real snap point near it
			// can replace it.
			return this.Snap(options, types, nearestPoint ?? currentPosition);
		}

		/// <inheritdoc />
		public SnapToPointResult Snap(MatsRenderOptions options, SnapItemType types, Point2D point)
		{
			// A null point gives an empty result and skips the cache.
			if (point == null)
				return new SnapToPointResult(null, null);

			var collector = new SnapPointsCollector(new Point3D(point.X, point.Y), SnapPointsCollectorMode.ClosestMatch);
			var distance = this.GetDistance();
			// Temporary points are collected first, whatever the flags and settings say.
			collector.Collect(PerformSnap(this.Cache.TemporaryPoints, point, distance), SnapItemType.TemporaryPoints);

			// CanCollect reads collector.ShouldCollect, so what has already been collected can
			// stop the later categories. The order of these blocks therefore sets their
			// precedence.
			if (this.CanCollect(collector, options, types, SnapItemType.Intersections))
			{
				// Drawing-grid intersections are used only when the drawing grid is on and the
				// matching layer is shown.
				if (this.settings.DrawingGrid.GridEnabled && options.ShowSlabs)
					collector.Collect(PerformSnap(this.Cache.ShapeToDrawingGridIntersections, point, distance), SnapItemType.Intersections);

				if (this.settings.DrawingGrid.GridEnabled && options.ShowGrid)
					collector.Collect(PerformSnap(this.Cache.StructuralGridToDrawingGridIntersections, point, distance), SnapItemType.Intersections);

				if (options.ShowSlabs)
					collector.Collect(PerformSnap(this.Cache.ShapeToShapeIntersections, point, distance), SnapItemType.Intersections);

				if (options.ShowSlabs && options.ShowGrid)
					collector.Collect(PerformSnap(this.Cache.ShapeToStructuralGridIntersections, point, distance), SnapItemType.Intersections);
			}

			if (this.CanCollect(collector, options, types, SnapItemType.Centroids))
			{
				// Column and pile points are collected under the Centroids category. CanCollect
				// requires ShowSlabs for Centroids, so they are skipped when slabs are hidden even
				// if columns or piles are shown.
				collector.Collect(PerformSnap(this.Cache.Centroids, point, distance), SnapItemType.Centroids);

				if (options.ShowColumns)
					collector.Collect(PerformSnap(this.Cache.Columns, point, distance), SnapItemType.Centroids);

				if (options.ShowPiles)
					collector.Collect(PerformSnap(this.Cache.Piles, point, distance), SnapItemType.Centroids);
			}

			if (this.CanCollect(collector, options, types, SnapItemType.Objects))
			{
				if (options.ShowNodes)
					collector.Collect(PerformSnap(this.Cache.Nodes, point, distance), SnapItemType.Objects);

				if (options.ShowSlabs)
				{
					collector.Collect(PerformSnap(this.Cache.Midpoints, point, distance), SnapItemType.Objects);
					collector.Collect(PerformSnap(this.Cache.Shapes, point, distance), SnapItemType.Objects);
				}
			}

			if (this.CanCollect(collector, options, types, SnapItemType.StructuralGrid))
				collector.Collect(PerformSnap(this.Cache.StructuralGrid, point, distance), SnapItemType.StructuralGrid);

			if (this.CanCollect(collector, options, types, SnapItemType.SnappingGrid))
				collector.Collect(PerformSnap(point, this.settings.SnappingSettings.SnapSpacingX, this.settings.SnappingSettings.SnapSpacingY, distance), SnapItemType.SnappingGrid);

			if (this.CanCollect(collector, options, types, SnapItemType.DrawingGrid))
				collector.Collect(PerformSnap(point, this.settings.DrawingGrid.SpacingX, this.settings.DrawingGrid.SpacingY, distance), SnapItemType.DrawingGrid);

			return collector.RetrieveResult();
		}

		/// <inheritdoc />
		public Point3D SnapToNode(Point2D point)
		{
			if (point == null)
				return null;

			var distance = this.GetDistance();
			// Only the Nodes set is tested, with no flags or settings checks.
			return PerformSnap(this.Cache.Nodes, point, distance);
		}

		/// <inheritdoc />
		public NodeModel GetExistingNode(Point2D point)
		{
			if (point == null)
				return null;

			// The cast yields null when the snap found nothing, or when the result is not a
			// NodePoint.
			var snapPoint = this.SnapToNode(point) as NodePoint;
			// The node is returned only if the snapped point matches the query within fine
			// tolerance. Being inside the snap radius alone is not enough.
			return snapPoint != null && Tolerance.AreEqualFine(snapPoint.X, point.X) && Tolerance.AreEqualFine(snapPoint.Y, point.Y) ? snapPoint.Node : null;
		}

		/// <inheritdoc />
		public Point3D SnapToStructuralGrid(Point2D point)
		{
			if (point == null)
				return null;

			var distance = this.GetDistance();
			return PerformSnap(this.Cache.StructuralGrid, point, distance);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Calculates the current editor zoom factor
		/// </summary>
		/// <returns>The calculated factor</returns>
		private double? CalculateZoomFactor()
		{
			// The zoom factor is the world span of the visible viewport divided by its size in
			// pixels.
			var ll = this.editor.LowerLeftWorldCoord;
			var ur = this.editor.UpperRightWorldCoord;

			var diffX = ur.X - ll.X;
			var diffY = ur.Y - ll.Y;

			// When ActualWidth or ActualHeight is not yet positive, Width or Height is used
			// instead.
			var sliceSizeX = Math.Abs(diffX) / (this.editor.ActualWidth <= 0 ? this.editor.Width : this.editor.ActualWidth);
			var sliceSizeY = Math.Abs(diffY) / (this.editor.ActualHeight <= 0 ? this.editor.Height : this.editor.ActualHeight);

			// The coarser axis is used. For example, with a span of 200 by 100 over 1000 by 400
			// pixels, the factors are 0.2 and 0.25, so the result is 0.25.
			return Math.Max(sliceSizeX, sliceSizeY);
		}

		/// <summary>
		/// Gets the composite snap type available for snapping
		/// </summary>
		/// <returns>The snapping mode to use</returns>
		private SnapItemType GetItemType()
		{
			var settings = this.settings.SnappingSettings;
			// SnappingGrid is always requested. CanCollect still drops it when SnappingGridEnabled
			// is off.
			var types = SnapItemType.SnappingGrid;

			if (settings.SnapStructuralGrid)
				types |= SnapItemType.StructuralGrid;

			if (settings.SnapDrawingGrid)
				types |= SnapItemType.DrawingGrid;

			if (settings.SnapIntersection)
				types |= SnapItemType.Intersections;

			if (settings.SnapObjects)
				types |= SnapItemType.Objects;

			if (settings.SnapObjectsCentroid)
				types |= SnapItemType.Centroids;

			return types;
		}

		/// <summary>
		/// Determines whether this instance can collect for the specified collector.
		/// </summary>
		/// <param name="collector">The current collector state.</param>
		/// <param name="options">The render options.</param>
		/// <param name="input">The snap types selected by the caller.</param>
		/// <param name="current">The snap type currently being checked.</param>
		/// <returns><c>true</c> if the collector can collect; otherwise <c>false</c>.</returns>
		/// <exception cref="ArgumentOutOfRangeException">current</exception>
		private bool CanCollect(SnapPointsCollector collector, MatsRenderOptions options, SnapItemType input, SnapItemType current)
		{
			// OverrideSettings skips both the collector state and every setting, so each category
			// runs.
			if (input.HasFlag(SnapItemType.OverrideSettings))
				return true;

			// A category is considered only when the collector still wants points and the caller's
			// flags include it.
			if (!(collector.ShouldCollect && input.HasFlag(current)))
				return false;

			var settings = this.settings.SnappingSettings;

			// Most categories also need ObjectSnappingEnabled, but SnappingGrid depends only on
			// SnappingGridEnabled.
			switch (current)
			{
				case SnapItemType.Objects:
					return settings.ObjectSnappingEnabled && settings.SnapObjects;

				case SnapItemType.None:
					return true;

				case SnapItemType.StructuralGrid:
					return settings.ObjectSnappingEnabled && settings.SnapStructuralGrid && options.ShowGrid;

				case SnapItemType.SnappingGrid:
					return settings.SnappingGridEnabled;

				case SnapItemType.DrawingGrid:
					return settings.ObjectSnappingEnabled && settings.SnapDrawingGrid && this.settings.DrawingGrid.GridEnabled;

				case SnapItemType.Intersections:
					return settings.ObjectSnappingEnabled && settings.SnapIntersection;

				case SnapItemType.Centroids:
					return settings.ObjectSnappingEnabled && settings.SnapObjectsCentroid && options.ShowSlabs;

				default:
					// Any value that is not one of the listed single categories, including a
					// combination of flags, throws here.
					throw new ArgumentOutOfRangeException(nameof(current), current, null);
			}
		}
		#endregion
	}
}
