/*
 * Turns a storage model into meshing input, and then turns that input into an analytical model.
 * BuildMeshParameters pairs each Shape with a ShapeData copy of its polygons. It then has
 * GenerateShapeGeometries add an outline polygon to each circle and build the geometries, and it
 * collects free nodes and mesh nodes. Generate keeps only the free nodes that lie inside or near
 * some geometry, appends them to the mesh nodes, and passes the nodes and geometries to the mesh
 * line generator and the model builder. The ShapeData objects are shared and changed along the
 * way, so circle outline points exist only after GenerateShapeGeometries has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Point3D = MeldaZa.CoreAssets.Infrastructure.Data.Point3D;
using PolygonType = MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonType;
using NetTopologySuite.Geometries;
using MeshUtilities;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing
{
    public sealed class AnalyticalModelGenerator
    {
        #region Fields
        /// <summary>
        /// Lower bound of the distance within which Generate counts a free node as near a shape;
        /// larger shapes raise it to 1.5% of their size.
        /// </summary>
        public static readonly double DefaultDistanceTolerance = 0.02;
        /// <summary>
        /// Shared helper instance whose BuildShapeGeometries turns the slab and non-slab ShapeData
        /// lists into geometries.
        /// </summary>
        private static readonly MatsGeometryHelper _MatsGeometryHelper = new MatsGeometryHelper();
        #endregion

        #region Methods

            // Public Methods

        public static MeshParameters BuildMeshParameters(MainStorageModel model, ICancellationToken cancellationToken)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            var parameters = new MeshParameters
            {
                MaxMeshSize = model.SolverParameters.MaximumMeshSize,
                RequiredElementAreaRatio = 0.5,
                SmallElementRequiredAreaRatio = 0.4,
                SmallElementAreaThreshold = 1,
                CancellationToken = cancellationToken
            };
            // Wrapping must come first because GenerateShapeGeometries adds circle outlines to
            // these same ShapeData objects, and mesh node collection below reads them.
            var analyticalModelShapesData = WrapShapes(model.Shapes);

            var shapesGeometries = GenerateShapeGeometries(analyticalModelShapesData,
                model.ModelInfo.NumberOfSegmentsInCircle, cancellationToken);
            // Keys are ShapeData instances, so each geometry is linked back to its wrapper and
            // entity through the ShapeData it was built from.
            var shapeDataToShapeMap =
                analyticalModelShapesData.ToDictionary(shape => shape.ShapeData, shape => shape);
            shapesGeometries.ForEach(shape => shape.AnalyticalShapeData = shapeDataToShapeMap.GetValueOrDefault(shape.Shape));
            // Circles whose radius is null or not positive are left out, and the rest are added
            // with the highest SlabOrder first, the reverse of the ascending slab order used when
            // the geometries were built.
            parameters.Geometries.AddRange(shapesGeometries.Select(shape => new
                {
                    Geometry = shape,
                    ShapeData = shape.Shape,
                    Shape = shape.AnalyticalShapeData.ShapeEntity
                })
                .Where(shape => shape.Shape.PolygonType != PolygonType.Circle || shape.Shape.CircleRadius > 0)
                .OrderByDescending(shape => shape.Shape.SlabOrder)
                .Select(shape => shape.Geometry));

            // Every model node location becomes a candidate free node; Generate later decides
            // which of them join the mesh nodes.
            var freeNodes = model.Nodes.Select(node => node.Location).ToList();
            parameters.FreeNodes.AddRange(freeNodes);
            // Non-circle shapes contribute all their polygon points; circles are handled in the
            // loop below.
            var meshNodes = analyticalModelShapesData.Where(shapeData => shapeData.ShapeEntity.PolygonType != PolygonType.Circle)
                .SelectMany(shapeData => shapeData.ShapeData.GetAllPoints())
                .ToList();
            parameters.MeshNodes.AddRange(meshNodes);
            // Add the circle's polygon points as mesh points to force them.
            // Circle's points are added so no new node are added on the circles' points and we end on delaunay error.
            foreach (var shapeData in analyticalModelShapesData)
            {
                // A circle with a null radius or a radius of 0 adds nothing here, which matches
                // its exclusion from Geometries.
                if (shapeData.ShapeEntity.PolygonType == PolygonType.Circle && shapeData.ShapeEntity.CircleRadius > 0)
                {
                    parameters.MeshNodes.AddRange(shapeData.ShapeData.GetAllPoints());
                    cancellationToken.ThrowIfCancellationRequested();
                }
            }

            return parameters;
        }

        

        /// <summary>
        /// Shapes keep their order, and each is paired with a new ShapeData built from its stored
        /// polygons, with every point converted to Point3D; circles get no generated outline at
        /// this stage.
        /// </summary>
        public static List<AnalyticalModelShapeData> WrapShapes(List<Shape> shapes)
        {
            return shapes.Select(shape => new AnalyticalModelShapeData
                {
                    ShapeEntity = shape,
                    ShapeData = ShapeData.Create(shape.Polygons.Select(polygon => new PolygonData(polygon.Points.Select(point => new Point3D(point))))
                )
            })
                .ToList();
        }
        /// <summary>
        /// Generate the analytical model.
        /// Free nodes lying inside or close to a shape are added to the mesh nodes,
        /// then the mesh is generated and the analytical model is built from it.
        /// </summary>
        /// <param name="parameters">The mesh parameters.</param>
        public AnalyticalModel Generate(MeshParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // The geometries are scanned in order, and the first one that contains the node or
            // lies within tolerance of it sets the flag and ends the scan. Flagged nodes are
            // appended to parameters.MeshNodes in place.
            foreach (var freeNode in parameters.FreeNodes)
            {
                var node = new NetTopologySuite.Geometries.Point(freeNode.X, freeNode.Y);
                bool isFullyOutsideAllShapes = false;

                foreach (var shapeGeometry in parameters.Geometries)
                {
                    // A geometry without an EffectiveGeometry fails both tests.
                    if (shapeGeometry.EffectiveGeometry != null && shapeGeometry.EffectiveGeometry.Contains(node))
                    {
                        isFullyOutsideAllShapes = true;
                        break;
                    }

                    parameters.CancellationToken.ThrowIfCancellationRequested();

                    var maxDist = DefaultDistanceTolerance;

                    // A circle of radius 2 gives max(0.02, 0.03) = 0.03, while a radius of 1 gives
                    // 0.015, so the tolerance stays at 0.02.
                    if (shapeGeometry.AnalyticalShapeData.ShapeEntity.PolygonType == PolygonType.Circle
                        && shapeGeometry.AnalyticalShapeData.ShapeEntity.CircleRadius != null)
                    {
                        maxDist = Math.Max(maxDist, 0.015 * shapeGeometry.AnalyticalShapeData.ShapeEntity.CircleRadius.GetValueOrDefault());
                    }
                    else if (shapeGeometry.AnalyticalShapeData.ShapeEntity.PolygonType != PolygonType.Circle
                             && shapeGeometry.AnalyticalShapeData.ShapeData.Polygons.Any())
                    {
                        // Only the first polygon sets the tolerance: a 4 by 2 bounding box
                        // averages 3, which gives 0.015 * 3 = 0.045.
                        var polygon = shapeGeometry.AnalyticalShapeData.ShapeData.Polygons[0];
                        var averageBoundingBoxDimension =
                            (polygon.BoundingBoxData.Width + polygon.BoundingBoxData.Height) / 2;
                        maxDist = Math.Max(maxDist, 0.015 * averageBoundingBoxDimension);
                    }

                    if (shapeGeometry.EffectiveGeometry?.IsWithinDistance(node, maxDist) == true)
                    {
                        isFullyOutsideAllShapes = true;
                        break;
                    }
                }

                parameters.CancellationToken.ThrowIfCancellationRequested();

                // Nodes farther than the tolerance from every geometry are dropped and never reach
                // the mesh.
                if (!isFullyOutsideAllShapes)
                {
                    continue;
                }

                parameters.MeshNodes.Add(freeNode);
            }

            // Mesh lines come from the mesh nodes alone, limited by MaxMeshSize; the geometries
            // and area settings are passed only to Build.
            var generateModel = new AnalyticalModelBuilder(MeshLinesGenerator.Generate(parameters.MeshNodes, parameters.MaxMeshSize));
            return generateModel.Build(new MeshOptions(parameters.Geometries, parameters.RequiredElementAreaRatio, false)
            {
                SmallElementAreaThreshold = parameters.SmallElementAreaThreshold,
                SmallElementRequiredAreaRatio = parameters.SmallElementRequiredAreaRatio,
                CancellationToken = parameters.CancellationToken
            });
        }

        /// <summary>
        /// Build shapes geometries out of given shapes with default cancellation token.
        /// </summary>
        /// <param name="analyticalModelShapesData">The model's shapes.</param>
        /// <param name="circleSegments">The amount of segmants in a circle.</param>
        public static List<ShapeGeometry> GenerateShapeGeometries(IList<AnalyticalModelShapeData> analyticalModelShapesData, int circleSegments)
        {
            // Passes DefaultCancellationToken.None in place of a caller's token.
            return GenerateShapeGeometries(analyticalModelShapesData, circleSegments, DefaultCancellationToken.None);
        }
        /// <summary>
        /// Build shapes geometries out of given shapes.
        /// If shape is a circle, build it's polygon equivalent.
        /// </summary>
        /// <param name="analyticalModelShapesData">The model's shapes.</param>
        /// <param name="circleSegments">The amount of segmants in a circle.</param>
        /// <param name="cancellationToken">Support cancellation</param>
        public static List<ShapeGeometry> GenerateShapeGeometries(IList<AnalyticalModelShapeData> analyticalModelShapesData, int circleSegments, ICancellationToken cancellationToken)
        {
            // Handle circles
            foreach (var analyticalModelShapeData in analyticalModelShapesData)
            {
                var shape = analyticalModelShapeData.ShapeEntity;
                // A circle needs both a center and a radius to get an outline of circleSegments
                // points. The outline goes into the shared ShapeData, which BuildMeshParameters
                // later reads for mesh nodes.
                if (shape.PolygonType == PolygonType.Circle)
                {
                    if (shape.CircleCenter != null)
                    {
                        if (shape.CircleRadius != null)
                        {
                            var newPoints = new PolygonData(MatsGeometryHelper.CreateCirclePoints(shape.CircleCenter.Value, shape.CircleRadius.Value, circleSegments));
                            analyticalModelShapeData.ShapeData.AddPolygon(newPoints);
                        }
                    }
                }

                cancellationToken.ThrowIfCancellationRequested();
            }

            // Convert our shapes into matching geometries
            var slabs = analyticalModelShapesData.Where(x => !string.IsNullOrWhiteSpace(x.ShapeEntity.SlabLabel) &&
                                               (x.ShapeEntity.PolygonType != PolygonType.Circle ||
                                                x.ShapeEntity.CircleRadius > 0))
                .OrderBy(shape => shape.ShapeEntity.SlabOrder)
                .ThenBy(shape => shape.ShapeEntity.SlabId)
                .Select(shape => shape.ShapeData)
                .ToList();
            // Shapes are split on whether SlabLabel is blank: labeled shapes are ordered by
            // SlabOrder and then SlabId, unlabeled shapes keep their input order, and both lists
            // drop circles with a radius that is null or not positive.
            var nonSlabs = analyticalModelShapesData.Where(shape => string.IsNullOrWhiteSpace(shape.ShapeEntity.SlabLabel) &&
                                                              (shape.ShapeEntity.PolygonType != PolygonType.Circle ||
                                                               shape.ShapeEntity.CircleRadius > 0))
                .Select(shape => shape.ShapeData)
                .ToList();
            // The third list holds every ShapeData, including the circles dropped from the two
            // filtered lists.
            return _MatsGeometryHelper.BuildShapeGeometries(slabs, nonSlabs,
                analyticalModelShapesData.Select(shape => shape.ShapeData).ToList());
        }
        #endregion
    }
}
