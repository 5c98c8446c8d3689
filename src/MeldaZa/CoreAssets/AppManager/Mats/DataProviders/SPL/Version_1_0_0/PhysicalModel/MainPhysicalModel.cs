/*
 * Root data contract of a version 1.0.0 project file. The constructor takes the model info, both
 * unit-system attribute sets and the solver parameters, and starts every collection empty. The
 * converter then fills those lists through their getters, and DraftingSettings is assigned
 * afterwards through its public setter. On reading, the serializer skips the constructor and sets
 * each member from the file.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// The root of the version 1.0.0 file model, serialized as MainModel.xml.
	/// Solver parameters and drafting settings may be absent in a file and then read as null.
	/// </summary>
	[DataContract(Name = "MainModel", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class MainPhysicalModel
	{
		public MainPhysicalModel(ModelInfo modelInfo, ModelAttributes siMetricModelAttributes, ModelAttributes usCustomaryModelAttributes, SolverParameters solverParameters)
		{
			ModelInfo = modelInfo;
			SIMetricModelAttributes = siMetricModelAttributes;
			USCustomaryModelAttributes = usCustomaryModelAttributes;
			SolverParameters = solverParameters;
			// The lists are created here so a new model serializes as empty lists rather than
			// nulls. Reading does not run this code, so the lists then come from the file.
			GridLines = new List<GridLine>();
			Shapes = new List<Shape>();
			SlabDefinitions = new List<SlabDefinition>();
			Nodes = new List<Node>();
			SoilDefinitions = new List<SoilDefinition>();
			ConcreteDefinitions = new List<ConcreteDefinition>();
			ReinforcementDefinitions = new List<ReinforcementDefinition>();
			DesignParametersDefinitions = new List<DesignParametersDefinition>();
			ColumnDefinitions = new List<ColumnDefinition>();
			NodalSpringDefinitions = new List<NodalSpringDefinition>();
			SlavedNodeDefinitions = new List<SlavedNodeDefinition>();
			PileDefinitions = new List<PileDefinition>();
			RestraintDefinitions = new List<RestraintDefinition>();
			LoadCaseDefinitions = new List<LoadCaseDefinition>();
			ServiceLoadCombinationDefinitions = new List<LoadCombinationDefinition>();
			UltimateLoadCombinationDefinitions = new List<LoadCombinationDefinition>();
		}

		/// <summary>
		/// No Name or Order is set, so each element is named after its property. The serializer
		/// writes the elements in alphabetical order, not in the order declared here. If an
		/// IsRequired element is missing, reading fails with a SerializationException.
		/// </summary>
		[DataMember(IsRequired = true)] public ModelInfo ModelInfo { get; private set; }
		[DataMember(IsRequired = true)] public ModelAttributes SIMetricModelAttributes { get; private set; }
		[DataMember(IsRequired = true)] public ModelAttributes USCustomaryModelAttributes { get; private set; }
		/// <summary>
		/// This value comes from the constructor, unlike DraftingSettings, which callers assign
		/// later.
		/// </summary>
		[DataMember(IsRequired = false)] public SolverParameters SolverParameters { get; private set; }
		[DataMember(IsRequired = false)] public DraftingSettings DraftingSettings { get; set; }
		[DataMember(IsRequired = true)] public List<GridLine> GridLines { get; private set; }
		[DataMember(IsRequired = true)] public List<Shape> Shapes { get; private set; }
		[DataMember(IsRequired = true)] public List<SlabDefinition> SlabDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<Node> Nodes { get; private set; }
		[DataMember(IsRequired = true)] public List<SoilDefinition> SoilDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<ConcreteDefinition> ConcreteDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<ReinforcementDefinition> ReinforcementDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<DesignParametersDefinition> DesignParametersDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<ColumnDefinition> ColumnDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<NodalSpringDefinition> NodalSpringDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<SlavedNodeDefinition> SlavedNodeDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<PileDefinition> PileDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<RestraintDefinition> RestraintDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<LoadCaseDefinition> LoadCaseDefinitions { get; private set; }
		/// <summary>
		/// Service and ultimate combinations are kept in separate lists, although each entry also
		/// stores its own LoadCombinationLevel.
		/// </summary>
		[DataMember(IsRequired = true)] public List<LoadCombinationDefinition> ServiceLoadCombinationDefinitions { get; private set; }
		[DataMember(IsRequired = true)] public List<LoadCombinationDefinition> UltimateLoadCombinationDefinitions { get; private set; }
	}
}
