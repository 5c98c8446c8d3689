/*
 * Data contracts for the definitions stored in a version 1.0.0 file. Concrete, design parameter
 * and column definitions take their label and default flag from DefinitionBase. Load case and load
 * combination definitions are built from the storage-model entities, copying their fields and
 * converting their enums. Every value has a private setter, so only the constructors and the
 * serializer assign it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	// The stored definitions PhysicalModelConverter builds and reads.

	[DataContract(Name = "ConcreteDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class ConcreteDefinition : DefinitionBase
	{
		/// <summary>
		/// The label and isDefault go to DefinitionBase; the remaining arguments are copied one to
		/// one.
		/// </summary>
		public ConcreteDefinition(string label, double compressiveStrength, double densityAndUnitWeight, double youngModulus, double poissonRatio, bool isPrecast, bool isDefault) : base(label, isDefault)
		{
			CompressiveStrength = compressiveStrength;
			DensityAndUnitWeight = densityAndUnitWeight;
			YoungModulus = youngModulus;
			PoissonRatio = poissonRatio;
			IsPrecast = isPrecast;
		}

		[DataMember(Name = "CompressiveStrength", IsRequired = true)]
		public double CompressiveStrength { get; private set; }

		[DataMember(Name = "DensityAndUnitWeight", IsRequired = true)]
		public double DensityAndUnitWeight { get; private set; }

		[DataMember(Name = "YoungModulus", IsRequired = true)]
		public double YoungModulus { get; private set; }

		[DataMember(Name = "PoissonRatio", IsRequired = true)]
		public double PoissonRatio { get; private set; }

		/// <summary>
		/// This member is optional. The serializer does not run constructors, so a file without
		/// this element reads as false.
		/// </summary>
		[DataMember(Name = "IsPrecast", IsRequired = false)]
		public bool IsPrecast { get; private set; }
	}

	[DataContract(Name = "DesignParametersDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class DesignParametersDefinition : DefinitionBase
	{
		public DesignParametersDefinition(string label, double ratio, double topLayerX, double topLayerY, double bottomLayerX, double bottomLayerY, bool isDefault) : base(label, isDefault)
		{
			Ratio = ratio;
			TopLayerX = topLayerX;
			TopLayerY = topLayerY;
			BottomLayerX = bottomLayerX;
			BottomLayerY = bottomLayerY;
		}

		[DataMember(Name = "Ratio", IsRequired = true)]
		public double Ratio { get; private set; }

		[DataMember(Name = "TopLayerX", IsRequired = true)]
		public double TopLayerX { get; private set; }

		[DataMember(Name = "TopLayerY", IsRequired = true)]
		public double TopLayerY { get; private set; }

		[DataMember(Name = "BottomLayerX", IsRequired = true)]
		public double BottomLayerX { get; private set; }

		[DataMember(Name = "BottomLayerY", IsRequired = true)]
		public double BottomLayerY { get; private set; }
	}

	[DataContract(Name = "ColumnDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class ColumnDefinition : DefinitionBase
	{
		/// <summary>
		/// ColumnType is the file model's own enum, not a storage-model type.
		/// </summary>
		public ColumnDefinition(string label, ColumnType columnType, double xDimension, double yDimension, bool isDefault) : base(label, isDefault)
		{
			ColumnType = columnType;
			XDimension = xDimension;
			YDimension = yDimension;
		}

		[DataMember(Name = "ColumnType", IsRequired = true)]
		public ColumnType ColumnType { get; private set; }

		[DataMember(Name = "XDimension", IsRequired = true)]
		public double XDimension { get; private set; }

		[DataMember(Name = "YDimension", IsRequired = true)]
		public double YDimension { get; private set; }
	}

	[DataContract(Name = "LoadCaseDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class LoadCaseDefinition
	{
		/// <summary>
		/// Unlike the definitions above, this one is built from the storage entity. LoadCaseType is
		/// cast by numeric value, which only works while both enums keep the same member order.
		/// </summary>
		public LoadCaseDefinition(StorageModel.Entities.LoadCaseDefinition loadCaseDefinition)
		{
			Case = loadCaseDefinition.Case;
			Label = loadCaseDefinition.Label;
			IsSelfWeightIncluded = loadCaseDefinition.IsSelfWeightIncluded;
			LoadCaseType = (LoadCaseType)loadCaseDefinition.LoadCaseType;
		}

		[DataMember(Name = "Case", IsRequired = true)]
		public string Case { get; private set; }

		/// <summary>
		/// Optional: a file without a label reads it as null.
		/// </summary>
		[DataMember(Name = "Label", IsRequired = false)]
		public string Label { get; private set; }

		[DataMember(Name = "IsSelfWeightIncluded", IsRequired = true)]
		public bool IsSelfWeightIncluded { get; private set; }

		/// <summary>
		/// Optional: when the element is absent, the value is the enum's zero member, Dead.
		/// </summary>
		[DataMember(Name = "LoadCaseType", IsRequired = false)]
		public LoadCaseType LoadCaseType { get; private set; }
	}

	[DataContract(Name = "LoadCaseCoefficient", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class LoadCaseCoefficient
	{
		public LoadCaseCoefficient(string loadCase, double coefficient)
		{
			LoadCase = loadCase;
			Coefficient = coefficient;
		}

		[DataMember(Name = "LoadCase", IsRequired = true)]
		public string LoadCase { get; private set; }

		[DataMember(Name = "Coefficient", IsRequired = true)]
		public double Coefficient { get; private set; }
	}

	[DataContract(Name = "LoadCombinationDefinition", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class LoadCombinationDefinition
	{
		public LoadCombinationDefinition(StorageModel.Entities.LoadCombinationDefinition loadCombination)
		{
			Label = loadCombination.Label;
			// Only Ultimate maps to Ultimate; any other storage level value becomes Service.
			LoadCombinationLevel = loadCombination.LoadCombinationLevel == StorageModel.Entities.LoadCombinationLevel.Ultimate
				? LoadCombinationLevel.Ultimate
				: LoadCombinationLevel.Service;
			// Each coefficient is copied into a new list, so later edits to the storage entity do
			// not reach this definition. A null coefficient collection makes Select throw
			// ArgumentNullException.
			LoadCaseCoefficients = loadCombination.LoadCaseCoefficients.Select(x => new LoadCaseCoefficient(x.LoadCase, x.Coefficient)).ToList();
		}

		[DataMember(Name = "Label", IsRequired = true)]
		public string Label { get; private set; }

		[DataMember(Name = "LoadCombinationLevel", IsRequired = true)]
		public LoadCombinationLevel LoadCombinationLevel { get; private set; }

		/// <summary>
		/// This member is required, but an empty list still satisfies it.
		/// </summary>
		[DataMember(Name = "LoadCaseCoefficients", IsRequired = true)]
		public List<LoadCaseCoefficient> LoadCaseCoefficients { get; private set; }
	}
}
