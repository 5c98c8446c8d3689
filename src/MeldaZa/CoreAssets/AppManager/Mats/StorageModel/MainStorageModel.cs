/*
 * Holds a structural model as a single data-contract root that can be serialized and copied. It
 * stores lists of nodes, grid lines, shapes and many definition kinds, along with model info,
 * solver parameters, drafting settings and one attribute set per unit system. The ModelAttributes
 * property reads or writes whichever stored attribute set matches ModelInfo.UnitSystem. Clone
 * builds a separate model by copying every settings object and every list item, and GetNewNodeId
 * gives the next free node id from the current nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel
{
    [DataContract(Namespace = XmlNamespace)]
    public sealed class MainStorageModel
    {
        /// <summary>
        /// Both the class and every data member are serialized under this namespace, so changing it
        /// changes the serialized namespace and stops documents written with the old value from
        /// deserializing.
        /// </summary>
        internal const string XmlNamespace = "https://mats.example/schemas/xml/mats/model/common/201807";
        #region Constructors

        /// <summary>
        /// Starts every list empty and every settings object new, so code can add items without
        /// null checks. ProjectInfo is the only member left null. DataContractSerializer does not
        /// run constructors, so a member missing from the serialized data stays null after reading.
        /// </summary>
        internal MainStorageModel()
        {
            Nodes = new List<Node>();
            GridLines = new List<GridLine>();
            Shapes = new List<Shape>();
            SlabDefinitions = new List<SlabDefinition>();
            SoilDefinitions = new List<SoilDefinition>();
            ConcreteDefinitions = new List<ConcreteDefinition>();
            ReinforcementDefinitions = new List<ReinforcementDefinition>();
            DesignParametersDefinitions = new List<DesignParametersDefinition>();
            ColumnDefinitions = new List<ColumnDefinition>();
            NodalSpringDefinitions = new List<NodalSpringDefinition>();
            SlavedNodeDefinitions = new List<SlavedNodeDefinition>();
            PileDefinitions = new List<PileDefinition>();
            LoadCaseDefinitions = new List<LoadCaseDefinition>();
            ServiceLoadCombinationDefinitions = new List<LoadCombinationDefinition>();
            UltimateLoadCombinationDefinitions = new List<LoadCombinationDefinition>();
            RestraintDefinitions = new List<RestraintDefinition>();
            DraftingSettings = new DraftingSettings();
            ModelInfo = new ModelInfo();
            SIMetricModelAttributes = new ModelAttributes();
            USCustomaryModelAttributes = new ModelAttributes();
            SolverParameters = new SolverParameters();
        }
        /// <summary>
        /// Chains to the parameterless constructor so all lists start empty, then replaces the four
        /// settings objects with the given ones, stored by reference. Clone uses this overload and
        /// then fills the fresh lists.
        /// </summary>
        public MainStorageModel(
            ModelInfo modelInfo
            , ModelAttributes simetricModelAttributes
            , ModelAttributes uscustomaryModelAttributes
            , SolverParameters solverParameters)
            : this()
        {
            ModelInfo = modelInfo;
            SIMetricModelAttributes = simetricModelAttributes;
            USCustomaryModelAttributes = uscustomaryModelAttributes;
            SolverParameters = solverParameters;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so every list is set here one by one. A
        /// new list property must be added to both constructors. The nodes, grid lines and shapes
        /// lists are stored by reference, and a null one stays null, so GetNewNodeId would then
        /// throw. ProjectInfo is left null and SolverParameters comes from the caller.
        /// </summary>
        public MainStorageModel(
            List<Node> nodes
            , List<GridLine> gridLines
            , List<Shape> shapes
            , ModelInfo modelInfo
            , ModelAttributes simetricModelAttributes
            , ModelAttributes uscustomaryModelAttributes
            , SolverParameters solverParameters)
        {
            Nodes = nodes;
            GridLines = gridLines;
            Shapes = shapes;
            SlabDefinitions = new List<SlabDefinition>();
            SoilDefinitions = new List<SoilDefinition>();
            ConcreteDefinitions = new List<ConcreteDefinition>();
            ReinforcementDefinitions = new List<ReinforcementDefinition>();
            DesignParametersDefinitions = new List<DesignParametersDefinition>();
            ColumnDefinitions = new List<ColumnDefinition>();
            NodalSpringDefinitions = new List<NodalSpringDefinition>();
            SlavedNodeDefinitions = new List<SlavedNodeDefinition>();
            PileDefinitions = new List<PileDefinition>();
            LoadCaseDefinitions = new List<LoadCaseDefinition>();
            ServiceLoadCombinationDefinitions = new List<LoadCombinationDefinition>();
            UltimateLoadCombinationDefinitions = new List<LoadCombinationDefinition>();
            ModelInfo = modelInfo;
            SIMetricModelAttributes = simetricModelAttributes;
            USCustomaryModelAttributes = uscustomaryModelAttributes;
            RestraintDefinitions = new List<RestraintDefinition>();
            SolverParameters = solverParameters;
            DraftingSettings = new DraftingSettings();
        }

        #endregion Constructors

        #region Public Properties

        [DataMember]
        public List<GridLine> GridLines { get; private set; }
        [DataMember]
        public List<Shape> Shapes { get; private set; }
        [DataMember]
        public ModelInfo ModelInfo { get; private set; }
        /// <summary>
        /// Not set by either constructor, so it is null until a caller assigns it.
        /// </summary>
        [DataMember]
        public ProjectInfo ProjectInfo { get; set; }
        /// <summary>
        /// Not serialized because it is only a view over one of the two stored attribute sets
        /// below.
        /// </summary>
        [IgnoreDataMember]
        public ModelAttributes ModelAttributes
        {
            // An unrecognised unit system falls back to the US customary set when reading. Writing
            // with the same value throws instead, so a read-then-write round trip fails for such a
            // model.
            get
            {
                // Needs ModelInfo to be non-null. ModelInfo is only null after deserializing data
                // that lacks it, or after passing null to a constructor.
                switch (ModelInfo.UnitSystem)
                {
                    case UnitSystem.SIMetric:
                        return SIMetricModelAttributes;

                    case UnitSystem.USCustomary:
                        return USCustomaryModelAttributes;

                    default:
                        return USCustomaryModelAttributes;
                }
            }

            set
            {
                switch (ModelInfo.UnitSystem)
                {
                    case UnitSystem.SIMetric:
                        SIMetricModelAttributes = value;
                        break;

                    case UnitSystem.USCustomary:
                        USCustomaryModelAttributes = value;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        /// <summary>
        /// Both unit-system sets are serialized, so switching ModelInfo.UnitSystem keeps the other
        /// set intact rather than losing it.
        /// </summary>
        [DataMember]
        public ModelAttributes SIMetricModelAttributes { get; set; }
        [DataMember]
        public ModelAttributes USCustomaryModelAttributes { get; set; }
        [DataMember]
        public List<SlabDefinition> SlabDefinitions { get; private set; }
        [DataMember]
        public List<Node> Nodes { get; private set; }
        [DataMember]
        public List<SoilDefinition> SoilDefinitions { get; private set; }
        [DataMember]
        public List<ConcreteDefinition> ConcreteDefinitions { get; private set; }
        [DataMember]
        public List<ReinforcementDefinition> ReinforcementDefinitions { get; private set; }
        [DataMember]
        public List<DesignParametersDefinition> DesignParametersDefinitions { get; private set; }
        [DataMember]
        public List<ColumnDefinition> ColumnDefinitions { get; private set; }
        [DataMember]
        public List<NodalSpringDefinition> NodalSpringDefinitions { get; private set; }
        [DataMember]
        public List<SlavedNodeDefinition> SlavedNodeDefinitions { get; private set; }
        [DataMember]
        public List<PileDefinition> PileDefinitions { get; private set; }
        [DataMember]
        public List<LoadCaseDefinition> LoadCaseDefinitions { get; private set; }
        [DataMember]
        public List<LoadCombinationDefinition> ServiceLoadCombinationDefinitions { get; private set; }
        [DataMember]
        public List<LoadCombinationDefinition> UltimateLoadCombinationDefinitions { get; private set; }
        [DataMember]
        public List<RestraintDefinition> RestraintDefinitions { get; private set; }
        [DataMember]
        public SolverParameters SolverParameters { get; private set; }
        [DataMember]
        public DraftingSettings DraftingSettings { get; set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Copies the settings objects through their copy constructors, then appends a copy of each
        /// list item to the empty lists the constructor created. Select keeps item order, so each
        /// copied list matches the source index by index. Soil and column definitions use their own
        /// Clone method and the rest use copy constructors. A new list property must be added here
        /// or the clone will hold it empty.
        /// </summary>
        public MainStorageModel Clone()
        {
            var result = new MainStorageModel(new ModelInfo(ModelInfo)
                , new ModelAttributes(SIMetricModelAttributes)
                , new ModelAttributes(USCustomaryModelAttributes)
                , new SolverParameters(SolverParameters))
            { ProjectInfo = new ProjectInfo(ProjectInfo), DraftingSettings = new DraftingSettings(DraftingSettings)};

            result.GridLines.AddRange(GridLines.Select(item => new GridLine(item)));
            result.Shapes.AddRange(Shapes.Select(item => new Shape(item)));
            result.SlabDefinitions.AddRange(SlabDefinitions.Select(item => new SlabDefinition(item)));
            result.Nodes.AddRange(Nodes.Select(item => new Node(item)));
            result.SoilDefinitions.AddRange(SoilDefinitions.Select(item => item.Clone()));
            result.ConcreteDefinitions.AddRange(ConcreteDefinitions.Select(item => new ConcreteDefinition(item)));
            result.ReinforcementDefinitions.AddRange(ReinforcementDefinitions.Select(item => new ReinforcementDefinition(item)));
            result.DesignParametersDefinitions.AddRange(DesignParametersDefinitions.Select(item => new DesignParametersDefinition(item)));
            result.ColumnDefinitions.AddRange(ColumnDefinitions.Select(item => item.Clone()));
            result.NodalSpringDefinitions.AddRange(NodalSpringDefinitions.Select(item => new NodalSpringDefinition(item)));
            result.SlavedNodeDefinitions.AddRange(SlavedNodeDefinitions.Select(item => new SlavedNodeDefinition(item)));
            result.PileDefinitions.AddRange(PileDefinitions.Select(item => new PileDefinition(item)));
            result.LoadCaseDefinitions.AddRange(LoadCaseDefinitions.Select(item => new LoadCaseDefinition(item)));
            result.UltimateLoadCombinationDefinitions.AddRange(UltimateLoadCombinationDefinitions.Select(item => new LoadCombinationDefinition(item)));
            result.ServiceLoadCombinationDefinitions.AddRange(ServiceLoadCombinationDefinitions.Select(item => new LoadCombinationDefinition(item)));
            result.RestraintDefinitions.AddRange(RestraintDefinitions.Select(item => new RestraintDefinition(item)));

            return result;

        }

        /// <summary>
        /// Returns one more than the highest existing id, or 1 for an empty list. For example, ids
        /// 3, 7 and 5 give 8. Gaps left by deleted nodes are not reused, and duplicate ids do not
        /// matter since only the maximum counts.
        /// </summary>
        public int GetNewNodeId()
        {
            var nodeId = 0;
            // Checked first because Enumerable.Max throws InvalidOperationException on an empty
            // sequence.
            if (Nodes.Any())
            {
                nodeId = Nodes.Max(item => item.Id);
            }

            // Int arithmetic is unchecked by default, so a maximum id of int.MaxValue would wrap
            // to int.MinValue here.
            return nodeId + 1;
        }

        #endregion
    }
}
