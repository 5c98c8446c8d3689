using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	// The small types of the version 1.0.0 file model that PhysicalModelConverter
	// and the entities beside this file use. Enums are stored by member name.

	/// <summary>
	/// Base of every stored definition: a label and the default flag.
	/// </summary>
	[DataContract(Name = "DefinitionBase", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal abstract class DefinitionBase
	{
		protected DefinitionBase(string label, bool isDefault)
		{
			Label = label;
			IsDefault = isDefault;
		}

		[DataMember(Name = "Label", IsRequired = true)]
		public string Label { get; private set; }

		[DataMember(Name = "IsDefault", IsRequired = true)]
		public bool IsDefault { get; private set; }
	}

	/// <summary>
	/// A point in <b>inch</b>.
	/// </summary>
	[DataContract(Name = "Point", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class Point
	{
		public Point(double x, double y)
		{
			X = x;
			Y = y;
		}

		[DataMember(Name = "X", IsRequired = true)]
		public double X { get; private set; }

		[DataMember(Name = "Y", IsRequired = true)]
		public double Y { get; private set; }
	}

	[DataContract(Name = "PointLoadAssignment", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class PointLoadAssignmentPM
	{
		[DataMember(Name = "LoadCase", IsRequired = true)]
		public string LoadCaseLabel { get; set; }

		[DataMember(Name = "Pz", IsRequired = true)]
		public double Pz { get; set; }

		[DataMember(Name = "Mx", IsRequired = true)]
		public double Mx { get; set; }

		[DataMember(Name = "My", IsRequired = true)]
		public double My { get; set; }
	}

	[DataContract(Name = "SurfaceLoadAssignment", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class SurfaceLoadAssignmentPM
	{
		[DataMember(Name = "LoadCase", IsRequired = true)]
		public string LoadCaseLabel { get; set; }

		[DataMember(Name = "Wz", IsRequired = true)]
		public double Wz { get; set; }
	}

	[DataContract(Name = "AttributeData", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class AttributeData
	{
		[DataMember(Name = "UnitName", IsRequired = true)]
		public string UnitName { get; set; }

		[DataMember(Name = "Precision", IsRequired = true)]
		public int Precision { get; set; }
	}

	internal enum NodeType
	{
		Free,
		Shape
	}

	internal enum RestraintType
	{
		DZ,
		RX,
		RY
	}

	internal enum DegreeOfFreedom
	{
		DZ,
		RX,
		RY
	}

	internal enum PolygonType
	{
		Undefined,
		Circle,
		Rectangle
	}

	internal enum ColumnType
	{
		Round,
		Rectangle
	}

	internal enum PileType
	{
		Round,
		Square,
		Rectangular,
		HType1,
		HType2
	}

	internal enum PileMaterialType
	{
		Concrete,
		Steel,
		Precast
	}

	internal enum UnitSystem
	{
		USCustomary,
		Metric
	}

	internal enum DesignCodeId
	{
		ACI31802,
		ACI31805,
		ACI31808,
		ACI31811,
		ACI31814,
		CSAA23394,
		CSAA23304,
		CSAA23314
	}

	/// <summary>
	/// Same member values as the storage enum, which is cast to and from this one.
	/// </summary>
	internal enum ComputeRequiredReinforcementBasedOn
	{
		MaximumMomentWithinAnElement,
		AverageMomentWithinAnElement
	}

	/// <summary>
	/// Same member values as the storage enum, which is cast to and from this one.
	/// </summary>
	internal enum LoadCaseType
	{
		Dead,
		Live,
		Snow,
		Wind,
		EQ,
		Soil,
		Others
	}

	internal enum LoadCombinationLevel
	{
		Service,
		Ultimate
	}
}
