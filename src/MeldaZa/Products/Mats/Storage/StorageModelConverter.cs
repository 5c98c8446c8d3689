/*
 * Converts the Mats model between its runtime form and its storage form in both directions, and
 * clones a runtime model by a round trip through storage. Saving maps each runtime collection item
 * by item through StorageConversionHelper and keeps the source order. Loading rebuilds the model
 * inside a DisabledUndoManagerScope on the injected undo manager, with the model's notifications
 * suspended while it is filled. The loading order matters because stored entities point to each
 * other by label. Definitions are created first, then grid lines with their spacing reapplied,
 * then nodes and shapes, which look up columns, piles, slabs, load cases and slaved nodes among
 * the definitions already loaded.
 */
using Newtonsoft.Json;

using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;

using System;
using System.Collections.Generic;
using System.Linq;

using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Editor.Grid;
using MeldaZa.Products.Mats.Model;

using App.Units;
using Drafting;

namespace MeldaZa.Products.Mats.Storage
{
    #region Code

    /// <summary>
    /// Converter (between Model and StorageModel) service class
    /// </summary>
    internal sealed class StorageModelConverter : IStorageModelConverter
    {
        /// <summary>
        /// Used only when loading, to wrap the whole rebuild in a DisabledUndoManagerScope.
        /// </summary>
        private readonly IUndoManager undoManager;
        /// <summary>
        /// Supplies the localization facade, which gives the unit settings used to build the
        /// attributes for each unit system on load.
        /// </summary>
        private readonly IApplicationFacade applicationFacade;

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="StorageModelConverter"/> class.</summary>
        /// <param name="undoManager">The undo manager.</param>
        /// <param name="applicationFacade">The application facade.</param>
        public StorageModelConverter(IUndoManager undoManager, IApplicationFacade applicationFacade)
        {
            this.undoManager = undoManager;
            this.applicationFacade = applicationFacade;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The soil is matched by label with ordinal string.Equals against the soils already in
        /// matsMainModel. If several soils share a label, the first one wins. If none matches,
        /// soilModel is null, so soil definitions must be loaded before piles.
        /// </summary>
        public static PileDefinitionModel Convert(PileDefinition pile, MatsModel matsMainModel)
        {
            var soilModel = matsMainModel.SoilDefinitions.FirstOrDefault(item => string.Equals(item.Label, pile.Soil));

            PileGeometry pileGeometry = new PileGeometry(pile.Type, pile.Length, pile.Embedment,
                pile.DimensionA, pile.DimensionB, pile.DimensionC, pile.DimensionD);

            // Auto-calculation survives only when the soil was found. For example, a stored pile
            // with IsSpringAutoCalculated true and Soil "S1", where no soil is labelled "S1",
            // loads with the flag false and a null soil.
            bool isSpringAutoCalculated = soilModel != null && pile.IsSpringAutoCalculated;

            return new PileDefinitionModel(
              pile.Label,
              pileGeometry,
              pile.SpringConstant,
              pile.PileMaterial,
              soilModel,
              pile.YoungModulus,
              isSpringAutoCalculated,
              pile.IsDefault
            );
        }

        /// <summary>
        /// Copies the stored slab through its constructor, then resolves the four label references
        /// against matsMainModel. Each reference becomes null when no definition has that label, so
        /// those four collections must be filled first.
        /// </summary>
        public static SlabDefinitionModel Convert(SlabDefinition slab, MatsModel matsMainModel)
        {
            SlabDefinitionModel slabDef = new SlabDefinitionModel(slab);

            slabDef.Soil = matsMainModel.SoilDefinitions.FirstOrDefault(item => string.Equals(slab.Soil, item.Label));
            slabDef.Concrete = matsMainModel.ConcreteDefinitions.FirstOrDefault(item => string.Equals(slab.Concrete, item.Label));
            slabDef.Reinforcement = matsMainModel.ReinforcementDefinitions.FirstOrDefault(item => string.Equals(slab.Reinforcement, item.Label));
            slabDef.DesignParameters = matsMainModel.DesignParametersDefinitions.FirstOrDefault(item => string.Equals(slab.DesignParameters, item.Label));

            return slabDef;
        }

        /// <summary>
        /// Creates a main storage model from the given model.
        /// </summary>
        /// <param name="model"> The model. </param>
        /// <returns> The main storage model. </returns>
        /// <exception cref="ArgumentNullException">model</exception>
        public MainStorageModel Convert(MatsModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Model info, both unit-system attribute sets and solver parameters are constructor
            // arguments of the storage model. Project info and drafting settings are assigned
            // afterwards.
            MainStorageModel mainStorageModel = new MainStorageModel(
              model.ModelInfo.Convert(),
              model.SIMetricUnits.Convert(),
              model.USCustomaryUnits.Convert(),
              model.SolverParameters.Convert()
            );

            mainStorageModel.ProjectInfo = model.ProjectInfo.Convert();

            // Each collection is mapped one to one in source order. No references are resolved
            // here; on load, nodes and shapes find their definitions again through the labels they
            // carry.
            mainStorageModel.GridLines.AddRange(model.GridLines.Select(StorageConversionHelper.Convert));
            mainStorageModel.Shapes.AddRange(model.Shapes.Select(StorageConversionHelper.Convert));
            mainStorageModel.Nodes.AddRange(model.Nodes.Select(StorageConversionHelper.Convert));

            mainStorageModel.SoilDefinitions.AddRange(model.SoilDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.ConcreteDefinitions.AddRange(model.ConcreteDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.ReinforcementDefinitions.AddRange(model.ReinforcementDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.DesignParametersDefinitions.AddRange(model.DesignParametersDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.SlabDefinitions.AddRange(model.SlabDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.ColumnDefinitions.AddRange(model.ColumnDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.SlavedNodeDefinitions.AddRange(model.SlavedNodeDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.PileDefinitions.AddRange(model.PileDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.NodalSpringDefinitions.AddRange(model.NodalSpringDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.LoadCaseDefinitions.AddRange(model.LoadCaseDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.ServiceLoadCombinationDefinitions.AddRange(model.ServiceLoadCombinationDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.UltimateLoadCombinationDefinitions.AddRange(model.UltimateLoadCombinationDefinitions.Select(StorageConversionHelper.Convert));
            mainStorageModel.RestraintDefinitions.AddRange(model.RestraintDefinitions.Select(StorageConversionHelper.Convert));

            // Drafting settings use ToStorageModel here and
            // Model.DraftingSettings.FromStorageModel on load.
            mainStorageModel.DraftingSettings = model.DraftingSettings.ToStorageModel();

            return mainStorageModel;
        }

        /// <summary>
        /// Creates a (runtime) model from the given main storage model.
        /// </summary>
        /// <param name="mainStorageModel"> The main storage model. </param>
        /// <returns> The model. </returns>
        /// <exception cref="ArgumentNullException">mainStorageModel</exception>
        public MatsModel Convert(MainStorageModel mainStorageModel)
        {
            if (mainStorageModel == null)
            {
                throw new ArgumentNullException(nameof(mainStorageModel));
            }

            MatsModel matsMainModel;

            // Every step up to ResumeNotifications runs inside this scope, which ends only when
            // the using block closes.
            using (new DisabledUndoManagerScope(this.undoManager))
            {
                MatsModelInfoModel matsModelInfoModel = new MatsModelInfoModel(mainStorageModel.ModelInfo);
                // Each unit system gets its own attributes, built from that system's unit settings
                // plus the matching stored attributes.
                MatsModelAttributes siMetricModelAttributes = MyConvert(this.applicationFacade.LocalizationFacade, mainStorageModel.SIMetricModelAttributes, UnitSystem.SIMetric);
                MatsModelAttributes usCustomaryModelAttributes = MyConvert(this.applicationFacade.LocalizationFacade, mainStorageModel.USCustomaryModelAttributes, UnitSystem.USCustomary);
                
                matsMainModel = new MatsModel(new ProjectInfoModel(mainStorageModel.ProjectInfo), matsModelInfoModel, siMetricModelAttributes, usCustomaryModelAttributes, new SolverParametersModel(mainStorageModel.SolverParameters));

                // Notifications stay suspended until ResumeNotifications near the end of the
                // block, so the collections below are filled while suspended.
                matsMainModel.SuspendNotifications();
                
                // Must run before nodes and shapes, because their conversion finds columns, piles,
                // slabs, slaved nodes and load cases by label in these collections.
                MyConvertDefinitions(matsMainModel, mainStorageModel);
               
                // The workspace bounding box is read at this point, after the definitions and
                // before any node or shape is added, and every grid line is converted against it.
                BoundingBoxData editorVisualSize = matsMainModel.WorkspaceBoundingBoxData;
                matsMainModel.GridLines.AddRange(mainStorageModel.GridLines.Select(item => item.Convert(editorVisualSize)));

                // Spacing is reapplied twice, once with true and once with false, after all grid
                // lines are present and before nodes are placed.
                MatsGridHelper.ReApplySpacing(matsMainModel, true);
                MatsGridHelper.ReApplySpacing(matsMainModel, false);

                // Nodes are added before shapes; both depend only on the definitions loaded above.
                matsMainModel.Nodes.AddRange(mainStorageModel.Nodes.Select(item => MyConvert(item, matsMainModel)));
                matsMainModel.Shapes.AddRange(mainStorageModel.Shapes.Select(item => MyConvert(item, matsMainModel)));

                // Qualified with Model. so the DraftingSettings type is used and not the property
                // of the same name.
                matsMainModel.DraftingSettings = Model.DraftingSettings.FromStorageModel(mainStorageModel.DraftingSettings);

                matsMainModel.ResumeNotifications();
            }
            return matsMainModel;
        }

        /// <summary>
        /// Creates a (runtime) model as a clone of the given (runtime) model.
        /// </summary>
        /// <param name="model"> The model. </param>
        /// <returns> The clone (new) model. </returns>
        public MatsModel Clone(MatsModel model)
        {
            // A clone is a full save followed by a load, so it has new runtime objects, and its
            // references point to the clone's own definitions. A null model throws
            // ArgumentNullException from the first Convert.
            var mainStorageModel = this.Convert(model);
            return this.Convert(mainStorageModel);
        }

        /// <summary>
        /// Converts a node to a runtime node.
        /// </summary>
        /// <param name="node"> The node. </param>
        /// <param name="mainModel"> The main model. </param>
        /// <returns> The node definition. </returns>
        private NodeModel MyConvert(Node node, MatsModel mainModel)
        {
            // The location is rebuilt as a new Point from X and Y, and the stored Id is kept.
            NodeModel nodeModel = new NodeModel
            {
                Location = new Point(node.Location.X, node.Location.Y),
                Id = node.Id
            };
            // Assignments are filled only when they are a NodeAssignmentsModel; otherwise the node
            // keeps only its location and id.
            if (nodeModel.Assignments is NodeAssignmentsModel nodeInternalAssignments)
            {
                nodeInternalAssignments.NodalSpringLabel = node.NodalSpringLabel;
                // A blank column label leaves the column unassigned, and then ColumnId is not
                // copied either. A label that matches no definition still copies ColumnId but
                // leaves ColumnDefinition null.
                if (!string.IsNullOrWhiteSpace(node.ColumnLabel))
                {
                    nodeInternalAssignments.ColumnDefinition = mainModel.ColumnDefinitions.FirstOrDefault(item => string.Equals(item.Label, node.ColumnLabel));
                    nodeInternalAssignments.ColumnId = node.ColumnId;
                }

                // Piles follow the same rule as columns: a blank label skips both the definition
                // and PileId.
                if (!string.IsNullOrWhiteSpace(node.PileLabel))
                {
                    nodeInternalAssignments.PileDefinition = mainModel.PileDefinitions.FirstOrDefault(item => string.Equals(item.Label, node.PileLabel));
                    nodeInternalAssignments.PileId = node.PileId;
                }

                foreach (var loopConcentratedLoadLabel in node.ConcentratedLoads)
                {
                    // The load case is matched by its Case value. A stored load whose case is not
                    // among the loaded load cases is dropped without error.
                    var loadCase = mainModel.LoadCaseDefinitions.FirstOrDefault(item => item.Case == loopConcentratedLoadLabel.LoadCase);
                    if (loadCase != null)
                    {
                        var concentratedLoadAssignmentModel = new ConcentratedLoadAssignmentModel
                        {
                            LoadCase = loadCase,
                            Mx = loopConcentratedLoadLabel.Mx,
                            Pz = loopConcentratedLoadLabel.Pz,
                            My = loopConcentratedLoadLabel.My
                        };
                        nodeInternalAssignments.AddConcentratedLoad(concentratedLoadAssignmentModel);
                    }
                }

                foreach (var loopSlavedNode in node.SlavedNodes)
                {
                    // A slaved node label with no matching definition is skipped.
                    var slavedNode = mainModel.SlavedNodeDefinitions.FirstOrDefault(item => item.Label.Equals(loopSlavedNode));
                    if (slavedNode != null)
                    {
                        nodeInternalAssignments.AddOrReplaceSlavedNode(slavedNode);
                    }
                }

                // Restraint values are added as stored, with no lookup.
                foreach (var restraintType in node.Restraints)
                {
                    nodeInternalAssignments.AddRestraint(restraintType);
                }
            }

            return nodeModel;
        }

        /// <summary>
        /// Builds a runtime shape from stored polygons, special geometry and slab and load
        /// assignments. The orientation is always None.
        /// </summary>
        private ShapeModel MyConvert(Shape shape, MatsModel mainModel)
        {
            // ToList materializes the polygons once, so every ShapeModel constructor below gets
            // the same converted list.
            IEnumerable<PolygonData> polygons = shape.Polygons.Select(StorageConversionHelper.Convert).ToList();
            ShapeModel shapeModel;

            // Circle data is used only when the type is Circle and both center and radius have
            // values. A Rectangle with RectHeight null, for example, falls through to the
            // polygon-only constructor.
            if (shape.PolygonType == PolygonType.Circle && shape.CircleCenter != null && shape.CircleRadius != null)
            {
                shapeModel = new ShapeModel(polygons, ShapeOrientation.None, shape.CircleCenter.Value, shape.CircleRadius.Value);
            }
            else if (shape.PolygonType == PolygonType.Rectangle && shape.RectStartPoint != null && shape.RectWidth != null && shape.RectHeight != null)
            {
                shapeModel = new ShapeModel(polygons, ShapeOrientation.None, shape.RectStartPoint.Value, shape.RectWidth.Value, shape.RectHeight.Value);
            }
            else
            {
                shapeModel = new ShapeModel(polygons, ShapeOrientation.None);
            }

            ShapeAssignmentsModel shapeInternalAssignments = shapeModel.Assignments;

            // The slab is resolved by label and is null when no slab matches. SlabId and SlabOrder
            // are copied either way.
            shapeInternalAssignments.SlabDefinition = mainModel.SlabDefinitions.FirstOrDefault(item => string.Equals(item.Label, shape.SlabLabel));
            shapeInternalAssignments.SlabId = shape.SlabId;
            shapeInternalAssignments.SlabOrder = shape.SlabOrder;
            // The shape type comes only from the label: a null, empty or whitespace SlabLabel
            // makes an Opening, and any other label makes a Slab, even if no slab definition
            // matched.
            shapeInternalAssignments.Type = string.IsNullOrWhiteSpace(shape.SlabLabel) ? ShapeType.Opening : ShapeType.Slab;

            foreach (var loopSurfaceLoadLabel in shape.SurfaceLoads)
            {
                // As with node loads, a surface load whose case is not found is dropped.
                var loadCase = mainModel.LoadCaseDefinitions.FirstOrDefault(item => item.Case == loopSurfaceLoadLabel.LoadCase);
                if (loadCase != null)
                {
                    var surfaceLoadAssignmentModel = new SurfaceLoadAssignmentModel
                    {
                        Wz = loopSurfaceLoadLabel.Wz,
                        LoadCase = loadCase
                    };
                    shapeInternalAssignments.AddSurfaceLoad(surfaceLoadAssignmentModel);
                }
            }

            return shapeModel;
        }

        /// <summary>
        /// Soil, concrete, reinforcement and design parameter definitions come first, because slab
        /// conversion looks them up by label. Soils must also precede piles.
        /// </summary>
        private static void MyConvertDefinitions(MatsModel matsMainModel, MainStorageModel mainStorageModel)
        {
            matsMainModel.SoilDefinitions.AddRange(mainStorageModel.SoilDefinitions.Select(item => new SoilDefinitionModel(item)));
            matsMainModel.ConcreteDefinitions.AddRange(mainStorageModel.ConcreteDefinitions.Select(item => new ConcreteDefinitionModel(item)));
            matsMainModel.ReinforcementDefinitions.AddRange(mainStorageModel.ReinforcementDefinitions.Select(item => new ReinforcementDefinitionModel(item)));
            matsMainModel.DesignParametersDefinitions.AddRange(mainStorageModel.DesignParametersDefinitions.Select(item => new DesignParametersDefinitionModel(item)));

            matsMainModel.SlabDefinitions.AddRange(mainStorageModel.SlabDefinitions.Select(item => Convert(item, matsMainModel)));
            matsMainModel.ColumnDefinitions.AddRange(mainStorageModel.ColumnDefinitions.Select(item => new ColumnDefinitionModel(item)));
            matsMainModel.NodalSpringDefinitions.AddRange(mainStorageModel.NodalSpringDefinitions.Select(item => new NodalSpringDefinitionModel(item)));
            matsMainModel.SlavedNodeDefinitions.AddRange(mainStorageModel.SlavedNodeDefinitions.Select(item => new SlavedNodeDefinitionModel(item)));
            matsMainModel.PileDefinitions.AddRange(mainStorageModel.PileDefinitions.Select(item => Convert(item, matsMainModel)));

            matsMainModel.RestraintDefinitions.AddRange(mainStorageModel.RestraintDefinitions.Select(item => new RestraintDefinitionModel(item)));

            // Load definitions are loaded last among the definitions, before any node or shape
            // asks for a load case.
            MyConvertLoadDefinitions(matsMainModel, mainStorageModel);
        }

        private static void MyConvertLoadDefinitions(MatsModel matsMainModel, MainStorageModel mainStorageModel)
        {
            // Load cases must exist before the combinations, which receive the already filled
            // LoadCaseDefinitions collection.
            matsMainModel.LoadCaseDefinitions.AddRange(mainStorageModel.LoadCaseDefinitions.Select(item => new LoadCaseDefinitionModel(item)));
            matsMainModel.ServiceLoadCombinationDefinitions.AddRange(mainStorageModel.ServiceLoadCombinationDefinitions.Select(item => new LoadCombinationDefinitionModel(item, matsMainModel.LoadCaseDefinitions)));
            matsMainModel.UltimateLoadCombinationDefinitions.AddRange(mainStorageModel.UltimateLoadCombinationDefinitions.Select(item => new LoadCombinationDefinitionModel(item, matsMainModel.LoadCaseDefinitions)));
        }

        /// <summary>
        /// Builds the attributes for one unit system. The unit definitions for unitSystem are
        /// loaded first, then the stored attributes are applied with LoadFrom.
        /// </summary>
        private static MatsModelAttributes MyConvert(ILocalizationFacade localizationFacade, ModelAttributes modelAttributes, UnitSystem unitSystem)
        {
            MatsModelAttributes matsModelAttributes = new MatsModelAttributes();

            UnitDefinitions unitsService = localizationFacade.GetUnitSystemSettings(unitSystem);

            matsModelAttributes.LoadAttributes(unitsService);
            matsModelAttributes.LoadFrom(modelAttributes);
            return matsModelAttributes;
        }

        #endregion
    }
    #endregion
}
