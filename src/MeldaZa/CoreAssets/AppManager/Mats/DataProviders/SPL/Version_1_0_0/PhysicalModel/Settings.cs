/*
 * Defines the data contracts for the version 1.0.0 file layout of model info, solver parameters
 * and drafting settings, which DataContractSerializer reads and writes. ModelInfo and
 * SolverParameters are flat records of workspace bounds, units, design code, labelling and solver
 * limits, while DraftingSettings nests four small setting contracts. A member marked required must
 * be in the file or the read fails, and an optional member missing from an older file keeps its
 * type's default. On read, the serializer builds objects without running constructors or property
 * initializers, so any default that matters has to be set in a deserialization callback, as
 * ModelInfo does.
 */
using System;
using System.Runtime.Serialization;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	// The stored model information, solver parameters and drafting settings.
	// Members added after the first file version are optional on read.

	[DataContract(Name = "ModelInfo", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class ModelInfo
	{
		/// <summary>
		/// The four workspace bounds are required, so a file that lacks any one of them cannot be
		/// read into this contract.
		/// </summary>
		[DataMember(Name = "LeftWorkspaceBound", IsRequired = true)]
		public double LeftWorkspaceBound { get; set; }

		[DataMember(Name = "RightWorkspaceBound", IsRequired = true)]
		public double RightWorkspaceBound { get; set; }

		[DataMember(Name = "TopWorkspaceBound", IsRequired = true)]
		public double TopWorkspaceBound { get; set; }

		[DataMember(Name = "BottomWorkspaceBound", IsRequired = true)]
		public double BottomWorkspaceBound { get; set; }

		[DataMember(Name = "UnitSystem", IsRequired = true)]
		public UnitSystem UnitSystem { get; set; }

		[DataMember(Name = "DesignCode", IsRequired = true)]
		public DesignCodeId DesignCode { get; set; }

		/// <summary>
		/// When this member is missing from an older file it stays default(DateTime), and
		/// ProjectDescription below stays null.
		/// </summary>
		[DataMember(Name = "UserDateTime", IsRequired = false)]
		public DateTime UserDateTime { get; set; }

		[DataMember(Name = "ProjectDescription", IsRequired = false)]
		public string ProjectDescription { get; set; }

		/// <summary>
		/// A missing label order reads as value 0, which is NumericalAscending, the first
		/// LabelOrderAndType member.
		/// </summary>
		[DataMember(Name = "VerticalLabelOrderAndType", IsRequired = false)]
		public LabelOrderAndType VerticalLabelOrderAndType { get; set; }

		[DataMember(Name = "HorizontalLabelOrderAndType", IsRequired = false)]
		public LabelOrderAndType HorizontalLabelOrderAndType { get; set; }

		/// <summary>
		/// When missing, the segment count and the vertical extension both read as 0.
		/// </summary>
		[DataMember(Name = "NumberOfSegmentsInCircle", IsRequired = false)]
		public int NumberOfSegmentsInCircle { get; set; }

		[DataMember(Name = "EdgeExtensionVertical", IsRequired = false)]
		public double EdgeExtensionVertical { get; set; }

		/// <summary>
		/// Files written before this member read it as -1, which Version100Handler replaces with
		/// the vertical extension.
		/// </summary>
		[DataMember(Name = "EdgeExtensionHorizontal", IsRequired = false)]
		public double EdgeExtensionHorizontal { get; set; } = -1.0;

		/// <summary>
		/// DataContractSerializer skips the initializer above, so this callback runs before the
		/// members are read and sets the -1 marker. A stored EdgeExtensionHorizontal overwrites the
		/// marker, and a missing one leaves it. For example, a file with EdgeExtensionVertical 2.0
		/// and no horizontal member reads back as 2.0 and -1.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			EdgeExtensionHorizontal = -1.0;
		}
	}

	/// <summary>
	/// The contract Name and Namespace, like each DataMember Name, are what the file stores.
	/// Changing one of these strings stops existing files from matching, while renaming only the C#
	/// property does not.
	/// </summary>
	[DataContract(Name = "SolverParameters", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class SolverParameters
	{
		[DataMember(Name = "MaximumNumberOfIterations", IsRequired = true)]
		public int MaximumNumberOfIterations { get; set; }

		[DataMember(Name = "MaximumAllowedServiceDisplacement", IsRequired = true)]
		public double MaximumAllowedServiceDisplacement { get; set; }

		[DataMember(Name = "MinimumRatioOfSoilContactAreaInitialSoilSupportedArea", IsRequired = true)]
		public double MinimumRatioOfSoilContactAreaInitialSoilSupportedArea { get; set; }

		[DataMember(Name = "MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles", IsRequired = true)]
		public double MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles { get; set; }

		[DataMember(Name = "MatUpliftOccursForPositiveNodalDisplacementExceeding", IsRequired = true)]
		public double MatUpliftOccursForPositiveNodalDisplacementExceeding { get; set; }

		[DataMember(Name = "ComputeRequiredReinforcementBasedOn", IsRequired = true)]
		public ComputeRequiredReinforcementBasedOn ComputeRequiredReinforcementBasedOn { get; set; }

		[DataMember(Name = "MaximumMeshSize", IsRequired = true)]
		public double MaximumMeshSize { get; set; }

		/// <summary>
		/// This is the only optional solver member, and when it is missing it reads as 0.
		/// </summary>
		[DataMember(Name = "MaxAllowedAspectRatio", IsRequired = false)]
		public double MaxAllowedAspectRatio { get; set; }
	}

	[DataContract(Name = "DraftingSettings", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class DraftingSettings
	{
		/// <summary>
		/// These initializers give fresh parts only to objects built in code. They do not run when
		/// an object is read from a file, so a part missing from the file stays null.
		/// </summary>
		[DataMember(Name = "DrawingGridSettings", IsRequired = false)]
		public DrawingGridSettings DrawingGridSettings { get; set; } = new DrawingGridSettings();

		[DataMember(Name = "DynamicInputSettings", IsRequired = false)]
		public DynamicInputSettings DynamicInputSettings { get; set; } = new DynamicInputSettings();

		[DataMember(Name = "SnappingSettings", IsRequired = false)]
		public SnappingSettings SnappingSettings { get; set; } = new SnappingSettings();

		[DataMember(Name = "StatusBarSettings", IsRequired = false)]
		public StatusBarSettings StatusBarSettings { get; set; } = new StatusBarSettings();
	}

	[DataContract(Name = "DrawingGridSettings", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class DrawingGridSettings
	{
		/// <summary>
		/// A bare DataMember attribute stores the value under the property's own name and makes it
		/// optional, so renaming one of these properties changes the stored element name.
		/// </summary>
		[DataMember] public double SpacingX { get; set; }
		[DataMember] public double SpacingY { get; set; }
		[DataMember] public bool EqualXAndYSpacing { get; set; }
		[DataMember] public bool GridEnabled { get; set; }
	}

	[DataContract(Name = "DynamicInputSettings", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class DynamicInputSettings
	{
		[DataMember] public bool Enabled { get; set; }
		[DataMember] public bool ShowInputBoxes { get; set; }
		[DataMember] public bool ShowPrompt { get; set; }
		[DataMember] public int Precision { get; set; }
	}

	[DataContract(Name = "SnappingSettings", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class SnappingSettings
	{
		[DataMember] public double SnapSpacingX { get; set; }
		[DataMember] public double SnapSpacingY { get; set; }
		[DataMember] public bool EqualXAndYSpacing { get; set; }
		[DataMember] public bool SnapStructuralGrid { get; set; }
		[DataMember] public bool SnapDrawingGrid { get; set; }
		[DataMember] public bool SnapObjects { get; set; }
		[DataMember] public bool SnapObjectsCentroid { get; set; }
		[DataMember] public bool SnapIntersection { get; set; }
		[DataMember] public bool SnappingGridEnabled { get; set; }
		[DataMember] public bool ObjectSnappingEnabled { get; set; }
	}

	[DataContract(Name = "StatusBarSettings", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	internal sealed class StatusBarSettings
	{
		[DataMember] public bool ShowCoordinates { get; set; }
		[DataMember] public int FloatingPointPrecision { get; set; }
		[DataMember] public int FootInchPrecision { get; set; }
	}
}
