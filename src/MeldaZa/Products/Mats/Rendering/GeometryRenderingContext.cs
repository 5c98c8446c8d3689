/*
 * Keeps a cache of rendered geometry for each shape in the project model and keeps it current as
 * shapes are added, changed or removed. Update is the central path. It first checks whether the
 * changes overlap other shapes, and if they do it rebuilds every shape's geometry instead of only
 * the changed ones. It then stores the new geometries, drops the removed ones and recomputes the
 * drawing order. The overlap checks read the old cached geometry, so they must run before the
 * cache is modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;

namespace MeldaZa.Products.Mats.Rendering
{
    internal sealed class GeometryRenderingContext : IGeometryRenderingContext
    {
        private readonly IProjectContext project;
        private readonly ISettingsManager settings;

        /// <summary>
        /// Keyed by the shape model, and written back using the Shape of each built geometry.
        /// </summary>
        private readonly Dictionary<ShapeModel, ShapeGeometry> geometries =
            new Dictionary<ShapeModel, ShapeGeometry>();

        public GeometryRenderingContext(IProjectContext project, ISettingsManager settings)
        {
            this.project = project ?? throw new ArgumentNullException(nameof(project));
            this.settings = settings;
        }

        private MatsModel Model => project.Model;

        /// <summary>
        /// A live view of the dictionary's values, so it reflects later updates without being
        /// fetched again.
        /// </summary>
        public IReadOnlyCollection<ShapeGeometry> Geometries => geometries.Values;

        public void Update(ShapeModel shape)
        {
            if (shape == null)
                throw new ArgumentNullException(nameof(shape));

            Update(new[]
            {
                shape
            }, null);
        }

        public void Remove(ShapeModel shape)
        {
            if (shape == null)
                throw new ArgumentNullException(nameof(shape));

            Remove(new[]
            {
                shape
            });
        }

        public void Remove(IEnumerable<ShapeModel> shapes)
        {
            if (shapes == null)
                throw new ArgumentNullException(nameof(shapes));

            Update(null, shapes);
        }

        public void ClearAll()
        {
            geometries.Clear();
        }

        /// <summary>
        /// Because the cache is emptied first, the overlap check inside Update finds nothing to
        /// compare against and builds every shape once.
        /// </summary>
        public void InvalidateAll()
        {
            ClearAll();
            Update(Model.Shapes, null);
        }

        /// <summary>
        /// The inputs are copied to lists first so that each sequence is enumerated only once. A
        /// null argument counts as an empty list.
        /// </summary>
        public void Update(IEnumerable<ShapeModel> toUpdate, IEnumerable<ShapeModel> toRemove = null)
        {
            var updateList = toUpdate?.ToList() ?? new List<ShapeModel>();
            var removeList = toRemove?.ToList() ?? new List<ShapeModel>();

            var recalculateAll = CheckIfShapesOverlap(updateList)
                                 || CheckIfRemovedShapesOverlap(removeList);

            // Once any change overlaps, neighbouring shapes can be affected too, so every shape in
            // the model is rebuilt.
            if (recalculateAll)
                updateList = Model.Shapes.ToList();

            var geometry = GetEffectiveShapesGeometry(updateList);
            foreach (var shapeGeometry in geometry)
                geometries[(ShapeModel) shapeGeometry.Shape] = shapeGeometry;

            // Removal happens after storing, so a removed shape that a full rebuild has just put
            // back is still dropped.
            foreach (var shape in removeList)
                geometries.Remove(shape);

            InvalidateEffectiveOrder();
        }

        public void InvalidateEffectiveOrder()
        {
            // Solids and openings get separate orders. OrderBy is stable, so shapes with the same
            // SlabOrder keep their dictionary order.
            var solidSorted = geometries
                              .Where(item => item.Key.Assignments.Type == ShapeType.Solid)
                              .OrderBy(item => item.Key.Assignments.SlabOrder)
                              .ToList();

            CalculateEffectiveOrder(solidSorted);

            // For openings SlabOrder is also important. Otherwise items such as
            // generated rear straps in context of spread footings will be hidden.
            var openingsSorted = geometries
                                 .Where(item => item.Key.Assignments.Type == ShapeType.Opening)
                                 .OrderBy(item => item.Key.Assignments.SlabOrder)
                                 .ToList();

            CalculateEffectiveOrder(openingsSorted);
        }

        public ShapeGeometry Get(ShapeModel shape)
        {
            if (shape == null)
                throw new ArgumentNullException(nameof(shape));

            return geometries.GetValueOrDefault(shape);
        }

        /// <summary>
        /// Resets every order to zero. Each item then takes one more than the highest order of any
        /// earlier item whose bounding box contains its own. Earlier items are finished before
        /// later ones, so nesting builds up: with A containing B containing C, in that order, A=0,
        /// B=1 and C=max(0+1, 1+1)=2. Only earlier items in the list count, so a containing shape
        /// with a higher SlabOrder does not raise the current one. The cost grows with the square
        /// of the count.
        /// </summary>
        private static void CalculateEffectiveOrder(List<KeyValuePair<ShapeModel, ShapeGeometry>> ordered)
        {
            foreach (var item in ordered)
                item.Value.EffectiveOrder = 0;

            for (var i = 0; i < ordered.Count; i++)
            {
                var current = ordered[i];
                var currentBbox = current.Key.StartPolygon.BoundingBoxData;
                for (var j = i - 1; j >= 0; j--)
                {
                    var other = ordered[j];
                    var otherBbox = other.Key.StartPolygon.BoundingBoxData;

                    // Slab with high order value should be rendered after (e.g. on top of) slab with low order value
                    // This means they will be rendered closer to the camera, so introduce z-fighting less often
                    var contains = otherBbox.Contains(currentBbox);

                    if (contains)
                        current.Value.EffectiveOrder = Math.Max(current.Value.EffectiveOrder, other.Value.EffectiveOrder + 1);
                }
            }
        }

        private List<ShapeGeometry> GetEffectiveShapesGeometry(IList<ShapeModel> shapes)
        {
            // Circles with a radius of zero or less are left out. Slabs are sorted by SlabOrder
            // and then SlabId, so the builder always receives them in the same order.
            var allSlabs = Model.Shapes
                                .Where(item => item.Assignments.Type == ShapeType.Solid
                                               && (item.PolygonType != PolygonType.Circle || item.CircleRadius > 0))
                                .OrderBy(item => item.Assignments.SlabOrder)
                                .ThenBy(item => item.Assignments.SlabId)
                                .OfType<ShapeData>()
                                .ToList();

            var allOpenings = Model.Shapes
                                   .Where(item => item.Assignments.Type == ShapeType.Opening
                                                  && (item.PolygonType != PolygonType.Circle || item.CircleRadius > 0))
                                   .OfType<ShapeData>()
                                   .ToList();

            var calculator = new MatsGeometryHelper(true, settings.NumberOfPointInCircleRendering);

            // The whole model's slabs and openings are passed in as context, but only the
            // requested shapes get geometry built.
            return calculator.BuildShapeGeometries(
                                 allSlabs,
                                 allOpenings,
                                 shapes.OfType<ShapeData>().ToList());
        }

        /// <summary>
        /// Returns true if a removed shape's polygon intersects any shape in the model, or if its
        /// cached geometry was flagged as overlapping.
        /// </summary>
        private bool CheckIfRemovedShapesOverlap(List<ShapeModel> shapesToRemove)
        {
            if (!shapesToRemove.Any())
                return false;

            var geometry = Model.Shapes.OfType<ShapeData>().ToList();

            foreach (var shape in shapesToRemove)
            {
                var pd = shape.StartPolygon;
                if (BooleanOperationsHelper.Intersects(geometry, pd))
                    return true;

                var renderedGeometry = Get(shape);
                if (renderedGeometry != null
                    && renderedGeometry.DidOverlapWithOters)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the shapes being updated only against cached shapes that are not themselves
        /// being updated. If no such shape exists, for example on first population, no full rebuild
        /// is needed.
        /// </summary>
        private bool CheckIfShapesOverlap(IList<ShapeModel> shapes)
        {
            // Math.Max keeps the capacity from going negative: with 2 cached and 5 updated shapes,
            // 2 - 5 would be -3 and the constructor would throw.
            var geometry = new List<ShapeData>(Math.Max(1, geometries.Count - shapes.Count));

            var set = shapes.ToHashSet();
            foreach (var kvp in geometries)
            {
                if (!set.Contains(kvp.Key))
                    geometry.Add(kvp.Key);
            }

            if (!geometry.Any())
                return false;

            foreach (var shape in shapes)
            {
                // Any opening in the update forces a full rebuild, without an intersection test.
                if (shape.Assignments.Type == ShapeType.Opening)
                    return true;

                var pd = shape.StartPolygon;
                if (BooleanOperationsHelper.Intersects(geometry, pd))
                    return true;

                var renderedGeometry = Get(shape);
                if (renderedGeometry != null
                    && renderedGeometry.DidOverlapWithOters)
                    return true;
            }

            return false;
        }
    }
}
