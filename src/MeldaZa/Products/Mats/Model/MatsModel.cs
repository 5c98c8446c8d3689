/*
 * Holds the whole editable state of a mat model: sixteen observable collections of definitions,
 * shapes, nodes and grid lines, plus project info, model info, two unit attribute sets and solver
 * parameters. The Units property picks one of the two unit sets from ModelInfo.UnitSystem, and
 * ModelBoundingBox reads Nodes and Shapes from this model. Callers can pause change notifications
 * on every collection at once, request new ids or slab orders computed from the current contents,
 * and raise ModelChanged themselves; nothing in this class raises it on its own.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;

namespace MeldaZa.Products.Mats.Model
{
    [MatsUndoManager]
    public sealed class MatsModel : NotifyPropertyChangedObjectBase
    {
        /// <summary>
        /// All five arguments are required; any null throws ArgumentNullException before the
        /// bounding box is built.
        /// </summary>
        public MatsModel(ProjectInfoModel projectInfoModel, MatsModelInfoModel modelInfo,
            MatsModelAttributes simerticUnits, MatsModelAttributes uscustomaryUnits,
            SolverParametersModel solverParameters)
        {
            ProjectInfo = projectInfoModel ?? throw new ArgumentNullException(nameof(projectInfoModel));
            ModelInfo = modelInfo ?? throw new ArgumentNullException(nameof(modelInfo));
            SIMetricUnits = simerticUnits ?? throw new ArgumentNullException(nameof(simerticUnits));
            USCustomaryUnits = uscustomaryUnits ?? throw new ArgumentNullException(nameof(uscustomaryUnits));
            SolverParameters = solverParameters ?? throw new ArgumentNullException(nameof(solverParameters));

            // Runs last because ModelBoundingBox reads Nodes and Shapes at once; the property
            // initializers have already created those collections, so the first box is computed
            // from empty collections.
            ModelBoundingBox = new ModelBoundingBox(this);
        }

        /// <summary>
        /// Raised only through RaiseModelChanged, with a null sender.
        /// </summary>
        public event EventHandler ModelChanged;

        #region Collections

        public CustomObservableCollection<SlabDefinitionModel> SlabDefinitions { get; } =
            new CustomObservableCollection<SlabDefinitionModel>();
        public CustomObservableCollection<SoilDefinitionModel> SoilDefinitions { get; } =
            new CustomObservableCollection<SoilDefinitionModel>();
        public CustomObservableCollection<ConcreteDefinitionModel> ConcreteDefinitions { get; } =
            new CustomObservableCollection<ConcreteDefinitionModel>();
        public CustomObservableCollection<ReinforcementDefinitionModel> ReinforcementDefinitions { get; } =
            new CustomObservableCollection<ReinforcementDefinitionModel>();
        public CustomObservableCollection<DesignParametersDefinitionModel> DesignParametersDefinitions { get; } =
            new CustomObservableCollection<DesignParametersDefinitionModel>();
        public CustomObservableCollection<ColumnDefinitionModel> ColumnDefinitions { get; } =
            new CustomObservableCollection<ColumnDefinitionModel>();
        public CustomObservableCollection<NodalSpringDefinitionModel> NodalSpringDefinitions { get; } =
            new CustomObservableCollection<NodalSpringDefinitionModel>();
        public CustomObservableCollection<SlavedNodeDefinitionModel> SlavedNodeDefinitions { get; } =
            new CustomObservableCollection<SlavedNodeDefinitionModel>();
        public CustomObservableCollection<PileDefinitionModel> PileDefinitions { get; } =
            new CustomObservableCollection<PileDefinitionModel>();
        public CustomObservableCollection<RestraintDefinitionModel> RestraintDefinitions { get; } =
            new CustomObservableCollection<RestraintDefinitionModel>();
        public CustomObservableCollection<LoadCaseDefinitionModel> LoadCaseDefinitions { get; } =
            new CustomObservableCollection<LoadCaseDefinitionModel>();
        public CustomObservableCollection<LoadCombinationDefinitionModel> ServiceLoadCombinationDefinitions { get; } =
            new CustomObservableCollection<LoadCombinationDefinitionModel>();
        public CustomObservableCollection<LoadCombinationDefinitionModel> UltimateLoadCombinationDefinitions { get; } =
            new CustomObservableCollection<LoadCombinationDefinitionModel>();

        public CustomObservableCollection<ShapeModel> Shapes { get; } =
            new CustomObservableCollection<ShapeModel>();
        public CustomObservableCollection<NodeModel> Nodes { get; } =
            new CustomObservableCollection<NodeModel>();
        public CustomObservableCollection<GridLineModel> GridLines { get; } =
            new CustomObservableCollection<GridLineModel>();

        #endregion

        public ProjectInfoModel ProjectInfo { get; }
        public MatsModelInfoModel ModelInfo { get; }

        public BoundingBoxData WorkspaceBoundingBoxData { get; } = new BoundingBoxData();

        /// <summary>
        /// Selects the active unit set; any UnitSystem value other than SIMetric, including an
        /// unlisted one, yields the US customary set.
        /// </summary>
        public MatsModelAttributes Units
        {
            get
            {
                switch (ModelInfo.UnitSystem)
                {
                    case UnitSystem.USCustomary:
                        return USCustomaryUnits;

                    case UnitSystem.SIMetric:
                        return SIMetricUnits;

                    default:
                        return USCustomaryUnits;
                }
            }
        }
        public SolverParametersModel SolverParameters { get; }

        /// <summary>
        /// Both unit sets are left out of Newtonsoft serialization, so only the active set is
        /// written, through the Units property.
        /// </summary>
        [JsonIgnore]
        public MatsModelAttributes SIMetricUnits { get; }
        [JsonIgnore]
        public MatsModelAttributes USCustomaryUnits { get; }

        public DraftingSettings DraftingSettings { get; set; }

        public ModelBoundingBox ModelBoundingBox { get; }

        /// <summary>
        /// Calls SuspendNotifications on every one of the sixteen collections; pair each call with
        /// ResumeNotifications, which visits them in the same order.
        /// </summary>
        public void SuspendNotifications()
        {
            SlabDefinitions.SuspendNotifications();
            SoilDefinitions.SuspendNotifications();
            ConcreteDefinitions.SuspendNotifications();
            ReinforcementDefinitions.SuspendNotifications();
            DesignParametersDefinitions.SuspendNotifications();
            ColumnDefinitions.SuspendNotifications();
            NodalSpringDefinitions.SuspendNotifications();
            SlavedNodeDefinitions.SuspendNotifications();
            PileDefinitions.SuspendNotifications();
            RestraintDefinitions.SuspendNotifications();
            LoadCaseDefinitions.SuspendNotifications();
            ServiceLoadCombinationDefinitions.SuspendNotifications();
            UltimateLoadCombinationDefinitions.SuspendNotifications();
            Shapes.SuspendNotifications();
            Nodes.SuspendNotifications();
            GridLines.SuspendNotifications();
        }

        public void ResumeNotifications()
        {
            SlabDefinitions.ResumeNotifications();
            SoilDefinitions.ResumeNotifications();
            ConcreteDefinitions.ResumeNotifications();
            ReinforcementDefinitions.ResumeNotifications();
            DesignParametersDefinitions.ResumeNotifications();
            ColumnDefinitions.ResumeNotifications();
            NodalSpringDefinitions.ResumeNotifications();
            SlavedNodeDefinitions.ResumeNotifications();
            PileDefinitions.ResumeNotifications();
            RestraintDefinitions.ResumeNotifications();
            LoadCaseDefinitions.ResumeNotifications();
            ServiceLoadCombinationDefinitions.ResumeNotifications();
            UltimateLoadCombinationDefinitions.ResumeNotifications();
            Shapes.ResumeNotifications();
            Nodes.ResumeNotifications();
            GridLines.ResumeNotifications();
        }

        /// <summary>
        /// The node is not added to Nodes, so two calls made before adding return nodes with the
        /// same Id.
        /// </summary>
        public NodeModel CreateNewNodeWithId()
        {
            var node = new NodeModel();
            node.Id = GetNewNodeId();

            return node;
        }

        /// <summary>
        /// Leaves Id as NodeModel's constructor sets it; use CreateNewNodeWithId when an id is
        /// needed.
        /// </summary>
        public NodeModel CreateNewNode() => new NodeModel();

        /// <summary>
        /// Returns one more than the largest node Id, or 1 when Nodes is empty; gaps are not
        /// reused, so Ids {3, 7} give 8.
        /// </summary>
        public int GetNewNodeId()
        {
            var maxId = 0;

            if (Nodes.Any())
                maxId = Nodes.Max(item => item.Id);

            return maxId + 1;
        }

        /// <summary>
        /// Only nodes with a ColumnDefinition count, and a ColumnId left on a node without a
        /// definition is ignored. Example: nodes with column ids 2 and 5, plus a node without a
        /// definition holding 9, give 6.
        /// </summary>
        public int GetNewColumnId()
        {
            var maxId = 0;

            foreach (var node in Nodes)
            {
                if (node.Assignments.ColumnDefinition == null)
                    continue;

                maxId = Math.Max(node.Assignments.ColumnId, maxId);
            }

            return maxId + 1;
        }

        /// <summary>
        /// Same rule as GetNewColumnId, using PileDefinition and PileId; with no pile nodes it
        /// returns 1.
        /// </summary>
        public int GetNewPileId()
        {
            var maxId = 0;

            foreach (var node in Nodes)
            {
                if (node.Assignments.PileDefinition == null)
                    continue;

                maxId = Math.Max(node.Assignments.PileId, maxId);
            }

            return maxId + 1;
        }

        /// <summary>
        /// Unlike GetNewSlabOrder, every shape's SlabId counts, whether or not it has a
        /// SlabDefinition.
        /// </summary>
        public int GetNewSlabId()
        {
            var maxId = 0;

            foreach (var shape in Shapes)
                maxId = Math.Max(shape.Assignments.SlabId, maxId);

            return maxId + 1;
        }

        /// <summary>
        /// Counts only shapes with a SlabDefinition and returns the order after the highest; with
        /// orders 1, 2, 3 it returns 4.
        /// </summary>
        public int GetNewSlabOrder()
        {
            var maxOrder = 0;

            foreach (var shape in Shapes)
            {
                if (shape.Assignments.SlabDefinition == null)
                    continue;

                maxOrder = Math.Max(shape.Assignments.SlabOrder, maxOrder);
            }

            return maxOrder + 1;
        }

        /// <summary>
        /// Closes the gaps left by removed slab orders: each slab drops by the number of removed
        /// orders below its own. Example: orders 1 to 5 with 2 and 4 removed give 1→1, 3→2, 5→3.
        /// removedSlabsOrders is enumerated once per slab, so it must be safe to enumerate
        /// repeatedly, and a repeated value is subtracted twice.
        /// </summary>
        public void RefreshSlabsOrders(IEnumerable<int> removedSlabsOrders)
        {
            // Only Shapes is suspended here, since it is the only collection whose items change.
            Shapes.SuspendNotifications();

            Shapes
                .Where(item => item.Assignments.SlabDefinition != null)
                .ForEachItem(slab =>
                {
                    slab.Assignments.SlabOrder -= removedSlabsOrders.Count(removedSlab => removedSlab < slab.Assignments.SlabOrder);
                });

            Shapes.ResumeNotifications();
        }

        /// <summary>
        /// Does nothing when there are no subscribers, because of the null-conditional invoke.
        /// </summary>
        public void RaiseModelChanged()
        {
            ModelChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
