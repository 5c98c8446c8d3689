/*
 * Converts between pairs of Mats entity types, with one Convert overload per pair, picked by the
 * argument's static type. Most overloads copy fields from a ...Model object into a new entity,
 * while the attribute overloads, one polygon overload and one grid line overload run the other
 * way. References to other definitions and load cases are cut down to their labels or case
 * numbers. Polygon types are translated by two private MyConvert switches. The class holds no
 * state, so the calls can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using AttributeData = MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.AttributeData;
using PolygonType = MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.PolygonType;

namespace MeldaZa.Products.Mats.Storage
{
    static class StorageConversionHelper
    {
        #region Nodes

        /// <summary>
        /// A node without assignments keeps only its location and Id. Both branches build the node
        /// as NodeType.Free, so the node type is never taken from nodeModel here.
        /// </summary>
        public static Node Convert(this NodeModel nodeModel)
        {
            var assignments = nodeModel.Assignments;
            if (assignments == null)
                return new Node(nodeModel.Location, NodeType.Free) { Id = nodeModel.Id };
            // The spring, column and pile labels and ids are copied as they are, with no lookup of
            // the definitions they name.
            var newNode = new Node(nodeModel.Location, NodeType.Free)
            {
                NodalSpringLabel = assignments.NodalSpringLabel,
                ColumnLabel = assignments.ColumnLabel,
                ColumnId = assignments.ColumnId,
                PileLabel = assignments.PileLabel,
                PileId = assignments.PileId,
                Id = nodeModel.Id
            };
            // Each stored load becomes a new PointLoadAssignment that keeps Mx, My, Pz and only
            // the load case number (LoadCase.Case), not the load case object.
            foreach (var item in assignments.ConcentratedLoads)
            {
                newNode.ConcentratedLoads.Add(new PointLoadAssignment()
                {
                    Mx = item.Mx,
                    My = item.My,
                    Pz = item.Pz,
                    LoadCase = item.LoadCase.Case
                });
            }
            // Slaved nodes are kept as labels only, and restraints are copied unchanged. Both are
            // added with AddRange to the new node's collections.
            newNode.SlavedNodes.AddRange(assignments.SlavedNodes.Select(item => item.Label));
            newNode.Restraints.AddRange(assignments.Restraints);
            return newNode;
        }

        #endregion

        #region SolverParameters

        /// <summary>
        /// A field-for-field copy in which only the mesh size changes name: MaxMeshSize becomes
        /// MaximumMeshSize.
        /// </summary>
        public static SolverParameters Convert(this SolverParametersModel parameters)
        {
            return new SolverParameters()
            {
                MaximumAllowedServiceDisplacement = parameters.MaximumAllowedServiceDisplacement,
                MaximumNumberOfIterations = parameters.MaximumNumberOfIterations,
                MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles =
                    parameters.MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles,
                ComputeRequiredReinforcementBasedOn = parameters.ComputeRequiredReinforcementBasedOn,
                MinimumRatioOfSoilContactAreaInitialSoilSupportedArea =
                    parameters.MinimumRatioOfSoilContactAreaInitialSoilSupportedArea,
                MatUpliftOccursForPositiveNodalDisplacementExceeding =
                    parameters.MatUpliftOccursForPositiveNodalDisplacementExceeding,
                MaximumMeshSize = parameters.MaxMeshSize,
                MaxAllowedAspectRatio = parameters.MaxAllowedAspectRatio,
            };
        }

        #endregion

        /// <summary>
        /// Each attribute goes through Convert(AttributeData) below, so only its unit symbol name
        /// and precision are kept. Source and target names match, except ReinforcementYoungModulus,
        /// which feeds ReinforcementYoungsModulus.
        /// </summary>
        public static ModelAttributes Convert(this MatsModelAttributes matsModelAttributes)
        {
            return new ModelAttributes
            {
                // General Attributes
                GeometryAngle = Convert(matsModelAttributes.GeometryAngle),
                GeometryDimension = Convert(matsModelAttributes.GeometryDimension),
                SlabThickness = Convert(matsModelAttributes.SlabThickness),
                SlabOffset = Convert(matsModelAttributes.SlabOffset),
                // Soil Attributes
                SoilSubgradeModulus = Convert(matsModelAttributes.SoilSubgradeModulus),
                SoilAllowablePressure = Convert(matsModelAttributes.SoilAllowablePressure),
                // Concrete Attributes
                ConcreteCompressiveStrength = Convert(matsModelAttributes.ConcreteCompressiveStrength),
                ConcreteDensityAndUnitWeight = Convert(matsModelAttributes.ConcreteDensityAndUnitWeight),
                ConcreteYoungsModulus = Convert(matsModelAttributes.ConcreteYoungsModulus),
                ConcretePoissonRatio = Convert(matsModelAttributes.ConcretePoissonRatio),
                // Design Parameters Attributes
                DesignParametersTopLayerX = Convert(matsModelAttributes.DesignParametersTopLayerX),
                DesignParametersTopLayerY = Convert(matsModelAttributes.DesignParametersTopLayerY),
                DesignParametersBottomLayerX = Convert(matsModelAttributes.DesignParametersBottomLayerX),
                DesignParametersBottomLayerY = Convert(matsModelAttributes.DesignParametersBottomLayerY),
                DesignParametersReinforcementAngle = Convert(matsModelAttributes.DesignParametersReinforcementAngle),
                DesignParametersReinforcementRatio = Convert(matsModelAttributes.DesignParametersReinforcementRatio),
                // Load Attributes
                LoadsSurfaceWz = Convert(matsModelAttributes.LoadsSurfaceWz),
                LoadsLineWz = Convert(matsModelAttributes.LoadsLineWz),
                LoadsConcentratedPz = Convert(matsModelAttributes.LoadsConcentratedPz),
                LoadsConcentratedMx = Convert(matsModelAttributes.LoadsConcentratedMx),
                LoadsConcentratedMy = Convert(matsModelAttributes.LoadsConcentratedMy),
                // Reinforcement Attributes
                ReinforcementYieldStrength = Convert(matsModelAttributes.ReinforcementYieldStrength),
                ReinforcementYoungsModulus = Convert(matsModelAttributes.ReinforcementYoungModulus),
                // Nodal Springs Attributes
                NodalSpringsSpringConstant = Convert(matsModelAttributes.NodalSpringsSpringConstant),
                // Column Attributes
                ColumnXDim = Convert(matsModelAttributes.ColumnXDim),
                ColumnYDim = Convert(matsModelAttributes.ColumnYDim),
                // Pile Attributes
                PilesDimensions = Convert(matsModelAttributes.PilesDimensions),
                PilesEmbedment = Convert(matsModelAttributes.PilesEmbedment),
                PilesSpringConstant = Convert(matsModelAttributes.PilesSpringConstant),
                PilesLength = Convert(matsModelAttributes.PilesLength),
                PilesYoungModulus = Convert(matsModelAttributes.PilesYoungModulus),
                // Result Attributes
                DisplacementTranslation = Convert(matsModelAttributes.DisplacementTranslation),
                DisplacementRotation = Convert(matsModelAttributes.DisplacementRotation),

                StrainNormalStrain = Convert(matsModelAttributes.StrainNormalStrain),
                StrainShearStrain = Convert(matsModelAttributes.StrainShearStrain),

                ReactionForce = Convert(matsModelAttributes.ReactionForce),
                ReactionMoment = Convert(matsModelAttributes.ReactionMoment),

                InternalForceForce = Convert(matsModelAttributes.InternalForceForce),
                InternalForceMoment = Convert(matsModelAttributes.InternalForceMoment),
                InternalForceIntensityForcePerLength = Convert(matsModelAttributes.InternalForceIntensityForcePerLength),
                InternalForceIntensityMomentPerLength =
                    Convert(matsModelAttributes.InternalForceIntensityMomentPerLength),

                StressNormalStress = Convert(matsModelAttributes.StressNormalStress),
                StressShearStrain = Convert(matsModelAttributes.StressShearStrain),

                ReinforcementArea = Convert(matsModelAttributes.ReinforcementArea),
                ReinforcementAreaPerLength = Convert(matsModelAttributes.ReinforcementAreaPerLength),
                LoadCaseCoefficient = Convert(matsModelAttributes.LoadCaseCoefficient)
            };
        }

        /// <summary>
        /// An empty attribute becomes an empty unit name with precision 0, and SelectedUnit is read
        /// only for non-empty ones. For example, a non-empty attribute with precision 2 gives its
        /// unit symbol's Name and 2.
        /// </summary>
        public static AttributeData Convert(Model.Entities.Others.AttributeData attributeData)
        {
            if (attributeData.IsEmpty)
                return new AttributeData(string.Empty, 0);
            return new AttributeData(attributeData.SelectedUnit.UnitSymbol.Name, attributeData.Precision);
        }

        /// <summary>
        /// A straight copy of the workspace bounds, label layout, unit and code settings; the
        /// source's ProjectDesscription property feeds ProjectDescription.
        /// </summary>
        public static ModelInfo Convert(this MatsModelInfoModel modelInfo)
        {
            return new ModelInfo
            {
                LeftWorkspaceBound = modelInfo.LeftWorkspaceBound,
                RightWorkspaceBound = modelInfo.RightWorkspaceBound,
                TopWorkspaceBound = modelInfo.TopWorkspaceBound,
                BottomWorkspaceBound = modelInfo.BottomWorkspaceBound,
                UnitSystem = modelInfo.UnitSystem,
                DesignCode = modelInfo.DesignCode,
                UserDateTime = modelInfo.UserDateTime,
                ProjectDescription = modelInfo.ProjectDesscription,
                VerticalLabelOrderAndType = modelInfo.VerticalLabelOrderAndType,
                HorizontalLabelOrderAndType = modelInfo.HorizontalLabelOrderAndType,
                NumberOfSegmentsInCircle = modelInfo.NumberOfSegmentsInCircle,
                EdgeExtensionVertical = modelInfo.EdgeExtensionVertical,
                EdgeExtensionHorizontal = modelInfo.EdgeExtensionHorizontal,
            };
        }

        public static ProjectInfo Convert(this ProjectInfoModel projectInfo)
        {
            // The values are passed positionally, so they must follow the ProjectInfo constructor
            // order: name, application version, creation time, then modification time.
            return new ProjectInfo(projectInfo.ProjectName, projectInfo.ApplicationVersion, projectInfo.CreationTime,
                projectInfo.ModificationTime);
        }

        public static PolygonGeometry Convert(PolygonData polygonGeometry)
        {
            // Keeps the 2D points and the opening flag, and maps the polygon type through the
            // MyConvert overload that matches its enum type.
            return new PolygonGeometry(polygonGeometry.Points2D, polygonGeometry.IsOpening, MyConvert(polygonGeometry.PolygonType));
        }

        public static PolygonData Convert(PolygonGeometry polygonGeometry)
        {
            // The points are lifted to 3D by PointsConverter.ToPoints3D, while BoundingRect is
            // computed from the original 2D points through BoundingBoxData.
            return new PolygonData(PointsConverter.ToPoints3D(polygonGeometry.Points), MyConvert(polygonGeometry.PolygonType),
                false)
            {
                IsOpening = polygonGeometry.IsOpening,
                BoundingRect = new BoundingBoxData(polygonGeometry.Points).Rect
            };
        }

        public static GridLine Convert(GridLineModel gridLine)
        {
            // The label comes before the orientation flag here but after it in the GridLineModel
            // constructor below, so the argument order differs between the two directions.
            return new GridLine(gridLine.Location, gridLine.Spacing, gridLine.Label, gridLine.IsHorizontal);
        }

        public static GridLineModel Convert(this GridLine gridLine, BoundingBoxData editorWorkspaceSize)
        {
            return new GridLineModel(gridLine.Location, gridLine.Spacing
                , gridLine.IsHorizontal, gridLine.Label);
        }

        public static SlabDefinition Convert(SlabDefinitionModel slabDefinition)
        {
            // Referenced soil, concrete, reinforcement and design parameter definitions are kept
            // by label only. A null reference gives a null label through the ?. operator instead
            // of throwing.
            return new SlabDefinition(slabDefinition.Label, slabDefinition.Thickness, slabDefinition.Offset,
                slabDefinition.IsDefault, slabDefinition.Soil?.Label, slabDefinition.Concrete?.Label,
                slabDefinition.Reinforcement?.Label, slabDefinition.DesignParameters?.Label);
        }

        public static Shape Convert(ShapeModel shape)
        {
            var assignments = shape.Assignments;
            // Select without ToList leaves the polygons as a deferred sequence, so each polygon
            // Convert runs whenever Shape enumerates it. Surface loads, by contrast, are
            // materialized into a list first.
            var polygons = shape.Polygons.Select(Convert);
            var surfaceLoads = assignments.SurfaceLoads.Select(ConvertToLoadAssignment).ToList();
            // The slab is passed by label and also by SlabId and SlabOrder from the same
            // assignments. The rectangle and circle fields are copied alongside the polygons.
            return new Shape(polygons, assignments.SlabLabel, surfaceLoads)
            {
                SlabId = assignments.SlabId,
                PolygonType = shape.PolygonType,
                RectStartPoint = shape.RectStartPoint,
                RectWidth = shape.RectWidth,
                RectHeight = shape.RectHeight,
                CircleCenter = shape.CircleCenter,
                CircleRadius = shape.CircleRadius,
                SlabOrder = shape.Assignments.SlabOrder,
            };
        }

        /// <summary>
        /// Most definition overloads below pass their fields positionally, so each argument list
        /// must match its target constructor's parameter order, with IsDefault carried through.
        /// </summary>
        public static SoilDefinition Convert(this SoilDefinitionModel soilDefinitionModel)
        {
            return new SoilDefinition(soilDefinitionModel.Label, soilDefinitionModel.SubgradeModulus,
                soilDefinitionModel.AllowablePressure, soilDefinitionModel.IsDefault);
        }

        public static ConcreteDefinition Convert(ConcreteDefinitionModel concreteDefinitionModel)
        {
            return new ConcreteDefinition(concreteDefinitionModel.Label, concreteDefinitionModel.CompressiveStrength,
                concreteDefinitionModel.DensityAndUnitWeight, concreteDefinitionModel.YoungModulus,
                concreteDefinitionModel.PoissonRatio, concreteDefinitionModel.IsPrecast, concreteDefinitionModel.IsDefault);
        }

        public static ReinforcementDefinition Convert(ReinforcementDefinitionModel reinforcementDefinitionModel)
        {
            return new ReinforcementDefinition(reinforcementDefinitionModel.Label,
                reinforcementDefinitionModel.YieldStrength, reinforcementDefinitionModel.YoungModulus,
                reinforcementDefinitionModel.IsDefault);
        }

        public static DesignParametersDefinition Convert(DesignParametersDefinitionModel designParametersDefinitionModel)
        {
            // In this constructor the ratio comes second, before the top and bottom layer values.
            return new DesignParametersDefinition(designParametersDefinitionModel.Label, designParametersDefinitionModel.Ratio,
                designParametersDefinitionModel.TopLayerX, designParametersDefinitionModel.TopLayerY,
                designParametersDefinitionModel.BottomLayerX, designParametersDefinitionModel.BottomLayerY,
                designParametersDefinitionModel.IsDefault);
        }

        public static ColumnDefinition Convert(ColumnDefinitionModel columnDefinitionModel)
        {
            return new ColumnDefinition(columnDefinitionModel.Label, columnDefinitionModel.Type, columnDefinitionModel.XDimension,
                columnDefinitionModel.YDimension, columnDefinitionModel.IsDefault);
        }

        public static NodalSpringDefinition Convert(NodalSpringDefinitionModel nodalSpringDefinitionModel)
        {
            return new NodalSpringDefinition(nodalSpringDefinitionModel.Label, nodalSpringDefinitionModel.SpringConstant,
                nodalSpringDefinitionModel.IsDefault);
        }

        public static SlavedNodeDefinition Convert(SlavedNodeDefinitionModel slavedNodeDefinitionModel)
        {
            return new SlavedNodeDefinition(slavedNodeDefinitionModel.Label, slavedNodeDefinitionModel.Slave,
                slavedNodeDefinitionModel.IsDefault);
        }

        public static PileDefinition Convert(PileDefinitionModel pileDefinitionModel)
        {
            // Only the label and IsDefault go through the constructor, and the other fields are
            // set by the initializer. The soil is kept by label, and that label is null when no
            // soil is referenced.
            var item = new PileDefinition(pileDefinitionModel.Label, pileDefinitionModel.IsDefault)
            {
                Type = pileDefinitionModel.Type,
                DimensionA = pileDefinitionModel.DimensionA,
                DimensionB = pileDefinitionModel.DimensionB,
                DimensionC = pileDefinitionModel.DimensionC,
                DimensionD = pileDefinitionModel.DimensionD,
                Embedment = pileDefinitionModel.Embedment,
                Length = pileDefinitionModel.Length,
                SpringConstant = pileDefinitionModel.SpringConstant,
                PileMaterial = pileDefinitionModel.PileMaterial,
                YoungModulus = pileDefinitionModel.YoungModulus,
                Soil = pileDefinitionModel.Soil?.Label,
                IsSpringAutoCalculated = pileDefinitionModel.IsSpringAutoCalculated
            };
            return item;
        }

        public static LoadCaseDefinition Convert(LoadCaseDefinitionModel loadCaseDefinitionModel)
        {
            // Keeps the case number, label, self-weight flag and load case type exactly as given.
            return new LoadCaseDefinition(loadCaseDefinitionModel.Case, loadCaseDefinitionModel.Label,
                loadCaseDefinitionModel.IsSelfWeightIncluded, loadCaseDefinitionModel.LoadCaseType);
        }

        public static LoadCombinationLevel Convert(LoadCombinationLevel loadCombinationLevel)
        {
            // Input and output share one type. Service stays Service, and every other value
            // becomes Ultimate, including values outside the named members.
            return loadCombinationLevel == LoadCombinationLevel.Service
                ? LoadCombinationLevel.Service
                : LoadCombinationLevel.Ultimate;
        }

        public static LoadCombinationDefinition Convert(LoadCombinationDefinitionModel loadCombinationDefinition)
        {
            // Each coefficient keeps only its load case number and factor; ToList builds the list
            // once before it is handed to the definition.
            var loadCaseCoefficients = loadCombinationDefinition.LoadCaseCoefficients.Select(item => new LoadCaseCoefficient(item.LoadCase.Case, item.Coefficient))
                .ToList();
            return new LoadCombinationDefinition(loadCombinationDefinition.Label, Convert(loadCombinationDefinition.LoadCombinationLevel),
                      loadCaseCoefficients);
        }

        public static SurfaceLoadAssignment ConvertToLoadAssignment(SurfaceLoadAssignmentModel surfaceLoadDefinition)
        {
            // Wz is copied, and the load case is reduced to its case number, as the node point
            // loads are.
            return new SurfaceLoadAssignment()
            {
                LoadCase = surfaceLoadDefinition.LoadCase.Case,
                Wz = surfaceLoadDefinition.Wz,
            };
        }

        public static RestraintDefinition Convert(RestraintDefinitionModel restraintDefinition)
        {
            return new RestraintDefinition(restraintDefinition.Label, restraintDefinition.RestraintType, restraintDefinition.IsDefault);
        }

        /// <summary>
        /// Maps the infrastructure polygon type to the storage PolygonType. Undefined is written as
        /// Polygon, Circle and Rectangle keep their names, and any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static PolygonType MyConvert(CoreAssets.Infrastructure.PolygonType polygonType)
        {
            switch (polygonType)
            {
                case CoreAssets.Infrastructure.PolygonType.Undefined:
                    return PolygonType.Polygon;
                case CoreAssets.Infrastructure.PolygonType.Circle:
                    return PolygonType.Circle;
                case CoreAssets.Infrastructure.PolygonType.Rectangle:
                    return PolygonType.Rectangle;
                default:
                    throw new ArgumentOutOfRangeException(nameof(polygonType));
            }
        }

        /// <summary>
        /// Inverse of the mapping above, so Undefined becomes Polygon and converts back to
        /// Undefined. When either enum gains a member, both switches need a new case, or the
        /// default branch throws.
        /// </summary>
        private static CoreAssets.Infrastructure.PolygonType MyConvert(PolygonType polygonType)
        {
            switch (polygonType)
            {
                case PolygonType.Circle:
                    return CoreAssets.Infrastructure.PolygonType.Circle;
                case PolygonType.Rectangle:
                    return CoreAssets.Infrastructure.PolygonType.Rectangle;
                case PolygonType.Polygon:
                    return CoreAssets.Infrastructure.PolygonType.Undefined;
                default:
                    throw new ArgumentOutOfRangeException(nameof(polygonType));

            }
        }
    }
}
