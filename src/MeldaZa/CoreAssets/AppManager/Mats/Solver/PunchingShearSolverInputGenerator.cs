/*
 * Writes a plain-text solver input for a punching shear analysis into a StringBuilder, drawing on
 * the main storage model and the analytical model. Generate appends sections in a fixed order:
 * mesh size, column definitions and locations, pile definitions and locations, then shape
 * definitions, sections, points and loads. Each section opens with a count line followed by
 * comma-separated rows, with numbers formatted in the invariant culture. Definitions are
 * referenced by their 1-based position in the model's lists, and location rows refer to joint ids
 * that the analytical model finds by X and Y. The four shape sections share one list from
 * PrepareShapes and give each effective shape the same running id.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Solver
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using App.Factories;
    using App.ModelMapping;
    using Geometry;
    using Geometry.Meshing;
    using MeldaZa.CoreAssets.Geometry.Data;
    using Infrastructure;
    using Infrastructure.Data;
    using Infrastructure.Extensions;
    using Io;
    using NetTopologySuite.Geometries;
    using StorageModel;
    using StorageModel.Entities;
    using Units;

    /// <summary>
    /// The solver input generator.
    /// </summary>
    internal sealed class PunchingShearSolverInputGenerator
    {
        /// <summary>
        /// The main model.
        /// </summary>
        private readonly MainStorageModel model;

        /// <summary>
        /// The analytical model.
        /// </summary>
        private readonly AnalyticalModel analyticalModel;

        /// <summary>
        /// The cancellation token.
        /// </summary>
        private readonly ICancellationToken cancellationToken;

        /// <summary>
        /// The solver unit settings.
        /// </summary>
        private readonly SolverUnitSettings unitSettings = SolverUnitSettings.CreateImperial();

        /// <summary>
        /// The length converter.
        /// </summary>
        private readonly LengthConverter lengthConverter = new LengthConverter();

        /// <summary>
        /// The active unit definitions.
        /// </summary>
        private readonly App.Units.UnitDefinitions unitDefinitions;

        /// <summary>
        /// Initializes a new instance of the <see cref="PunchingShearSolverInputGenerator"/> class.
        /// </summary>
        /// <param name="model">The main model.</param>
        /// <param name="analyticalModel">The analytical model.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ArgumentNullException">
        /// model
        /// or
        /// analyticalModel.
        /// </exception>
        public PunchingShearSolverInputGenerator(MainStorageModel model, AnalyticalModel analyticalModel, ICancellationToken cancellationToken)
        {
            // Model and analytical model are required; the cancellation token is stored without a
            // null check and is only passed on to shape geometry generation.
            this.model = model ?? throw new ArgumentNullException(nameof(model));
            this.analyticalModel = analyticalModel ?? throw new ArgumentNullException(nameof(analyticalModel));
            this.cancellationToken = cancellationToken;

            // Builds unit definitions for the model's unit system and loads the model attributes
            // into them; WriteMeshSize uses them to find the source unit of the mesh size.
            var localizationFacade = new LocalizationFacadeImpl();
            var unitSystem = localizationFacade.GetUnitSystemSettings(model.ModelInfo.UnitSystem);
            ModelAttributeLoader.Load(unitSystem, model.ModelAttributes);
            this.unitDefinitions = unitSystem;
        }

        /// <summary>
        /// Generates the solver input.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        public void Generate(StringBuilder builder)
        {
            // Each section is appended in this order, and each begins with its own row count.
            this.WriteMeshSize(builder);
            this.WriteColumnDefinitions(builder);
            this.WriteColumnLocations(builder);
            this.WritePileDefinitions(builder);
            this.WritePileLocations(builder);

            // Shapes are prepared once and passed to all four shape writers, so the running
            // effective-shape ids in definitions, sections, points and loads refer to the same
            // shapes.
            var shapes = this.PrepareShapes();

            this.WriteShapeDefinitions(builder, shapes);
            this.WriteShapeSections(builder, shapes);
            this.WriteShapePoints(builder, shapes);
            this.WriteLoads(builder, shapes);
        }

        /// <summary>
        /// Converts the specified value to a string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The string representation of the value.</returns>
        private static string FormatValue(double value)
        {
            // With the invariant culture, "F" gives two decimals and a '.' separator on any
            // machine, for example 12.3456 becomes "12.35".
            return value.ToString("F", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the specified value to a string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The string representation of the value.</returns>
        private static string FormatValue(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the specified values.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        /// <param name="values">The values.</param>
        private static void WriteValues(StringBuilder builder, params string[] values)
        {
            // Values are joined with ", " but no line end is added; every caller appends the
            // newline itself.
            builder.Append(string.Join(", ", values));
        }

        /// <summary>
        /// Generates the column definitions.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        private void WriteColumnDefinitions(StringBuilder builder)
        {
            // The count line comes first, then one row per definition: id, type code (1 for round,
            // 2 otherwise), YDimension, and XDimension, or 0 for round columns.
            builder.AppendLine(FormatValue(this.model.ColumnDefinitions.Count));

            // Row ids are 1-based list positions, which is the numbering WriteColumnLocations
            // produces with FindIndex + 1.
            int i = 1;
            foreach (var columnDefinition in this.model.ColumnDefinitions)
            {
                WriteValues(
                    builder,
                    FormatValue(i),
                    FormatValue(columnDefinition.Type == ColumnType.Round ? 1 : 2),
                    FormatValue(columnDefinition.YDimension),
                    FormatValue(columnDefinition.Type == ColumnType.Round ? 0 : columnDefinition.XDimension));
                builder.AppendLine();

                i++;
            }
        }

        /// <summary>
        /// Generates the column location.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        private void WriteColumnLocations(StringBuilder builder)
        {
            // Only nodes with a non-blank column label count as column locations, and the count
            // line uses the same filtered list.
            var nodes = this.model.Nodes.Where(n => !string.IsNullOrWhiteSpace(n.ColumnLabel)).ToList();
            builder.AppendLine(FormatValue(nodes.Count));

            int i = 1;
            foreach (var node in nodes)
            {
                var location = node.Location;
                // The joint id is looked up by plan coordinates; if no joint matches, the
                // exception stops the whole generation.
                var analyticalIndex = this.analyticalModel.FindJointId(location.X, location.Y);
                if (!analyticalIndex.HasValue)
                {
                    throw new AnalyticalModelException($"Could not find node index for specified column at location ({location.X}, {location.Y}).");
                }

                // FindIndex returns -1 when no definition has the label, so an unmatched label is
                // written as 0, while a match at the first position is written as 1.
                int columnDefinitionIndex =
                    this.model.ColumnDefinitions.FindIndex(cd => LabelComparer.AreEqual(cd.Label, node.ColumnLabel)) + 1;

                // Row: location id, joint id, definition id, then two constant zeros written as
                // "0.00".
                WriteValues(
                    builder,
                    FormatValue(i),
                    FormatValue(analyticalIndex.Value),
                    FormatValue(columnDefinitionIndex),
                    FormatValue(0.0),
                    FormatValue(0.0));
                builder.AppendLine();

                i++;
            }
        }

        /// <summary>
        /// Generates the pile definitions.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        private void WritePileDefinitions(StringBuilder builder)
        {
            builder.AppendLine(FormatValue(this.model.PileDefinitions.Count));

            int i = 1;
            foreach (var pileDefinition in this.model.PileDefinitions)
            {
                // Both dimensions start at 0, so a round pile writes DimensionA followed by 0.
                double sideDimension1 = 0, sideDimension2 = 0;
                switch (pileDefinition.Type)
                {
                    case PileType.Round:
                        sideDimension1 = pileDefinition.DimensionA;
                        break;
                    case PileType.Square:
                        sideDimension1 = sideDimension2 = pileDefinition.DimensionA;
                        break;
                    case PileType.Rectangular:
                        sideDimension1 = pileDefinition.DimensionA;
                        sideDimension2 = pileDefinition.DimensionB;
                        break;
                    // HType1 writes DimensionB before DimensionA; HType2 keeps the A, B order used
                    // by rectangular piles.
                    case PileType.HType1:
                        sideDimension1 = pileDefinition.DimensionB;
                        sideDimension2 = pileDefinition.DimensionA;
                        break;
                    case PileType.HType2:
                        sideDimension1 = pileDefinition.DimensionA;
                        sideDimension2 = pileDefinition.DimensionB;
                        break;
                    default:
                        // Any pile type not handled above stops generation.
                        throw new ArgumentOutOfRangeException();
                }

                WriteValues(
                    builder,
                    FormatValue(i),
                    FormatValue(pileDefinition.Type == PileType.Round ? 1 : 2),
                    FormatValue(sideDimension1),
                    FormatValue(sideDimension2));
                builder.AppendLine();

                i++;
            }
        }

        /// <summary>
        /// Generates the pile location.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        private void WritePileLocations(StringBuilder builder)
        {
            // Only nodes with a non-blank pile label count as pile locations.
            var nodes = this.model.Nodes.Where(n => !string.IsNullOrWhiteSpace(n.PileLabel)).ToList();
            builder.AppendLine(FormatValue(nodes.Count));

            int i = 1;
            foreach (var node in nodes)
            {
                var location = node.Location;
                var analyticalIndex = this.analyticalModel.FindJointId(location.X, location.Y);
                if (!analyticalIndex.HasValue)
                {
                    throw new AnalyticalModelException($"Could not find node index for specified pile at location ({location.X}, {location.Y}).");
                }

                // Same 1-based lookup as for columns, with 0 when no definition matches.
                int pileDefinitionIndex =
                    this.model.PileDefinitions.FindIndex(pd => LabelComparer.AreEqual(pd.Label, node.PileLabel)) + 1;
                // First throws InvalidOperationException when no definition has the label, so a
                // missing pile definition ends generation here rather than being written as 0.
                PileDefinition pileDefinition =
                    this.model.PileDefinitions.First(pd => LabelComparer.AreEqual(pd.Label, node.PileLabel));

                // Row: location id, joint id, definition id, 0.00, pile length, pile embedment.
                WriteValues(
                    builder,
                    FormatValue(i),
                    FormatValue(analyticalIndex.Value),
                    FormatValue(pileDefinitionIndex),
                    FormatValue(0.0),
                    FormatValue(pileDefinition.Length),
                    FormatValue(pileDefinition.Embedment));
                builder.AppendLine();

                i++;
            }
        }

        /// <summary>
        /// Generates the mesh steps.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        private void WriteMeshSize(StringBuilder builder)
        {
            // The maximum mesh size is converted from the model's geometry dimension unit into the
            // mat thickness unit of the imperial solver unit settings.
            double xStep = this.lengthConverter.Convert(
                (LengthUnit)this.unitDefinitions.GeometryDimension.UnitCode,
                this.unitSettings.MAT_THICKNESS_UNIT,
                this.model.SolverParameters.MaximumMeshSize);

            // The converted value is rounded to five decimals and then printed with two decimals
            // by FormatValue.
            builder.AppendLine(FormatValue(MeshLinesGenerator.RoundToFiveDecimals(xStep)));
        }

        /// <summary>
        /// Processes the geometry.
        /// </summary>
        /// <returns>The list of shapes.</returns>
        private List<ShapeGeometry> PrepareShapes()
        {
            // Model shapes are wrapped, then turned into geometries, with circles approximated by
            // the model's segment count.
            var modelShapes = AnalyticalModelGenerator.WrapShapes(this.model.Shapes);
            var shapes = AnalyticalModelGenerator.GenerateShapeGeometries(modelShapes, this.model.ModelInfo.NumberOfSegmentsInCircle, this.cancellationToken);

            // The lookup is keyed by shape data, so every wrapper must have distinct shape data or
            // ToDictionary throws; shapes without a matching wrapper get the default value.
            var shapeGeometryLookup = modelShapes.ToDictionary(m => m.ShapeData, m => m);
            shapes.ForEach(s => s.AnalyticalShapeData = shapeGeometryLookup.GetValueOrDefault(s.Shape));
            shapes.ForEach(s =>
            {
                // Effective shapes without polygons are collected into a list first, so the
                // collection is not changed while it is being enumerated.
                var emptyEffectiveShapes = s.EffectiveShapes.Where(es => es.PolygonsCount <= 0).ToList();
                s.EffectiveShapes.Remove(emptyEffectiveShapes);
            });
            // Shapes that are empty after this pruning are dropped, so they get no ids in any
            // later section.
            return shapes.Where(s => !s.IsEmpty).ToList();
        }

        /// <summary>
        /// Gets the index of the end point.
        /// </summary>
        /// <param name="polygonData">The polygon data.</param>
        /// <returns>The index of the end point.</returns>
        private int GetEndPointIndex(PolygonData polygonData)
        {
            // Polygon points form a closed ring whose last point repeats the first, so the last
            // index equals the number of distinct points: 5 stored points give 4.
            return polygonData.Points2DCount - 1;
        }

        /// <summary>
        /// Generates the shape definitions.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        /// <param name="shapes">The shapes.</param>
        private void WriteShapeDefinitions(StringBuilder builder, List<ShapeGeometry> shapes)
        {
            // Counts effective shapes, not shapes, because each effective shape gets its own
            // definition row.
            builder.AppendLine(FormatValue(shapes.Select(s => s.EffectiveShapes.Count).Sum()));

            int shapeDefinitionId = 1;
            foreach (var shapeGeometry in shapes)
            {
                // First throws if no slab definition has the shape's slab label; missing concrete,
                // reinforcement or design parameter definitions are written as 0 through FindIndex
                // + 1.
                var slabDefinition = this.model.SlabDefinitions.First(s => LabelComparer.AreEqual(s.Label, shapeGeometry.AnalyticalShapeData.ShapeEntity.SlabLabel));
                int concreteDefinitionId = this.model.ConcreteDefinitions.FindIndex(c => LabelComparer.AreEqual(c.Label, slabDefinition.Concrete)) + 1;
                int reinforcementDefinitionId = this.model.ReinforcementDefinitions.FindIndex(c => LabelComparer.AreEqual(c.Label, slabDefinition.Reinforcement)) + 1;
                int designParametersDefinitionId = this.model.DesignParametersDefinitions.FindIndex(c => LabelComparer.AreEqual(c.Label, slabDefinition.DesignParameters)) + 1;
                double thickness = slabDefinition.Thickness;
                foreach (var effectiveShape in shapeGeometry.EffectiveShapes)
                {
                    // Row: id, concrete id, reinforcement id, design parameters id, slab
                    // thickness, distinct point count of the first polygon, 0.00, number of
                    // further polygons; a 5-point closed outline with one extra polygon writes 4
                    // and 1.
                    WriteValues(
                        builder,
                        FormatValue(shapeDefinitionId),
                        FormatValue(concreteDefinitionId),
                        FormatValue(reinforcementDefinitionId),
                        FormatValue(designParametersDefinitionId),
                        FormatValue(thickness),
                        FormatValue(GetEndPointIndex(effectiveShape[0])),
                        FormatValue(0.0),
                        FormatValue(effectiveShape.PolygonsCount - 1));
                    // The id runs across all shapes, so the second effective shape of the second
                    // shape continues the numbering of the first shape.
                    shapeDefinitionId++;
                    builder.AppendLine();
                }
            }
        }

        /// <summary>
        /// Generates the shape section definitions.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        /// <param name="shapes">The shapes.</param>
        private void WriteShapeSections(StringBuilder builder, List<ShapeGeometry> shapes)
        {
            // Counts every polygon after the first; effective shapes with 3 and 1 polygons give 2
            // + 0 = 2 rows.
            builder.AppendLine(FormatValue(shapes.SelectMany(s => s.EffectiveShapes.Select(section => section.PolygonsCount - 1)).Sum()));

            int shapeDefinitionIndex = 1;
            foreach (var shapeGeometry in shapes)
            {
                foreach (var effectiveShape in shapeGeometry.EffectiveShapes)
                {
                    // Section ids restart at 1 for each effective shape.
                    int sectionDefinitionId = 1;
                    if (effectiveShape.PolygonsCount > 1)
                    {
                        // Starting at 1 skips the first polygon, which is described in the
                        // definition row instead.
                        for (int pointDefinitionId = 1; pointDefinitionId < effectiveShape.Polygons.Count; pointDefinitionId++)
                        {
                            var shapeSection = effectiveShape.Polygons[pointDefinitionId];
                            WriteValues(
                                builder,
                                FormatValue(shapeDefinitionIndex),
                                FormatValue(sectionDefinitionId),
                                FormatValue(this.GetEndPointIndex(shapeSection)));
                            sectionDefinitionId++;
                            builder.AppendLine();
                        }
                    }

                    // The id advances even when no sections are written, keeping it aligned with
                    // the definition ids.
                    shapeDefinitionIndex++;
                }
            }
        }

        /// <summary>
        /// Generates the shape points.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        /// <param name="shapes">The shapes.</param>
        private void WriteShapePoints(StringBuilder builder, List<ShapeGeometry> shapes)
        {
            // The total equals the rows written below, since each closed ring contributes its
            // point count minus the repeated closing point.
            builder.AppendLine(FormatValue(shapes.SelectMany(this.GetShapePointCounts).Sum()));

            int shapeDefinitionId = 1;
            foreach (var shapeGeometry in shapes)
            {
                foreach (var effectiveShapeData in shapeGeometry.EffectiveShapes)
                {
                    // Polygon ids are 0-based: 0 is the first polygon and 1, 2, ... match the
                    // section ids written earlier.
                    int polygonDefinitionId = 0;
                    foreach (var polygonData in effectiveShapeData.Polygons)
                    {
                        // Point ids are 1-based and restart for every polygon.
                        int pointDefinitionId = 1;

                        // Ignore Z coordinates.
                        var linearRing = new LinearRing(polygonData.Points2D.Select(p => new Coordinate(p.X, p.Y)).ToArray());

                        // All points must be clockwise.
                        if (linearRing.IsCCW)
                        {
                            // Reversing keeps the ring closed, so skipping the last coordinate
                            // below still drops only the repeated point.
                            linearRing = (LinearRing)linearRing.Reverse();
                        }

                        // Stopping at Length - 1 leaves out the closing coordinate that repeats
                        // the first.
                        for (int j = 0; j < linearRing.Coordinates.Length - 1; j++)
                        {
                            var coordinate = linearRing.Coordinates[j];
                            WriteValues(
                                builder,
                                FormatValue(shapeDefinitionId),
                                FormatValue(polygonDefinitionId),
                                FormatValue(pointDefinitionId),
                                FormatValue(coordinate.X),
                                FormatValue(coordinate.Y));
                            builder.AppendLine();

                            pointDefinitionId++;
                        }

                        polygonDefinitionId++;
                    }

                    shapeDefinitionId++;
                }
            }
        }

        /// <summary>
        /// Generates the load definitions.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        /// <param name="shapes">The shapes.</param>
        private void WriteLoads(StringBuilder builder, List<ShapeGeometry> shapes)
        {
            // Ids must advance exactly as in WriteShapeDefinitions, including for skipped shapes,
            // so loads point to the right effective shape.
            int shapeDefinitionId = 1;

            // Rows go into a separate builder because the count line must come first, and the
            // count is known only after near-zero loads are filtered out.
            var loads = new StringBuilder();
            int loadCount = 0;

            foreach (var shapeGeometry in shapes)
            {
                // Check whether there are any loads for this shape.
                if (!shapeGeometry.AnalyticalShapeData.ShapeEntity.SurfaceLoads.Any())
                {
                    // Skip shapes with no loads.
                    shapeDefinitionId += shapeGeometry.EffectiveShapes.Count;

                    continue;
                }

                foreach (var geometry in shapeGeometry.EffectiveShapes)
                {
                    // Every surface load of the parent shape is repeated for each of its effective
                    // shapes.
                    foreach (var surfaceLoadAssignment in shapeGeometry.AnalyticalShapeData.ShapeEntity.SurfaceLoads)
                    {
                        // If there is no load, then skip it.
                        if (Math.Abs(surfaceLoadAssignment.Wz) < 1E-5)
                        {
                            // Skip empty load.
                            continue;
                        }

                        // The load case number comes from the first letter, upper-cased: "A" or
                        // "a" gives 1, "C" gives 3; an empty load case string throws
                        // IndexOutOfRangeException.
                        WriteValues(
                            loads,
                            FormatValue(shapeDefinitionId),
                            FormatValue(surfaceLoadAssignment.LoadCase.ToUpperInvariant()[0] - 'A' + 1),
                            FormatValue(surfaceLoadAssignment.Wz));
                        loads.AppendLine();
                        loadCount++;
                    }

                    shapeDefinitionId++;
                }
            }

            // The count line is written even when it is zero, and then no rows follow.
            builder.AppendLine(FormatValue(loadCount));
            if (loadCount > 0)
            {
                // Trim removes the last row's line end, and AppendLine adds exactly one back.
                builder.AppendLine(loads.ToString().Trim());
            }
        }

        /// <summary>
        /// Computes the count of a shape.
        /// </summary>
        /// <param name="shapeGeometry">The shape geometry.</param>
        /// <returns>The total count of points.</returns>
        private IEnumerable<int> GetShapePointCounts(ShapeGeometry shapeGeometry)
        {
            // Flattens the per-polygon point counts of all effective shapes so WriteShapePoints
            // can sum them.
            return shapeGeometry.EffectiveShapes.SelectMany(this.GetPolygonPointCounts);
        }

        /// <summary>
        /// Gets the count for the specified shape.
        /// </summary>
        /// <param name="shapeData">The shape data.</param>
        /// <returns>The count.</returns>
        private IEnumerable<int> GetPolygonPointCounts(ShapeData shapeData)
        {
            // Each polygon contributes its end point index, which is its number of distinct
            // points.
            return shapeData.Polygons.Select(this.GetEndPointIndex);
        }
    }
}
