/*
 * Rescales a stored project model from its current unit system to another so that its saved
 * numbers match the new units. Convert builds unit settings for the old and the new system, then
 * converts workspace bounds, shape and node coordinates, grid lines, and drafting spacings with
 * the geometry length units. ConvertModelSections and the private solver step handle slabs, soil,
 * materials, supports and loads, each with the units of its own quantity. Every step changes the
 * model's objects in place and reads the old units from settings built before the model's unit
 * system and attributes are replaced. The public solver overload works on a bare SolverParameters
 * object and picks its units from fixed per-system defaults.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Projects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using App.Factories;
    using App.ModelMapping;
    using App.Units;
    using Infrastructure.Data;
    using StorageModel;
    using StorageModel.Entities;
    using Units;
    using Units.UnitSets;

    /// <summary>
    /// This class converts the geometry values of the project. The design model should be fixed in a fixed
    /// unit system. Use this class to convert the model into another unit system. When the design model is changed
    /// and units consistency is broken then use this class again to be fixed.
    /// </summary>
    public sealed class MatsProjectUnitsConverter
    {
        /// <summary>
        /// Converts all the geometry locations and dimensions to conform the new unit system.
        /// </summary>
        /// <param name="mainModel">The main model reference. If null then <see cref="ArgumentNullException"/> is thrown.</param>
        /// <param name="newUnitSystem">The unit system to convert the main model to.</param>
        /// <param name="units">The user units to assign to the project.</param>
        /// <returns>
        /// the converted main model
        /// </returns>
        /// <exception cref="System.ArgumentNullException">mainModel</exception>
        public MainStorageModel Convert(
            MainStorageModel mainModel,
            UnitSystem newUnitSystem,
            ModelAttributes units)
        {
            // Both reference inputs are checked before any value is touched, so a null argument
            // leaves the model unchanged; newUnitSystem is an enum value and is not checked.
            if (mainModel == null)
            {
                throw new ArgumentNullException(nameof(mainModel));
            }

            if (units == null)
            {
                throw new ArgumentNullException(nameof(units));
            }

            // One facade instance supplies settings for both systems, so the old and new
            // definitions are built the same way.
            var strategy = new LocalizationFacadeImpl();
            // The old settings come from the model's stored UnitSystem, read here before the
            // assignment near the end of Convert replaces it with newUnitSystem.
            var actualUnitAttributes = strategy.GetUnitSystemSettings(mainModel.ModelInfo.UnitSystem);
            // Load runs before any DefaultUnit is read, so whatever it copies from the model's
            // current attributes applies to the source units of every conversion below;
            // mainModel.ModelAttributes is still the old value at this point.
            ModelAttributeLoader.Load(actualUnitAttributes, mainModel.ModelAttributes);
            var newModelUnits = strategy.GetUnitSystemSettings(newUnitSystem);
            // The caller's units are loaded into the target settings in the same way, so the
            // target DefaultUnit values follow the requested user units.
            ModelAttributeLoader.Load(newModelUnits, units);

            ModelInfo modelInfo = mainModel.ModelInfo;
            // The unit set comes from the new settings and converts between the old and new
            // default units; for example, a foot-to-meter pair turns a bound of 10 into 3.048.
            IUnitSet lengthUnitSet = newModelUnits.GeometryDimension.UnitSet;
            IUnit actualLengthUnit = actualUnitAttributes.GeometryDimension.DefaultUnit;
            IUnit newLengthUnit = newModelUnits.GeometryDimension.DefaultUnit;
            // Workspace bounds and edge extensions are single lengths, so each gets one geometry
            // conversion and is written back to ModelInfo.
            modelInfo.LeftWorkspaceBound = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, modelInfo.LeftWorkspaceBound);
            modelInfo.TopWorkspaceBound = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, modelInfo.TopWorkspaceBound);
            modelInfo.RightWorkspaceBound = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, modelInfo.RightWorkspaceBound);
            modelInfo.BottomWorkspaceBound = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, modelInfo.BottomWorkspaceBound);
            modelInfo.EdgeExtensionVertical = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, modelInfo.EdgeExtensionVertical);
            modelInfo.EdgeExtensionHorizontal = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, modelInfo.EdgeExtensionHorizontal);
            // Shape vertices and circle data are replaced inside each shape; the shape objects
            // themselves stay in the model.
            ConvertShapePoints(mainModel.Shapes, lengthUnitSet, actualLengthUnit, newLengthUnit);
            // ToList is required because ConvertGridLinesDimensions is a lazy iterator: without
            // it, the enumeration would only run after Clear, find an empty collection, and leave
            // the model with no grid lines.
            var actualGridLocations = ConvertGridLinesDimensions(mainModel.GridLines, lengthUnitSet, actualLengthUnit, newLengthUnit).ToList();
            // The list holds the same GridLine instances that were converted in place, so clearing
            // and re-adding keeps their identity and order.
            mainModel.GridLines.Clear();
            mainModel.GridLines.AddRange(actualGridLocations);
            ConvertNodePoints(mainModel.Nodes, lengthUnitSet, actualLengthUnit, newLengthUnit);

            // Non-geometry quantities are converted with their own unit definitions, using the old
            // and new settings built above rather than the geometry pair.
            ConvertModelSections(mainModel, actualUnitAttributes, newModelUnits);
            // This calls the private overload that takes the model and both UnitDefinitions, not
            // the public overload that takes a UnitSystem.
            ConvertSolverParameters(mainModel, actualUnitAttributes, newModelUnits);
            // Drafting grid and snap spacings are converted last among the values and use the
            // geometry length units.
            ConvertViewControlDimensions(mainModel, lengthUnitSet, actualLengthUnit, newLengthUnit);
            // The unit system is switched only after all values are converted; later conversions
            // in this call do not read it again.
            modelInfo.UnitSystem = newUnitSystem;
            // A clone is stored, so later changes to the caller's units object do not reach the
            // model.
            mainModel.ModelAttributes = units.Clone();

            // The same instance that was passed in is returned, now changed in place.
            return mainModel;
        }

        /// <summary>
        /// Converts all non-geometry dimensions.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual units.</param>
        /// <param name="newAttributes">The new units in which to convert the model to.</param>
        /// <exception cref="System.ArgumentNullException">mainModel</exception>
        public static void ConvertModelSections(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // Only mainModel is checked; null unit definitions would fail inside the first helper
            // that reads them.
            if (mainModel == null)
            {
                throw new ArgumentNullException(nameof(mainModel));
            }

            // Each helper reads the old and new DefaultUnit of its quantity and rewrites matching
            // properties in place; the helpers touch separate collections, so their order does not
            // change the result.
            ConvertSlabThicknesses(mainModel, actualAttributes, newAttributes);
            ConvertSoilParametersDefinition(mainModel, actualAttributes, newAttributes);
            ConvertConcreteDefinition(mainModel, actualAttributes, newAttributes);
            ConvertReinforcementDefinitions(mainModel, actualAttributes, newAttributes);
            ConvertDesignParametersDefinitions(mainModel, actualAttributes, newAttributes);
            ConvertColumnDefinitions(mainModel, actualAttributes, newAttributes);
            ConvertNodalSpringDefinitions(mainModel, actualAttributes, newAttributes);
            ConvertPileDefinitions(mainModel, actualAttributes, newAttributes);
            ConvertSurfaceLoads(mainModel, actualAttributes, newAttributes);
            ConvertPointLoads(mainModel, actualAttributes, newAttributes);
        }

        /// <summary>
        /// Works without UnitDefinitions: the source units are fixed per system, meters and
        /// millimeters for SIMetric and feet and inches for any other value, and the target units
        /// are looked up by name from newAttributes.
        /// </summary>
        public static void ConvertSolverParameters(SolverParameters solverParameters, UnitSystem actualUnitSystem, ModelAttributes newAttributes)
        {
            // The settings object is chosen from the current system and is only used to resolve
            // the unit names held in newAttributes.
            UnitSettings actualStructureDimension;

            // Any value other than SIMetric takes the US customary configuration, so additional
            // enum members would be handled as US customary.
            if (actualUnitSystem != UnitSystem.SIMetric)
            {
                actualStructureDimension = new UsCustomaryUnitConfiguration();
            }
            else
            {
                actualStructureDimension = new SiMetricUnitDefaults();
            }

            // Mesh size is taken to be stored in the base length unit of the current system.
            var actualLengthUnit = actualUnitSystem == UnitSystem.SIMetric ? LengthUnit.Meter : LengthUnit.Foot;
            // The unit named by the new geometry attribute is found in the StructureDimension set,
            // and its UnitCode is cast to LengthUnit; this relies on UnitCode values lining up
            // with the LengthUnit members.
            var newLengthUnit = (LengthUnit)actualStructureDimension.StructureDimension.GetUnit(newAttributes.GeometryDimension.UnitName).UnitCode;
            var lengthConverter = new LengthConverter();
            // Equal units skip the call, so the stored value is left exactly as it was instead of
            // passing through a converter.
            if (actualLengthUnit != newLengthUnit)
            {
                // For example, an SIMetric model whose new geometry unit resolves to millimeters
                // turns a mesh size of 0.5 into 500.
                solverParameters.MaximumMeshSize = lengthConverter.Convert(actualLengthUnit, newLengthUnit, solverParameters.MaximumMeshSize);
            }

            // Displacement limits are treated as stored in the smaller unit of each system, not in
            // the mesh-size unit.
            actualLengthUnit = actualUnitSystem == UnitSystem.SIMetric ? LengthUnit.Millimeter : LengthUnit.Inch;
            // The target displacement unit is resolved from the DisplacementTranslation set by the
            // attribute's unit name, like the mesh-size unit above.
            newLengthUnit = (LengthUnit)actualStructureDimension.DisplacementTranslation.GetUnit(newAttributes.DisplacementTranslation.UnitName).UnitCode;
            // Both displacement values share one unit pair, so they are converted together or not
            // at all.
            if (actualLengthUnit != newLengthUnit)
            {
                solverParameters.MaximumAllowedServiceDisplacement = lengthConverter.Convert(actualLengthUnit, newLengthUnit, solverParameters.MaximumAllowedServiceDisplacement);
                solverParameters.MatUpliftOccursForPositiveNodalDisplacementExceeding = lengthConverter.Convert(actualLengthUnit, newLengthUnit, solverParameters.MatUpliftOccursForPositiveNodalDisplacementExceeding);
            }
        }

        /// <summary>
        /// Converts the grid dimensions.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="lengthUnitSet">The length unit set.</param>
        /// <param name="actualLengthUnit">Actual length unit.</param>
        /// <param name="newLengthUnit">The new unit length unit.</param>
        private static void ConvertViewControlDimensions(MainStorageModel mainModel, IGenericUnitConverter lengthUnitSet, IUnit actualLengthUnit, IUnit newLengthUnit)
        {
            // The drawing grid and the snapping settings are separate objects, and each has an X
            // and a Y spacing in geometry length units.
            var gridSetting = mainModel.DraftingSettings.DrawingGridSettings;
            var snapSettings = mainModel.DraftingSettings.SnappingSettings;
            gridSetting.SpacingX = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, gridSetting.SpacingX);
            gridSetting.SpacingY = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, gridSetting.SpacingY);
            snapSettings.SnapSpacingX = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, snapSettings.SnapSpacingX);
            snapSettings.SnapSpacingY = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, snapSettings.SnapSpacingY);
        }

        /// <summary>
        /// Converts the nodes.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <param name="lengthUnitSet">The length unit set.</param>
        /// <param name="actualLengthUnit">The actual length unit.</param>
        /// <param name="newLengthUnit">The new unit length unit.</param>
        private static void ConvertNodePoints(IEnumerable<Node> nodes, IGenericUnitConverter lengthUnitSet, IUnit actualLengthUnit, IUnit newLengthUnit)
        {
            // Nodes are only enumerated, not added or removed, so the collection can be read while
            // each node is changed.
            foreach (Node node in nodes)
            {
                // Location is assigned a new Point because Point is a value type, as its use
                // through a nullable with Value shows; changing a copy would not reach the node.
                node.Location = Convert(node.Location, lengthUnitSet, actualLengthUnit, newLengthUnit);
            }
        }

        /// <summary>
        /// Converts the specified point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="lengthUnitSet">The length unit set.</param>
        /// <param name="actualLengthUnit">Actual length unit.</param>
        /// <param name="newLengthUnit">New length unit to which it is converted.</param>
        /// <returns>The converted 2D point.</returns>
        private static Point Convert(Point point, IGenericUnitConverter lengthUnitSet, IUnit actualLengthUnit, IUnit newLengthUnit)
        {
            // X and Y are converted independently with the same unit pair, so any other members of
            // the point are not carried into the new value.
            return new Point
            {
                X = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, point.X),
                Y = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, point.Y)
            };
        }

        /// <summary>
        /// Converts the shape points.
        /// </summary>
        /// <param name="shapes">The shapes.</param>
        /// <param name="lengthUnitSet">The length unit set.</param>
        /// <param name="actualLengthUnit">The actual length unit.</param>
        /// <param name="newLengthUnit">New length unit to which it is converted.</param>
        private static void ConvertShapePoints(
            IEnumerable<Shape> shapes,
            IGenericUnitConverter lengthUnitSet,
            IUnit actualLengthUnit,
            IUnit newLengthUnit)
        {
            // Polygon points are converted for every shape; circle data is converted only for
            // circle shapes that have both a center and a radius.
            foreach (Shape shape in shapes)
            {
                foreach (PolygonGeometry polygon in shape.Polygons)
                {
                    // The converted points are collected before Clear, since the query reads
                    // polygon.Points lazily and would otherwise yield nothing once the list is
                    // emptied.
                    List<Point> polygonLocations = polygon.Points.Select(p => Convert(p, lengthUnitSet, actualLengthUnit, newLengthUnit)).ToList();
                    // Clearing and re-adding keeps the same list instance and point order, so
                    // anything holding the list sees the converted values.
                    polygon.Points.Clear();
                    polygon.Points.AddRange(polygonLocations);
                }

                // Non-circle shapes stop here after their polygons are converted, so any circle
                // fields they hold keep their old values.
                if (shape.PolygonType != PolygonType.Circle)
                {
                    continue;
                }

                // A circle that has no center or no radius is left without circle conversion; the
                // two fields are never converted separately.
                if (shape.CircleCenter == null)
                {
                    continue;
                }

                if (shape.CircleRadius == null)
                {
                    continue;
                }

                // The center is converted like any other point, and the nullable is set again with
                // the new value.
                shape.CircleCenter = Convert(shape.CircleCenter.Value, lengthUnitSet, actualLengthUnit, newLengthUnit);
                // The radius is a single length and uses the same geometry unit pair as the
                // coordinates.
                shape.CircleRadius = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, shape.CircleRadius.Value);
            }
        }

        /// <summary>
        /// Converts the grid lines dimensions.
        /// </summary>
        /// <param name="gridLines">The grid lines.</param>
        /// <param name="lengthUnitSet">The length unit set.</param>
        /// <param name="actualLengthUnit">The actual length unit.</param>
        /// <param name="newLengthUnit">The new unit length unit.</param>
        /// <returns>The new converted grid lines.</returns>
        private static IEnumerable<GridLine> ConvertGridLinesDimensions(
            IEnumerable<GridLine> gridLines,
            IGenericUnitConverter lengthUnitSet,
            IUnit actualLengthUnit,
            IUnit newLengthUnit)
        {
            // Runs only while the caller enumerates it; every yielded line has already been
            // changed in place.
            foreach (var gridLine in gridLines)
            {
                gridLine.Location = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, gridLine.Location);
                gridLine.Spacing = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, gridLine.Spacing);
                // The same instance is yielded, not a copy, so the returned sequence and the input
                // refer to the same objects.
                yield return gridLine;
            }
        }

        /// <summary>
        /// Converts the solver parameter units.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertSolverParameters(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // Mesh size uses the geometry dimension units, so it follows the same length change as
            // the model coordinates.
            IGenericUnitConverter lengthUnitSet = newAttributes.GeometryDimension.UnitSet;
            var actualLengthUnit = actualAttributes.GeometryDimension.DefaultUnit;
            var newLengthUnit = newAttributes.GeometryDimension.DefaultUnit;
            mainModel.SolverParameters.MaximumMeshSize = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, mainModel.SolverParameters.MaximumMeshSize);
            // The converter and both units are reassigned to the displacement definition, so the
            // next two values use displacement units and not geometry units.
            lengthUnitSet = newAttributes.DisplacementTranslation.UnitSet;
            actualLengthUnit = actualAttributes.DisplacementTranslation.DefaultUnit;
            newLengthUnit = newAttributes.DisplacementTranslation.DefaultUnit;
            mainModel.SolverParameters.MaximumAllowedServiceDisplacement 
                = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, mainModel.SolverParameters.MaximumAllowedServiceDisplacement);
            mainModel.SolverParameters.MatUpliftOccursForPositiveNodalDisplacementExceeding
                = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, mainModel.SolverParameters.MatUpliftOccursForPositiveNodalDisplacementExceeding);
        }

        /// <summary>
        /// Converts the point loads.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertPointLoads(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // Concentrated loads are collected from all nodes into one list; nodes without loads
            // add nothing.
            var pointLoadAssignments = mainModel.Nodes.SelectMany(n => n.ConcentratedLoads).ToList();
            // The Mx definition supplies both the unit set and the units for Mx and My, so the two
            // moment components are converted alike.
            var lengthUnitSet = newAttributes.LoadsConcentratedMx.UnitSet;
            var actualForceMomentUnit = actualAttributes.LoadsConcentratedMx.DefaultUnit;
            var newForceMomentUnit = newAttributes.LoadsConcentratedMx.DefaultUnit;
            // Pz uses the force definition's own unit set and units, separate from the moments.
            var forceUnitSet = newAttributes.LoadsConcentratedPz.UnitSet;
            var actualForceUnit = actualAttributes.LoadsConcentratedPz.DefaultUnit;
            var newForceUnit = newAttributes.LoadsConcentratedPz.DefaultUnit;
            // Each assignment is changed in place, so the loads on the nodes are updated through
            // these references.
            foreach (var pointLoadAssignment in pointLoadAssignments)
            {
                pointLoadAssignment.Mx = lengthUnitSet.Convert(actualForceMomentUnit, newForceMomentUnit, pointLoadAssignment.Mx);
                pointLoadAssignment.My = lengthUnitSet.Convert(actualForceMomentUnit, newForceMomentUnit, pointLoadAssignment.My);
                pointLoadAssignment.Pz = forceUnitSet.Convert(actualForceUnit, newForceUnit, pointLoadAssignment.Pz);
            }
        }

        /// <summary>
        /// Converts the surface loads.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertSurfaceLoads(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // Surface loads are collected from all shapes, and only Wz is converted, with the
            // LoadsSurfaceWz units.
            var surfaceLoadAssignments = mainModel.Shapes.SelectMany(s => s.SurfaceLoads).ToList();
            var lengthUnitSet = newAttributes.LoadsSurfaceWz.UnitSet;
            var actualLengthUnit = actualAttributes.LoadsSurfaceWz.DefaultUnit;
            var newLengthUnit = newAttributes.LoadsSurfaceWz.DefaultUnit;
            // An empty list leaves the loop with nothing to do; no assignment other than those on
            // shapes is reached.
            foreach (var surfaceLoadAssignment in surfaceLoadAssignments)
            {
                surfaceLoadAssignment.Wz = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, surfaceLoadAssignment.Wz);
            }
        }

        /// <summary>
        /// Converts the column definitions.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertColumnDefinitions(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // The X dimension's unit set converts both dimensions, while each dimension uses its
            // own pair of default units.
            var columnDefinitions = mainModel.ColumnDefinitions;
            var lengthUnitSet = newAttributes.ColumnXDim.UnitSet;
            var actualLengthUnit = actualAttributes.ColumnXDim.DefaultUnit;
            var newLengthUnit = newAttributes.ColumnXDim.DefaultUnit;
            // A model whose X and Y column units differ still gets each side converted from its
            // own old unit to its own new unit.
            var actualLengthUnit2 = actualAttributes.ColumnYDim.DefaultUnit;
            var newLengthUnit2 = newAttributes.ColumnYDim.DefaultUnit;
            foreach (var columnDefinition in columnDefinitions)
            {
                columnDefinition.XDimension = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, columnDefinition.XDimension);
                // YDimension goes through the ColumnXDim unit set with the ColumnYDim units, so
                // those units must be valid members of that set.
                columnDefinition.YDimension = lengthUnitSet.Convert(actualLengthUnit2, newLengthUnit2, columnDefinition.YDimension);
            }
        }

        /// <summary>
        /// Converts the nodal springs.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertNodalSpringDefinitions(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // Spring constants are the only nodal spring property converted here, using the
            // NodalSpringsSpringConstant units.
            var nodalSpringDefinitions = mainModel.NodalSpringDefinitions;
            var lengthUnitSet = newAttributes.NodalSpringsSpringConstant.UnitSet;
            var actualLengthUnit = actualAttributes.NodalSpringsSpringConstant.DefaultUnit;
            var newLengthUnit = newAttributes.NodalSpringsSpringConstant.DefaultUnit;
            foreach (var nodalSpringDefinition in nodalSpringDefinitions)
            {
                nodalSpringDefinition.SpringConstant = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, nodalSpringDefinition.SpringConstant);
            }
        }

        /// <summary>
        /// Converts the pile definitions.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertPileDefinitions(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // Four section dimensions share the PilesDimensions units, while length and embedment
            // have their own unit pairs.
            var pileDefinitions = mainModel.PileDefinitions;
            var lengthUnitSet = newAttributes.PilesDimensions.UnitSet;
            var actualLengthUnit = actualAttributes.PilesDimensions.DefaultUnit;
            var newLengthUnit = newAttributes.PilesDimensions.DefaultUnit;
            // The length and embedment pairs are later passed to the PilesDimensions unit set, so
            // those units must belong to that set.
            var actualLengthUnit2 = actualAttributes.PilesLength.DefaultUnit;
            var newLengthUnit2 = newAttributes.PilesLength.DefaultUnit;
            var actualLengthUnit3 = actualAttributes.PilesEmbedment.DefaultUnit;
            var newLengthUnit3 = newAttributes.PilesEmbedment.DefaultUnit;
            // The spring constant has its own unit set and units, separate from the lengths.
            var forcePerLengthUnit = newAttributes.PilesSpringConstant.UnitSet;
            var actualForcePerLengthUnit = actualAttributes.PilesSpringConstant.DefaultUnit;
            var newForcePerLengthUnit = newAttributes.PilesSpringConstant.DefaultUnit;
            // Pile Young's modulus is converted with the reinforcement Young's modulus definition,
            // so its units follow the reinforcement setting.
            var actualForcePerAreaUnit = actualAttributes.ReinforcementYoungsModulus.DefaultUnit;
            var newForcePerAreaUnit = newAttributes.ReinforcementYoungsModulus.DefaultUnit;
            var forcePerAreaUnitSet = newAttributes.ReinforcementYoungsModulus.UnitSet;
            foreach (var pileDefinition in pileDefinitions)
            {
                pileDefinition.DimensionA = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, pileDefinition.DimensionA);
                pileDefinition.DimensionB = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, pileDefinition.DimensionB);
                pileDefinition.DimensionC = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, pileDefinition.DimensionC);
                pileDefinition.DimensionD = lengthUnitSet.Convert(actualLengthUnit, newLengthUnit, pileDefinition.DimensionD);
                // Length and embedment use the dimension unit set but their own old and new
                // default units.
                pileDefinition.Length = lengthUnitSet.Convert(actualLengthUnit2, newLengthUnit2, pileDefinition.Length);
                pileDefinition.Embedment = lengthUnitSet.Convert(actualLengthUnit3, newLengthUnit3, pileDefinition.Embedment);
                pileDefinition.SpringConstant = forcePerLengthUnit.Convert(actualForcePerLengthUnit, newForcePerLengthUnit, pileDefinition.SpringConstant);
                // The modulus uses the reinforcement unit pair taken above, not a pile-specific
                // one.
                pileDefinition.YoungModulus = forcePerAreaUnitSet.Convert(actualForcePerAreaUnit, newForcePerAreaUnit, pileDefinition.YoungModulus);
            }
        }

        /// <summary>
        /// Converts the slab thicknesses.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertSlabThicknesses(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // Thickness and offset are both converted with the SlabThickness unit set and units;
            // the geometry-named locals only alias these values.
            var slabUnitSet = newAttributes.SlabThickness.UnitSet;
            var actualUnit = actualAttributes.SlabThickness.DefaultUnit;
            var slabDefinitions = mainModel.SlabDefinitions;
            IGenericUnitConverter geometryUnitSet = slabUnitSet;
            var geometryActualUnit = actualUnit;
            var newLengthUnit = newAttributes.SlabThickness.DefaultUnit;
            foreach (var slabDefinition in slabDefinitions)
            {
                // Offset shares the thickness unit pair, so both keep the same scale after
                // conversion.
                slabDefinition.Thickness = geometryUnitSet.Convert(geometryActualUnit, newLengthUnit, slabDefinition.Thickness);
                slabDefinition.Offset = geometryUnitSet.Convert(geometryActualUnit, newLengthUnit, slabDefinition.Offset);
            }
        }

        /// <summary>
        /// Converts the soil parameters definition.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertSoilParametersDefinition(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // Allowable pressure and subgrade modulus each use their own unit set and unit pair.
            var soilDefinitions = mainModel.SoilDefinitions;
            var unitSet = newAttributes.SoilAllowablePressure.UnitSet;
            // The subgrade modulus set is kept apart from the pressure set, so the two quantities
            // are scaled independently.
            var unitSetSubGradeModulus = newAttributes.SoilSubgradeModulus.UnitSet;
            var actualUnit = actualAttributes.SoilAllowablePressure.DefaultUnit;
            var newUnit = newAttributes.SoilAllowablePressure.DefaultUnit;
            var actualUnitSubGradeModulus = actualAttributes.SoilSubgradeModulus.DefaultUnit;
            var newUnit2 = newAttributes.SoilSubgradeModulus.DefaultUnit;
            foreach (var soilDefinition in soilDefinitions)
            {
                soilDefinition.AllowablePressure = unitSet.Convert(actualUnit, newUnit, soilDefinition.AllowablePressure);
                soilDefinition.SubgradeModulus = unitSetSubGradeModulus.Convert(actualUnitSubGradeModulus, newUnit2, soilDefinition.SubgradeModulus);
            }
        }

        /// <summary>
        /// Converts the concrete definition.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertConcreteDefinition(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // Three properties are converted, each with its own definition's unit set and units.
            var concreteDefinitions = mainModel.ConcreteDefinitions;
            var compressiveStrengthUnitSet = newAttributes.ConcreteCompressiveStrength.UnitSet;
            var youngModulusUnitSet = newAttributes.ConcreteYoungsModulus.UnitSet;
            var densityAndWeightUnitSet = newAttributes.ConcreteDensityAndUnitWeight.UnitSet;
            var actualUnit = actualAttributes.ConcreteCompressiveStrength.DefaultUnit;
            var newUnit = newAttributes.ConcreteCompressiveStrength.DefaultUnit;
            var actualUnit2 = actualAttributes.ConcreteYoungsModulus.DefaultUnit;
            var newUnit2 = newAttributes.ConcreteYoungsModulus.DefaultUnit;
            var actualUnit3 = actualAttributes.ConcreteDensityAndUnitWeight.DefaultUnit;
            var newUnit3 = newAttributes.ConcreteDensityAndUnitWeight.DefaultUnit;
            foreach (var concreteDefinition in concreteDefinitions)
            {
                // A null unit set for a quantity leaves that property unchanged on every concrete
                // definition, while the other properties are still converted.
                if (compressiveStrengthUnitSet != null)
                {
                    concreteDefinition.CompressiveStrength = compressiveStrengthUnitSet.Convert(actualUnit, newUnit, concreteDefinition.CompressiveStrength);
                }

                // Young's modulus follows the same rule: it is skipped when the definition has no
                // unit set.
                if (youngModulusUnitSet != null)
                {
                    concreteDefinition.YoungModulus = youngModulusUnitSet.Convert(actualUnit2, newUnit2, concreteDefinition.YoungModulus);
                }

                // Density and unit weight share one definition, and its value is converted only
                // when that definition has a unit set.
                if (densityAndWeightUnitSet != null)
                {
                    concreteDefinition.DensityAndUnitWeight = densityAndWeightUnitSet.Convert(actualUnit3, newUnit3, concreteDefinition.DensityAndUnitWeight);
                }
            }
        }

        /// <summary>
        /// Converts the reinforcement definition.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertReinforcementDefinitions(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // Yield strength and Young's modulus each use their own definition; these unit sets
            // are not checked for null as the concrete ones are.
            var reinforcementDefinitions = mainModel.ReinforcementDefinitions;
            var strengthUnitSet = newAttributes.ReinforcementYieldStrength.UnitSet;
            var youngModulusUnitSet = newAttributes.ReinforcementYoungsModulus.UnitSet;
            var actualUnit = actualAttributes.ReinforcementYieldStrength.DefaultUnit;
            var newUnit = newAttributes.ReinforcementYieldStrength.DefaultUnit;
            var actualUnit2 = actualAttributes.ReinforcementYoungsModulus.DefaultUnit;
            var newUnit2 = newAttributes.ReinforcementYoungsModulus.DefaultUnit;
            foreach (var reinforcementDefinition in reinforcementDefinitions)
            {
                // Both properties are rewritten in place on each reinforcement definition.
                reinforcementDefinition.YieldStrength = strengthUnitSet.Convert(actualUnit, newUnit, reinforcementDefinition.YieldStrength);
                reinforcementDefinition.YoungModulus = youngModulusUnitSet.Convert(actualUnit2, newUnit2, reinforcementDefinition.YoungModulus);
            }
        }

        /// <summary>
        /// Converts the design parameters definition.
        /// </summary>
        /// <param name="mainModel">The main model.</param>
        /// <param name="actualAttributes">The actual attributes.</param>
        /// <param name="newAttributes">The new attributes.</param>
        private static void ConvertDesignParametersDefinitions(
            MainStorageModel mainModel,
            UnitDefinitions actualAttributes,
            UnitDefinitions newAttributes)
        {
            // All four layer values go through the TopLayerX unit set, with each layer keeping its
            // own old and new default unit.
            var designParametersDefinitions = mainModel.DesignParametersDefinitions;
            // A single converter is used, so the units of the other three layers must be members
            // of the TopLayerX set.
            var unitSet = newAttributes.DesignParametersTopLayerX.UnitSet;
            var actualUnit = actualAttributes.DesignParametersTopLayerX.DefaultUnit;
            var newUnit = newAttributes.DesignParametersTopLayerX.DefaultUnit;
            var actualUnit2 = actualAttributes.DesignParametersTopLayerY.DefaultUnit;
            var newUnit2 = newAttributes.DesignParametersTopLayerY.DefaultUnit;
            var actualUnit3 = actualAttributes.DesignParametersBottomLayerX.DefaultUnit;
            var newUnit3 = newAttributes.DesignParametersBottomLayerX.DefaultUnit;
            var actualUnit4 = actualAttributes.DesignParametersBottomLayerY.DefaultUnit;
            var newUnit4 = newAttributes.DesignParametersBottomLayerY.DefaultUnit;
            foreach (var designParametersDefinition in designParametersDefinitions)
            {
                // Each layer value is converted from its own old unit to its own new unit; for
                // example, a layer whose units stay the same keeps its value.
                designParametersDefinition.TopLayerX = unitSet.Convert(actualUnit, newUnit, designParametersDefinition.TopLayerX);
                designParametersDefinition.TopLayerY = unitSet.Convert(actualUnit2, newUnit2, designParametersDefinition.TopLayerY);
                designParametersDefinition.BottomLayerX = unitSet.Convert(actualUnit3, newUnit3, designParametersDefinition.BottomLayerX);
                designParametersDefinition.BottomLayerY = unitSet.Convert(actualUnit4, newUnit4, designParametersDefinition.BottomLayerY);
            }
        }
    }
}
