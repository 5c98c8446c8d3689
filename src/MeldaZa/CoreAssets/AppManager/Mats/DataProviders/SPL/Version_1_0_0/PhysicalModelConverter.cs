/*
 * Translates a slab model between two object shapes, the storage entities and the PhysicalModel
 * types, in both directions through ToPhysicalModel and ToStorageModel. Each entry point first
 * builds the root from model info, the SI metric and US customary attribute sets and the solver
 * parameters. It then appends converted grid lines, shapes, slab definitions and nodes, then the
 * material, support and load definitions, and sets drafting settings last. Elements are converted
 * by mirrored pairs of private overloads that copy fields one by one and map enums through
 * switches that throw on unlisted values. Only the storage direction fills gaps: absent solver
 * parameters, empty drafting settings, a non-positive aspect ratio and an unaccepted
 * circle-segment count are replaced by defaults, the last drawn from the static Limits object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.ModelMapping;
using Drafting;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0
{
  #region PhysicalModelConverter

  /// <summary>
  /// Holds no instance state; every overload is chosen by the static type of its argument, so a new
  /// element type needs an overload in each direction for a model to come back unchanged after a
  /// round trip.
  /// </summary>
  internal static class PhysicalModelConverter
  {
    #region Static Fields

    /// <summary>
    /// Supplies the accepted circle-segment counts and the fallback count used when physical model
    /// info is converted to storage. Because this is a public, settable static field, assigning a
    /// different object changes that check for every later conversion in the process.
    /// </summary>
    public static IMatsLimits Limits = new MatsLimits();

    #endregion Static Fields

    #region Static Methods

    /// <summary>
    /// Builds a physical model from a storage model. No defaults are applied in this direction:
    /// solver parameters are copied exactly as stored, and null drafting settings come back as a
    /// newly constructed PhysicalModel.DraftingSettings rather than null. Collections keep input
    /// order, because Select preserves order and AddRange enumerates the query at once.
    /// </summary>
    public static PhysicalModel.MainPhysicalModel ToPhysicalModel(MainStorageModel storageModel)
    {
      // Both attribute sets are converted whatever the model's unit system is, so each one
      // survives the trip. storageModel.SolverParameters must be non-null here, because its fields
      // are read directly with no fallback.
      var mainModel = new PhysicalModel.MainPhysicalModel(MyConvert(storageModel.ModelInfo), MyConvert(storageModel.SIMetricModelAttributes), MyConvert(storageModel.USCustomaryModelAttributes), Convert(storageModel.SolverParameters));

      // Lists are appended to, not replaced. An ArgumentOutOfRangeException from any enum mapping,
      // for example an unknown NodeType on a node, is raised while AddRange enumerates, so the
      // method throws and returns no partial model.
      mainModel.GridLines.AddRange(storageModel.GridLines.Select(MyConvert));
      mainModel.Shapes.AddRange(storageModel.Shapes.Select(MyConvert));
      mainModel.SlabDefinitions.AddRange(storageModel.SlabDefinitions.Select(MyConvert));
      mainModel.Nodes.AddRange(storageModel.Nodes.Select(MyConvert));

      // Overload resolution picks the storage-to-physical ConvertDefinitions from the argument
      // types. Swapping the two arguments would select the reverse overload and copy the physical
      // model's still-empty definition lists into the storage model instead.
      ConvertDefinitions(storageModel, mainModel);

      // Drafting settings are set last. A null value in storage still yields a non-null object
      // with default-constructed parts.
      mainModel.DraftingSettings = Convert(storageModel.DraftingSettings);
      return mainModel;
    }

    /// <summary>
    /// Builds a storage model from a physical one and fills gaps along the way. Model info and both
    /// attribute sets are converted before anything else because GetSolverParameters needs the unit
    /// system and the matching attribute set when the physical model has no solver parameters. The
    /// drafting fallback further down needs the unit system as well.
    /// </summary>
    public static MainStorageModel ToStorageModel(PhysicalModel.MainPhysicalModel physicalModel)
    {
      // This conversion also resets NumberOfSegmentsInCircle to Limits.CircleSegments when the
      // incoming count is not in Limits.AvailableCircleSegments.
      var modelInfo = MyConvert(physicalModel.ModelInfo);
      var siMetricModelAttributes = MyConvert(physicalModel.SIMetricModelAttributes);
      var usCustomaryModelAttributes = MyConvert(physicalModel.USCustomaryModelAttributes);
      // The arguments are the converted storage values, not the physical ones, so any fallback
      // uses the storage unit system and storage attribute sets.
      var solverParameters = GetSolverParameters(physicalModel, modelInfo, siMetricModelAttributes, usCustomaryModelAttributes);

      var mainModel = new MainStorageModel(modelInfo, siMetricModelAttributes, usCustomaryModelAttributes, solverParameters);

      // Same order as in ToPhysicalModel, so a round trip keeps element order within each list.
      mainModel.GridLines.AddRange(physicalModel.GridLines.Select(MyConvert));
      mainModel.Shapes.AddRange(physicalModel.Shapes.Select(MyConvert));
      mainModel.SlabDefinitions.AddRange(physicalModel.SlabDefinitions.Select(MyConvert));
      mainModel.Nodes.AddRange(physicalModel.Nodes.Select(MyConvert));

      ConvertDefinitions(physicalModel, mainModel);

      // Settings count as empty when they are null or when any one of the four spacings is zero;
      // then the whole object is replaced by ModelFactory defaults for the unit system. Example:
      // spacings 0.5, 0.5, 0.25 and 0 give empty, so the stored flags such as GridEnabled are
      // discarded along with the spacings.
      var draftingSettings = IsDraftingSettingsEmpty(physicalModel.DraftingSettings) ? ModelFactory.CreateDraftingSettings(modelInfo.UnitSystem) : Convert(physicalModel.DraftingSettings);
      mainModel.DraftingSettings = draftingSettings;

      return mainModel;
    }

    #region Private Methods

    /// <summary>
    /// Compares each spacing with exactly zero, so a tiny positive spacing such as 1e-9 does not
    /// count as empty. Only the outer object is checked for null: DrawingGridSettings and
    /// SnappingSettings are dereferenced directly and must be non-null whenever the outer object
    /// is.
    /// </summary>
    private static bool IsDraftingSettingsEmpty(PhysicalModel.DraftingSettings draftingSettings)
    {
      return draftingSettings == null || draftingSettings.DrawingGridSettings.SpacingX == 0 || draftingSettings.DrawingGridSettings.SpacingY == 0 || draftingSettings.SnappingSettings.SnapSpacingX == 0 ||
        draftingSettings.SnappingSettings.SnapSpacingY == 0;
    }

    /// <summary>
    /// Converts each of the four sub-settings through its own overload. Each of those overloads
    /// returns a new default object for null input, so for a non-null input none of the result's
    /// four sub-settings is null.
    /// </summary>
    private static Mats.StorageModel.Entities.DraftingSettings Convert(PhysicalModel.DraftingSettings draftingSettings)
    {
      var retVal = new Mats.StorageModel.Entities.DraftingSettings();
      if (draftingSettings == null)
      {
        return retVal;
      }

      retVal.DrawingGridSettings = Convert(draftingSettings.DrawingGridSettings);
      retVal.DynamicInputSettings = Convert(draftingSettings.DynamicInputSettings);
      retVal.SnappingSettings = Convert(draftingSettings.SnappingSettings);
      retVal.StatusBarSettings = Convert(draftingSettings.StatusBarSettings);

      return retVal;
    }

    /// <summary>
    /// Copies the spacing flag, the enabled flag and both spacings; null input yields a default
    /// DrawingGridData instead of null.
    /// </summary>
    private static DrawingGridData Convert(PhysicalModel.DrawingGridSettings drawingGridSettings)
    {
      var retVal = new DrawingGridData();
      if (drawingGridSettings == null)
      {
        return retVal;
      }

      retVal.EqualXAndYSpacing = drawingGridSettings.EqualXAndYSpacing;
      retVal.GridEnabled = drawingGridSettings.GridEnabled;
      retVal.SpacingX = drawingGridSettings.SpacingX;
      retVal.SpacingY = drawingGridSettings.SpacingY;

      return retVal;
    }

    /// <summary>
    /// Copies the enabled flag, both display flags and Precision; null input yields a default
    /// DynamicInputData.
    /// </summary>
    private static DynamicInputData Convert(PhysicalModel.DynamicInputSettings dynamicInputSettings)
    {
      var retVal = new DynamicInputData();
      if (dynamicInputSettings == null)
      {
        return retVal;
      }

      retVal.Enabled = dynamicInputSettings.Enabled;
      retVal.ShowInputBoxes = dynamicInputSettings.ShowInputBoxes;
      retVal.ShowPrompt = dynamicInputSettings.ShowPrompt;
      retVal.Precision = dynamicInputSettings.Precision;

      return retVal;
    }

    /// <summary>
    /// Copies all ten snapping fields, including both snap spacings that IsDraftingSettingsEmpty
    /// inspects; null input yields a default SnapSettings.
    /// </summary>
    private static SnapSettings Convert(PhysicalModel.SnappingSettings snappingSettings)
    {
      var retVal = new SnapSettings();
      if (snappingSettings == null)
      {
        return retVal;
      }

      retVal.EqualXAndYSpacing = snappingSettings.EqualXAndYSpacing;
      retVal.ObjectSnappingEnabled = snappingSettings.ObjectSnappingEnabled;
      retVal.SnapDrawingGrid = snappingSettings.SnapDrawingGrid;
      retVal.SnapIntersection = snappingSettings.SnapIntersection;
      retVal.SnapObjects = snappingSettings.SnapObjects;
      retVal.SnapObjectsCentroid = snappingSettings.SnapObjectsCentroid;
      retVal.SnappingGridEnabled = snappingSettings.SnappingGridEnabled;
      retVal.SnapSpacingX = snappingSettings.SnapSpacingX;
      retVal.SnapSpacingY = snappingSettings.SnapSpacingY;
      retVal.SnapStructuralGrid = snappingSettings.SnapStructuralGrid;

      return retVal;
    }

    /// <summary>
    /// Copies both precisions and the coordinate flag; null input yields a default StatusBarData.
    /// </summary>
    private static StatusBarData Convert(PhysicalModel.StatusBarSettings statusBarSettings)
    {
      var retVal = new StatusBarData();
      if (statusBarSettings == null)
      {
        return retVal;
      }

      retVal.FloatingPointPrecision = statusBarSettings.FloatingPointPrecision;
      retVal.FootInchPrecision = statusBarSettings.FootInchPrecision;
      retVal.ShowCoordinates = statusBarSettings.ShowCoordinates;

      return retVal;
    }

    /// <summary>
    /// Mirror of the physical-to-storage drafting conversion: null input or null parts become
    /// default objects. It applies no emptiness check, so zero spacings pass through to the
    /// physical model unchanged.
    /// </summary>
    private static PhysicalModel.DraftingSettings Convert(Mats.StorageModel.Entities.DraftingSettings draftingSettings)
    {
      var retVal = new PhysicalModel.DraftingSettings();
      if (draftingSettings == null)
      {
        return retVal;
      }

      retVal.DrawingGridSettings = Convert(draftingSettings.DrawingGridSettings);
      retVal.DynamicInputSettings = Convert(draftingSettings.DynamicInputSettings);
      retVal.SnappingSettings = Convert(draftingSettings.SnappingSettings);
      retVal.StatusBarSettings = Convert(draftingSettings.StatusBarSettings);

      return retVal;
    }

    /// <summary>
    /// Copies the same four grid fields as the forward overload; null gives a default
    /// PhysicalModel.DrawingGridSettings.
    /// </summary>
    private static PhysicalModel.DrawingGridSettings Convert(DrawingGridData drawingGridSettings)
    {
      var retVal = new PhysicalModel.DrawingGridSettings();
      if (drawingGridSettings == null)
      {
        return retVal;
      }

      retVal.EqualXAndYSpacing = drawingGridSettings.EqualXAndYSpacing;
      retVal.GridEnabled = drawingGridSettings.GridEnabled;
      retVal.SpacingX = drawingGridSettings.SpacingX;
      retVal.SpacingY = drawingGridSettings.SpacingY;

      return retVal;
    }

    /// <summary>
    /// Copies the four dynamic-input fields; null gives a default
    /// PhysicalModel.DynamicInputSettings.
    /// </summary>
    private static PhysicalModel.DynamicInputSettings Convert(DynamicInputData dynamicInputSettings)
    {
      var retVal = new PhysicalModel.DynamicInputSettings();
      if (dynamicInputSettings == null)
      {
        return retVal;
      }

      retVal.Enabled = dynamicInputSettings.Enabled;
      retVal.ShowInputBoxes = dynamicInputSettings.ShowInputBoxes;
      retVal.ShowPrompt = dynamicInputSettings.ShowPrompt;
      retVal.Precision = dynamicInputSettings.Precision;

      return retVal;
    }

    /// <summary>
    /// Copies the ten snapping fields one to one; null gives a default
    /// PhysicalModel.SnappingSettings.
    /// </summary>
    private static PhysicalModel.SnappingSettings Convert(SnapSettings snappingSettings)
    {
      var retVal = new PhysicalModel.SnappingSettings();
      if (snappingSettings == null)
      {
        return retVal;
      }

      retVal.EqualXAndYSpacing = snappingSettings.EqualXAndYSpacing;
      retVal.ObjectSnappingEnabled = snappingSettings.ObjectSnappingEnabled;
      retVal.SnapDrawingGrid = snappingSettings.SnapDrawingGrid;
      retVal.SnapIntersection = snappingSettings.SnapIntersection;
      retVal.SnapObjects = snappingSettings.SnapObjects;
      retVal.SnapObjectsCentroid = snappingSettings.SnapObjectsCentroid;
      retVal.SnappingGridEnabled = snappingSettings.SnappingGridEnabled;
      retVal.SnapSpacingX = snappingSettings.SnapSpacingX;
      retVal.SnapSpacingY = snappingSettings.SnapSpacingY;
      retVal.SnapStructuralGrid = snappingSettings.SnapStructuralGrid;

      return retVal;
    }

    /// <summary>
    /// Copies the three status-bar fields; null gives a default PhysicalModel.StatusBarSettings.
    /// </summary>
    private static PhysicalModel.StatusBarSettings Convert(StatusBarData statusBarSettings)
    {
      var retVal = new PhysicalModel.StatusBarSettings();
      if (statusBarSettings == null)
      {
        return retVal;
      }

      retVal.FloatingPointPrecision = statusBarSettings.FloatingPointPrecision;
      retVal.FootInchPrecision = statusBarSettings.FootInchPrecision;
      retVal.ShowCoordinates = statusBarSettings.ShowCoordinates;

      return retVal;
    }

    /// <summary>
    /// Returns storage solver parameters either converted from the physical model or built fresh.
    /// Example: with UnitSystem.USCustomary and null physical parameters, ModelFactory supplies the
    /// US customary defaults, which are then passed to the unit converter together with the US
    /// customary attribute set, while the SI set is left unused.
    /// </summary>
    private static SolverParameters GetSolverParameters(PhysicalModel.MainPhysicalModel physicalModel, ModelInfo modelInfo, ModelAttributes siMetricModelAttributes, ModelAttributes usCustomaryModelAttributes)
    {
      SolverParameters retVal;
      // Only a non-null physical object is converted; the default path is taken solely when the
      // physical model carries none.
      if (physicalModel.SolverParameters != null)
      {
        retVal = Convert(physicalModel.SolverParameters);
      }
      else
      {
        // Picks the attribute set that belongs to the model's own unit system; any value other
        // than SIMetric falls to the US customary set.
        var modelAttributes = modelInfo.UnitSystem == UnitSystem.SIMetric ? siMetricModelAttributes : usCustomaryModelAttributes;

        retVal = ModelFactory.CreateSolverParameters(modelInfo.UnitSystem);
        // Called for its effect on retVal; nothing it returns is kept, so the defaults are changed
        // only through that object.
        MatsProjectUnitsConverter.ConvertSolverParameters(retVal, modelInfo.UnitSystem, modelAttributes);
      }

      return retVal;
    }

    /// <summary>
    /// Copies every solver field as stored, without the aspect-ratio fallback of the reverse
    /// overload, so a stored 0 arrives in the physical model as 0. The reinforcement-basis enum is
    /// cast by numeric value, and C# does not check that the result names a member of the target
    /// enum.
    /// </summary>
    private static PhysicalModel.SolverParameters Convert(SolverParameters solverParameters)
    {
      var retVal = new PhysicalModel.SolverParameters
      {
        MaximumAllowedServiceDisplacement = solverParameters.MaximumAllowedServiceDisplacement, MaximumNumberOfIterations = solverParameters.MaximumNumberOfIterations,
        MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles = solverParameters.MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles,
        MinimumRatioOfSoilContactAreaInitialSoilSupportedArea = solverParameters.MinimumRatioOfSoilContactAreaInitialSoilSupportedArea,
        MatUpliftOccursForPositiveNodalDisplacementExceeding = solverParameters.MatUpliftOccursForPositiveNodalDisplacementExceeding,
        ComputeRequiredReinforcementBasedOn = (PhysicalModel.ComputeRequiredReinforcementBasedOn) solverParameters.ComputeRequiredReinforcementBasedOn, MaximumMeshSize = solverParameters.MaximumMeshSize,
        MaxAllowedAspectRatio = solverParameters.MaxAllowedAspectRatio
      };

      return retVal;
    }

    /// <summary>
    /// The input must be non-null; GetSolverParameters checks this before calling. Apart from the
    /// aspect ratio, fields are copied unchanged, and the reinforcement-basis enum is cast by
    /// numeric value.
    /// </summary>
    private static SolverParameters Convert(PhysicalModel.SolverParameters solverParameters)
    {
      // A ratio of zero or below becomes 10. Example: 0 gives 10, -2 gives 10, and 4.5 stays 4.5.
      var maxAllowedAspectRatio = solverParameters.MaxAllowedAspectRatio > 0 ? solverParameters.MaxAllowedAspectRatio : 10d;
      var retVal = new SolverParameters
      {
        MaximumAllowedServiceDisplacement = solverParameters.MaximumAllowedServiceDisplacement, MaximumNumberOfIterations = solverParameters.MaximumNumberOfIterations,
        MatUpliftOccursForPositiveNodalDisplacementExceeding = solverParameters.MatUpliftOccursForPositiveNodalDisplacementExceeding,
        MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles = solverParameters.MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles,
        MinimumRatioOfSoilContactAreaInitialSoilSupportedArea = solverParameters.MinimumRatioOfSoilContactAreaInitialSoilSupportedArea,
        ComputeRequiredReinforcementBasedOn = (Mats.StorageModel.Entities.ComputeRequiredReinforcementBasedOn) solverParameters.ComputeRequiredReinforcementBasedOn, MaximumMeshSize = solverParameters.MaximumMeshSize,
        MaxAllowedAspectRatio = maxAllowedAspectRatio
      };

      return retVal;
    }

    /// <summary>
    /// Appends the nine definition lists in a fixed order, then the load cases and combinations.
    /// Each element goes through the matching storage-to-physical overload, and enum fields inside
    /// pile, column, slaved-node and restraint definitions throw on unlisted values.
    /// </summary>
    private static void ConvertDefinitions(MainStorageModel storageModel, PhysicalModel.MainPhysicalModel mainModel)
    {
      mainModel.SoilDefinitions.AddRange(storageModel.SoilDefinitions.Select(MyConvert));
      mainModel.ConcreteDefinitions.AddRange(storageModel.ConcreteDefinitions.Select(MyConvert));
      mainModel.ReinforcementDefinitions.AddRange(storageModel.ReinforcementDefinitions.Select(MyConvert));
      mainModel.DesignParametersDefinitions.AddRange(storageModel.DesignParametersDefinitions.Select(MyConvert));
      mainModel.ColumnDefinitions.AddRange(storageModel.ColumnDefinitions.Select(MyConvert));
      mainModel.NodalSpringDefinitions.AddRange(storageModel.NodalSpringDefinitions.Select(MyConvert));
      mainModel.SlavedNodeDefinitions.AddRange(storageModel.SlavedNodeDefinitions.Select(MyConvert));
      mainModel.PileDefinitions.AddRange(storageModel.PileDefinitions.Select(MyConvert));
      mainModel.RestraintDefinitions.AddRange(storageModel.RestraintDefinitions.Select(MyConvert));

      ConvertLoadDefinitions(storageModel, mainModel);
    }

    /// <summary>
    /// Builds load cases and combinations through target-type constructors that take the source
    /// object, so the field mapping for these lives in those constructors. Service and ultimate
    /// combinations share one target type but stay in separate lists.
    /// </summary>
    private static void ConvertLoadDefinitions(MainStorageModel storageModel, PhysicalModel.MainPhysicalModel mainModel)
    {
      mainModel.LoadCaseDefinitions.AddRange(storageModel.LoadCaseDefinitions.Select(loadCaseDefinition => new PhysicalModel.LoadCaseDefinition(loadCaseDefinition)));
      mainModel.ServiceLoadCombinationDefinitions.AddRange(storageModel.ServiceLoadCombinationDefinitions.Select(loadCombinationDefinition => new PhysicalModel.LoadCombinationDefinition(loadCombinationDefinition)));
      mainModel.UltimateLoadCombinationDefinitions.AddRange(storageModel.UltimateLoadCombinationDefinitions.Select(loadCombinationDefinition => new PhysicalModel.LoadCombinationDefinition(loadCombinationDefinition)));
    }

    /// <summary>
    /// Copies unit name and precision through an object initializer; the reverse overload passes
    /// the same two values to a constructor instead.
    /// </summary>
    private static PhysicalModel.AttributeData MyConvert(AttributeData attributeData)
    {
      return new PhysicalModel.AttributeData
      {
        UnitName = attributeData.UnitName, Precision = attributeData.Precision
      };
    }

    /// <summary>
    /// Converts each named attribute through the AttributeData overload. Any attribute not listed
    /// in this initializer is left at the physical type's default, so a new attribute must be added
    /// here and in the reverse overload.
    /// </summary>
    private static PhysicalModel.ModelAttributes MyConvert(ModelAttributes modelAttributes)
    {
      return new PhysicalModel.ModelAttributes
      {
        GeometryAngle = MyConvert(modelAttributes.GeometryAngle), GeometryDimension = MyConvert(modelAttributes.GeometryDimension), SlabThickness = MyConvert(modelAttributes.SlabThickness),
        SlabOffset = MyConvert(modelAttributes.SlabOffset), SoilSubgradeModulus = MyConvert(modelAttributes.SoilSubgradeModulus), SoilAllowablePressure = MyConvert(modelAttributes.SoilAllowablePressure),
        ConcreteCompressiveStrength = MyConvert(modelAttributes.ConcreteCompressiveStrength), ConcreteDensityAndUnitWeight = MyConvert(modelAttributes.ConcreteDensityAndUnitWeight),
        ConcreteYoungsModulus = MyConvert(modelAttributes.ConcreteYoungsModulus), ConcretePoissonRatio = MyConvert(modelAttributes.ConcretePoissonRatio),
        DesignParametersTopLayerX = MyConvert(modelAttributes.DesignParametersTopLayerX), DesignParametersTopLayerY = MyConvert(modelAttributes.DesignParametersTopLayerY),
        DesignParametersBottomLayerX = MyConvert(modelAttributes.DesignParametersBottomLayerX), DesignParametersBottomLayerY = MyConvert(modelAttributes.DesignParametersBottomLayerY),
        DesignParametersReinforcementAngle = MyConvert(modelAttributes.DesignParametersReinforcementAngle), DesignParametersReinforcementRatio = MyConvert(modelAttributes.DesignParametersReinforcementRatio),
        LoadsSurfaceWz = MyConvert(modelAttributes.LoadsSurfaceWz), LoadsLineWz = MyConvert(modelAttributes.LoadsLineWz), LoadsConcentratedPz = MyConvert(modelAttributes.LoadsConcentratedPz),
        LoadsConcentratedMx = MyConvert(modelAttributes.LoadsConcentratedMx), LoadsConcentratedMy = MyConvert(modelAttributes.LoadsConcentratedMy),
        ReinforcementYieldStrength = MyConvert(modelAttributes.ReinforcementYieldStrength), ReinforcementYoungsModulus = MyConvert(modelAttributes.ReinforcementYoungsModulus),
        NodalSpringsSpringConstant = MyConvert(modelAttributes.NodalSpringsSpringConstant), ColumnXDim = MyConvert(modelAttributes.ColumnXDim), ColumnYDim = MyConvert(modelAttributes.ColumnYDim),
        PilesDimensions = MyConvert(modelAttributes.PilesDimensions), PilesEmbedment = MyConvert(modelAttributes.PilesEmbedment), PilesSpringConstant = MyConvert(modelAttributes.PilesSpringConstant),
        PilesLength = MyConvert(modelAttributes.PilesLength), PilesYoungModulus = MyConvert(modelAttributes.PilesYoungModulus), DisplacementTranslation = MyConvert(modelAttributes.DisplacementTranslation),
        DisplacementRotation = MyConvert(modelAttributes.DisplacementRotation), StrainNormalStrain = MyConvert(modelAttributes.StrainNormalStrain), StrainShearStrain = MyConvert(modelAttributes.StrainShearStrain),
        ReactionForce = MyConvert(modelAttributes.ReactionForce), ReactionMoment = MyConvert(modelAttributes.ReactionMoment), InternalForceForce = MyConvert(modelAttributes.InternalForceForce),
        InternalForceMoment = MyConvert(modelAttributes.InternalForceMoment), InternalForceIntensityForcePerLength = MyConvert(modelAttributes.InternalForceIntensityForcePerLength),
        InternalForceIntensityMomentPerLength = MyConvert(modelAttributes.InternalForceIntensityMomentPerLength), StressNormalStress = MyConvert(modelAttributes.StressNormalStress),
        StressShearStrain = MyConvert(modelAttributes.StressShearStrain), ReinforcementArea = MyConvert(modelAttributes.ReinforcementArea), ReinforcementAreaPerLength = MyConvert(modelAttributes.ReinforcementAreaPerLength),
        LoadCaseCoefficient = MyConvert(modelAttributes.LoadCaseCoefficient)
      };
    }

    /// <summary>
    /// The constructor receives location, node type, labels, ColumnId, the converted loads, the
    /// slaved nodes unchanged and the converted restraints. The initializer runs after the
    /// constructor, so Id, PileId and ColumnId end up holding the storage values. Loads and
    /// restraints are passed as Select queries, so their conversion runs whenever those sequences
    /// are enumerated.
    /// </summary>
    private static PhysicalModel.Node MyConvert(Node node)
    {
      return new PhysicalModel.Node(MyConvert(node.Location), MyConvert(node.NodeType), node.ColumnLabel, node.ColumnId, node.PileLabel, node.NodalSpringLabel,
        node.ConcentratedLoads.Select(MyConvert), node.SlavedNodes, node.Restraints.Select(MyConvert))
      {
        Id = node.Id, PileId = node.PileId, ColumnId = node.ColumnId
      };
    }

    /// <summary>
    /// Storage LoadCase becomes LoadCaseLabel; Pz, Mx and My are copied as they are.
    /// </summary>
    private static PhysicalModel.PointLoadAssignmentPM MyConvert(PointLoadAssignment pointLoadAssignment)
    {
      return new PhysicalModel.PointLoadAssignmentPM
      {
        LoadCaseLabel = pointLoadAssignment.LoadCase, Mx = pointLoadAssignment.Mx, My = pointLoadAssignment.My, Pz = pointLoadAssignment.Pz
      };
    }

    /// <summary>
    /// Maps only Free and Shape; any other value throws ArgumentOutOfRangeException, which ends the
    /// whole model conversion.
    /// </summary>
    private static PhysicalModel.NodeType MyConvert(NodeType nodeType)
    {
      switch (nodeType)
      {
        case NodeType.Free:
          return PhysicalModel.NodeType.Free;
        case NodeType.Shape:
          return PhysicalModel.NodeType.Shape;
        default:
          throw new ArgumentOutOfRangeException(nameof(nodeType));
      }
    }

    /// <summary>
    /// Storage SIMetric corresponds to physical Metric, and USCustomary keeps its name; any other
    /// value throws.
    /// </summary>
    private static PhysicalModel.UnitSystem MyConvert(UnitSystem unitSystem)
    {
      switch (unitSystem)
      {
        case UnitSystem.SIMetric:
          return PhysicalModel.UnitSystem.Metric;
        case UnitSystem.USCustomary:
          return PhysicalModel.UnitSystem.USCustomary;
        default:
          throw new ArgumentOutOfRangeException(nameof(unitSystem));
      }
    }

    /// <summary>
    /// Maps eight design codes by identical names rather than by numeric value, so the two enums
    /// may order their members differently. A code added to only one enum throws here or in the
    /// reverse switch.
    /// </summary>
    private static PhysicalModel.DesignCodeId MyConvert(Mats.Core.DesignCodeId designCode)
    {
      switch (designCode)
      {
        case Mats.Core.DesignCodeId.ACI31802:
          return PhysicalModel.DesignCodeId.ACI31802;
        case Mats.Core.DesignCodeId.ACI31805:
          return PhysicalModel.DesignCodeId.ACI31805;
        case Mats.Core.DesignCodeId.ACI31808:
          return PhysicalModel.DesignCodeId.ACI31808;
        case Mats.Core.DesignCodeId.ACI31811:
          return PhysicalModel.DesignCodeId.ACI31811;
        case Mats.Core.DesignCodeId.CSAA23394:
          return PhysicalModel.DesignCodeId.CSAA23394;
        case Mats.Core.DesignCodeId.CSAA23304:
          return PhysicalModel.DesignCodeId.CSAA23304;
        case Mats.Core.DesignCodeId.CSAA23314:
          return PhysicalModel.DesignCodeId.CSAA23314;
        case Mats.Core.DesignCodeId.ACI31814:
          return PhysicalModel.DesignCodeId.ACI31814;
        default:
          throw new ArgumentOutOfRangeException(nameof(designCode));
      }
    }

    /// <summary>
    /// Copies X and Y into a new physical point.
    /// </summary>
    private static PhysicalModel.Point MyConvert(Point point)
    {
      return new PhysicalModel.Point(point.X, point.Y);
    }

    /// <summary>
    /// Copies the workspace bounds, labels, description and edge extensions, and maps the unit
    /// system and design code. Unlike the reverse overload, NumberOfSegmentsInCircle is copied
    /// without checking it against Limits.
    /// </summary>
    private static PhysicalModel.ModelInfo MyConvert(ModelInfo modelInfo)
    {
      return new PhysicalModel.ModelInfo()
      {
        LeftWorkspaceBound = modelInfo.LeftWorkspaceBound, RightWorkspaceBound = modelInfo.RightWorkspaceBound, BottomWorkspaceBound = modelInfo.BottomWorkspaceBound,
        TopWorkspaceBound = modelInfo.TopWorkspaceBound, UnitSystem = MyConvert(modelInfo.UnitSystem), DesignCode = MyConvert(modelInfo.DesignCode), UserDateTime = modelInfo.UserDateTime,
        ProjectDescription = modelInfo.ProjectDescription, VerticalLabelOrderAndType = modelInfo.VerticalLabelOrderAndType, HorizontalLabelOrderAndType = modelInfo.HorizontalLabelOrderAndType,
        NumberOfSegmentsInCircle = modelInfo.NumberOfSegmentsInCircle, EdgeExtensionVertical = modelInfo.EdgeExtensionVertical, EdgeExtensionHorizontal = modelInfo.EdgeExtensionHorizontal
      };
    }

    /// <summary>
    /// Points are passed as a Select query; the opening flag is copied, and the polygon type goes
    /// through the mapping in which Polygon becomes Undefined.
    /// </summary>
    private static PhysicalModel.PolygonGeometry MyConvert(PolygonGeometry polygonGeometry)
    {
      return new PhysicalModel.PolygonGeometry(polygonGeometry.Points.Select(MyConvert), polygonGeometry.IsOpening, MyConvert(polygonGeometry.PolygonType));
    }

    /// <summary>
    /// Surface loads are materialized with ToList before construction, while polygons are handed
    /// over as a query. RectStartPoint and CircleCenter are nullable here: null stays null,
    /// otherwise the contained value is converted.
    /// </summary>
    private static PhysicalModel.Shape MyConvert(Shape shape)
    {
      var surfaceLoadAssignments = shape.SurfaceLoads.Select(MyConvert).ToList();
      var retVal = new PhysicalModel.Shape(shape.Polygons.Select(MyConvert), shape.SlabLabel, shape.SlabId, shape.SlabOrder, surfaceLoadAssignments)
      {
        PolygonType = MyConvert(shape.PolygonType), RectStartPoint = shape.RectStartPoint == null ? null : MyConvert(shape.RectStartPoint.Value), RectWidth = shape.RectWidth, RectHeight = shape.RectHeight,
        CircleCenter = shape.CircleCenter == null ? null : MyConvert(shape.CircleCenter.Value), CircleRadius = shape.CircleRadius
      };

      return retVal;
    }

    /// <summary>
    /// Storage LoadCase becomes LoadCaseLabel, and Wz is copied.
    /// </summary>
    private static PhysicalModel.SurfaceLoadAssignmentPM MyConvert(SurfaceLoadAssignment surfaceLoadAssignment)
    {
      return new PhysicalModel.SurfaceLoadAssignmentPM
      {
        LoadCaseLabel = surfaceLoadAssignment.LoadCase, Wz = surfaceLoadAssignment.Wz
      };
    }

    /// <summary>
    /// Soil, Concrete, Reinforcement and DesignParameters are passed to the constructor
    /// unconverted, together with label, thickness, offset and the default flag.
    /// </summary>
    private static PhysicalModel.SlabDefinition MyConvert(StorageModel.Entities.SlabDefinition slabDefinition)
    {
      return new PhysicalModel.SlabDefinition(slabDefinition.Label, slabDefinition.Thickness, slabDefinition.Offset, slabDefinition.IsDefault, slabDefinition.Soil, slabDefinition.Concrete, slabDefinition.Reinforcement,
        slabDefinition.DesignParameters);
    }

    /// <summary>
    /// Passes the four fields to a constructor here, while the reverse direction relies on a
    /// storage GridLine constructor that takes the whole physical grid line.
    /// </summary>
    private static PhysicalModel.GridLine MyConvert(StorageModel.Entities.GridLine gridLine)
    {
      return new PhysicalModel.GridLine(gridLine.Location, gridLine.Spacing, gridLine.Label, gridLine.IsHorizontal);
    }

    /// <summary>
    /// Copies label, subgrade modulus, allowable pressure and the default flag.
    /// </summary>
    private static PhysicalModel.SoilDefinition MyConvert(StorageModel.Entities.SoilDefinition soilDefinition)
    {
      return new PhysicalModel.SoilDefinition(soilDefinition.Label, soilDefinition.SubgradeModulus, soilDefinition.AllowablePressure, soilDefinition.IsDefault);
    }

    /// <summary>
    /// Copies the seven concrete fields in constructor order, including IsPrecast.
    /// </summary>
    private static PhysicalModel.ConcreteDefinition MyConvert(StorageModel.Entities.ConcreteDefinition concreteDefinition)
    {
      return new PhysicalModel.ConcreteDefinition(concreteDefinition.Label, concreteDefinition.CompressiveStrength, concreteDefinition.DensityAndUnitWeight, concreteDefinition.YoungModulus, concreteDefinition.PoissonRatio,
        concreteDefinition.IsPrecast, concreteDefinition.IsDefault);
    }

    /// <summary>
    /// Copies label, yield strength, Young modulus and the default flag.
    /// </summary>
    private static PhysicalModel.ReinforcementDefinition MyConvert(StorageModel.Entities.ReinforcementDefinition reinforcementDefinition)
    {
      return new PhysicalModel.ReinforcementDefinition(reinforcementDefinition.Label, reinforcementDefinition.YieldStrength, reinforcementDefinition.YoungModulus, reinforcementDefinition.IsDefault);
    }

    /// <summary>
    /// Copies the ratio and the four layer values in constructor order: top X, top Y, bottom X,
    /// bottom Y.
    /// </summary>
    private static PhysicalModel.DesignParametersDefinition MyConvert(StorageModel.Entities.DesignParametersDefinition designParametersDefinition)
    {
      return new PhysicalModel.DesignParametersDefinition(designParametersDefinition.Label, designParametersDefinition.Ratio, designParametersDefinition.TopLayerX, designParametersDefinition.TopLayerY,
        designParametersDefinition.BottomLayerX, designParametersDefinition.BottomLayerY, designParametersDefinition.IsDefault);
    }

    /// <summary>
    /// The column type goes through the switch that throws on anything other than Round or
    /// Rectangle.
    /// </summary>
    private static PhysicalModel.ColumnDefinition MyConvert(StorageModel.Entities.ColumnDefinition columnDefinition)
    {
      return new PhysicalModel.ColumnDefinition(columnDefinition.Label, MyConvert(columnDefinition.Type), columnDefinition.XDimension, columnDefinition.YDimension, columnDefinition.IsDefault);
    }

    /// <summary>
    /// Copies label, spring constant and the default flag.
    /// </summary>
    private static PhysicalModel.NodalSpringDefinition MyConvert(StorageModel.Entities.NodalSpringDefinition nodalSpringDefinition)
    {
      return new PhysicalModel.NodalSpringDefinition(nodalSpringDefinition.Label, nodalSpringDefinition.SpringConstant, nodalSpringDefinition.IsDefault);
    }

    private static PhysicalModel.SlavedNodeDefinition MyConvert(StorageModel.Entities.SlavedNodeDefinition slavedNodeDefinition)
    {
      // The storage Slave value is mapped through the DegreeOfFreedom switch into the physical
      // definition.
      return new PhysicalModel.SlavedNodeDefinition(slavedNodeDefinition.Label, MyConvert(slavedNodeDefinition.Slave), slavedNodeDefinition.IsDefault);
    }

    /// <summary>
    /// Label and IsDefault go through the constructor and the rest through the initializer, which
    /// runs afterwards. Type and PileMaterial are mapped by enum switches that throw on unlisted
    /// values, and Soil is passed through unconverted.
    /// </summary>
    private static PhysicalModel.PileDefinition MyConvert(StorageModel.Entities.PileDefinition pileDefinition)
    {
      return new PhysicalModel.PileDefinition(pileDefinition.Label, pileDefinition.IsDefault)
      {
        Type = MyConvert(pileDefinition.Type), DimensionA = pileDefinition.DimensionA, DimensionB = pileDefinition.DimensionB, DimensionC = pileDefinition.DimensionC, DimensionD = pileDefinition.DimensionD,
        Length = pileDefinition.Length, Embedment = pileDefinition.Embedment, SpringConstant = pileDefinition.SpringConstant, PileMaterial = MyConvert(pileDefinition.PileMaterial), YoungModulus = pileDefinition.YoungModulus,
        Soil = pileDefinition.Soil, IsSpringAutoCalculated = pileDefinition.IsSpringAutoCalculated
      };
    }

    /// <summary>
    /// The restraint type is mapped by name, and only DZ, RX and RY are accepted.
    /// </summary>
    private static PhysicalModel.RestraintDefinition MyConvert(StorageModel.Entities.RestraintDefinition restraintDefinition)
    {
      return new PhysicalModel.RestraintDefinition(restraintDefinition.Label, MyConvert(restraintDefinition.RestraintType), restraintDefinition.IsDefault);
    }

    /// <summary>
    /// Accepts DZ, RX and RY only; any other value throws.
    /// </summary>
    private static PhysicalModel.DegreeOfFreedom MyConvert(DegreeOfFreedom degreeOfFreedom)
    {
      switch (degreeOfFreedom)
      {
        case DegreeOfFreedom.DZ:
          return PhysicalModel.DegreeOfFreedom.DZ;
        case DegreeOfFreedom.RX:
          return PhysicalModel.DegreeOfFreedom.RX;
        case DegreeOfFreedom.RY:
          return PhysicalModel.DegreeOfFreedom.RY;
        default:
          throw new ArgumentOutOfRangeException(nameof(degreeOfFreedom));
      }
    }

    /// <summary>
    /// Round and Rectangle map by name; any other value throws.
    /// </summary>
    private static PhysicalModel.ColumnType MyConvert(ColumnType columnType)
    {
      switch (columnType)
      {
        case ColumnType.Round:
          return PhysicalModel.ColumnType.Round;
        case ColumnType.Rectangle:
          return PhysicalModel.ColumnType.Rectangle;
        default:
          throw new ArgumentOutOfRangeException(nameof(columnType));
      }
    }

    /// <summary>
    /// Maps five pile shapes by name; any other value throws.
    /// </summary>
    private static PhysicalModel.PileType MyConvert(StorageModel.Entities.PileType pileType)
    {
      switch (pileType)
      {
        case StorageModel.Entities.PileType.Round:
          return PhysicalModel.PileType.Round;
        case StorageModel.Entities.PileType.Square:
          return PhysicalModel.PileType.Square;
        case StorageModel.Entities.PileType.Rectangular:
          return PhysicalModel.PileType.Rectangular;
        case StorageModel.Entities.PileType.HType1:
          return PhysicalModel.PileType.HType1;
        case StorageModel.Entities.PileType.HType2:
          return PhysicalModel.PileType.HType2;
        default:
          throw new ArgumentOutOfRangeException(nameof(pileType));
      }
    }

    /// <summary>
    /// Concrete, Steel and Precast map by name; any other value throws.
    /// </summary>
    private static PhysicalModel.PileMaterialType MyConvert(PileMaterialType pileMaterialType)
    {
      switch (pileMaterialType)
      {
        case PileMaterialType.Concrete:
          return PhysicalModel.PileMaterialType.Concrete;
        case PileMaterialType.Steel:
          return PhysicalModel.PileMaterialType.Steel;
        case PileMaterialType.Precast:
          return PhysicalModel.PileMaterialType.Precast;
        default:
          throw new ArgumentOutOfRangeException(nameof(pileMaterialType));
      }
    }

    /// <summary>
    /// Storage Polygon corresponds to physical Undefined, so a round trip turns Undefined into
    /// Polygon and back into Undefined; Circle and Rectangle keep their names.
    /// </summary>
    private static PhysicalModel.PolygonType MyConvert(StorageModel.Entities.PolygonType polygonType)
    {
      switch (polygonType)
      {
        case StorageModel.Entities.PolygonType.Polygon:
          return PhysicalModel.PolygonType.Undefined;
        case StorageModel.Entities.PolygonType.Circle:
          return PhysicalModel.PolygonType.Circle;
        case StorageModel.Entities.PolygonType.Rectangle:
          return PhysicalModel.PolygonType.Rectangle;
        default:
          throw new ArgumentOutOfRangeException(nameof(polygonType));
      }
    }

    /// <summary>
    /// DZ, RX and RY map by name; any other value throws.
    /// </summary>
    private static PhysicalModel.RestraintType MyConvert(RestraintType restraintType)
    {
      switch (restraintType)
      {
        case RestraintType.DZ:
          return PhysicalModel.RestraintType.DZ;
        case RestraintType.RX:
          return PhysicalModel.RestraintType.RX;
        case RestraintType.RY:
          return PhysicalModel.RestraintType.RY;
        default:
          throw new ArgumentOutOfRangeException(nameof(restraintType));
      }
    }

    /// <summary>
    /// Physical-to-storage counterpart of the definition copy: it appends the same nine lists in
    /// the same order, so a round trip keeps definition order.
    /// </summary>
    private static void ConvertDefinitions(PhysicalModel.MainPhysicalModel physicalModel, MainStorageModel mainModel)
    {
      mainModel.SoilDefinitions.AddRange(physicalModel.SoilDefinitions.Select(MyConvert));
      mainModel.ConcreteDefinitions.AddRange(physicalModel.ConcreteDefinitions.Select(MyConvert));
      mainModel.ReinforcementDefinitions.AddRange(physicalModel.ReinforcementDefinitions.Select(MyConvert));
      mainModel.DesignParametersDefinitions.AddRange(physicalModel.DesignParametersDefinitions.Select(MyConvert));
      mainModel.ColumnDefinitions.AddRange(physicalModel.ColumnDefinitions.Select(MyConvert));
      mainModel.NodalSpringDefinitions.AddRange(physicalModel.NodalSpringDefinitions.Select(MyConvert));
      mainModel.SlavedNodeDefinitions.AddRange(physicalModel.SlavedNodeDefinitions.Select(MyConvert));
      mainModel.PileDefinitions.AddRange(physicalModel.PileDefinitions.Select(MyConvert));
      mainModel.RestraintDefinitions.AddRange(physicalModel.RestraintDefinitions.Select(MyConvert));

      ConvertLoadDefinitions(physicalModel, mainModel);
    }

    /// <summary>
    /// Uses storage-side constructors that take the physical objects, leaving the field mapping to
    /// those constructors.
    /// </summary>
    private static void ConvertLoadDefinitions(PhysicalModel.MainPhysicalModel physicalModel, MainStorageModel mainModel)
    {
      mainModel.LoadCaseDefinitions.AddRange(physicalModel.LoadCaseDefinitions.Select(loadCaseDefinition => new LoadCaseDefinition(loadCaseDefinition)));
      mainModel.ServiceLoadCombinationDefinitions.AddRange(physicalModel.ServiceLoadCombinationDefinitions.Select(loadCombinationDefinition => new LoadCombinationDefinition(loadCombinationDefinition)));
      mainModel.UltimateLoadCombinationDefinitions.AddRange(physicalModel.UltimateLoadCombinationDefinitions.Select(loadCombinationDefinition => new LoadCombinationDefinition(loadCombinationDefinition)));
    }

    /// <summary>
    /// Mirror of the storage-to-physical attribute conversion; any attribute missing from this list
    /// stays at the storage type's default.
    /// </summary>
    private static ModelAttributes MyConvert(PhysicalModel.ModelAttributes modelAttributes)
    {
      return new ModelAttributes
      {
        GeometryAngle = MyConvert(modelAttributes.GeometryAngle), GeometryDimension = MyConvert(modelAttributes.GeometryDimension), SlabThickness = MyConvert(modelAttributes.SlabThickness),
        SlabOffset = MyConvert(modelAttributes.SlabOffset), SoilSubgradeModulus = MyConvert(modelAttributes.SoilSubgradeModulus), SoilAllowablePressure = MyConvert(modelAttributes.SoilAllowablePressure),
        ConcreteCompressiveStrength = MyConvert(modelAttributes.ConcreteCompressiveStrength), ConcreteDensityAndUnitWeight = MyConvert(modelAttributes.ConcreteDensityAndUnitWeight),
        ConcreteYoungsModulus = MyConvert(modelAttributes.ConcreteYoungsModulus), ConcretePoissonRatio = MyConvert(modelAttributes.ConcretePoissonRatio),
        DesignParametersTopLayerX = MyConvert(modelAttributes.DesignParametersTopLayerX), DesignParametersTopLayerY = MyConvert(modelAttributes.DesignParametersTopLayerY),
        DesignParametersBottomLayerX = MyConvert(modelAttributes.DesignParametersBottomLayerX), DesignParametersBottomLayerY = MyConvert(modelAttributes.DesignParametersBottomLayerY),
        DesignParametersReinforcementAngle = MyConvert(modelAttributes.DesignParametersReinforcementAngle), DesignParametersReinforcementRatio = MyConvert(modelAttributes.DesignParametersReinforcementRatio),
        LoadsSurfaceWz = MyConvert(modelAttributes.LoadsSurfaceWz), LoadsLineWz = MyConvert(modelAttributes.LoadsLineWz), LoadsConcentratedPz = MyConvert(modelAttributes.LoadsConcentratedPz),
        LoadsConcentratedMx = MyConvert(modelAttributes.LoadsConcentratedMx), LoadsConcentratedMy = MyConvert(modelAttributes.LoadsConcentratedMy),
        ReinforcementYieldStrength = MyConvert(modelAttributes.ReinforcementYieldStrength), ReinforcementYoungsModulus = MyConvert(modelAttributes.ReinforcementYoungsModulus),
        NodalSpringsSpringConstant = MyConvert(modelAttributes.NodalSpringsSpringConstant), ColumnXDim = MyConvert(modelAttributes.ColumnXDim), ColumnYDim = MyConvert(modelAttributes.ColumnYDim),
        PilesDimensions = MyConvert(modelAttributes.PilesDimensions), PilesEmbedment = MyConvert(modelAttributes.PilesEmbedment), PilesSpringConstant = MyConvert(modelAttributes.PilesSpringConstant),
        PilesLength = MyConvert(modelAttributes.PilesLength), PilesYoungModulus = MyConvert(modelAttributes.PilesYoungModulus), DisplacementTranslation = MyConvert(modelAttributes.DisplacementTranslation),
        DisplacementRotation = MyConvert(modelAttributes.DisplacementRotation), StrainNormalStrain = MyConvert(modelAttributes.StrainNormalStrain), StrainShearStrain = MyConvert(modelAttributes.StrainShearStrain),
        ReactionForce = MyConvert(modelAttributes.ReactionForce), ReactionMoment = MyConvert(modelAttributes.ReactionMoment), InternalForceForce = MyConvert(modelAttributes.InternalForceForce),
        InternalForceMoment = MyConvert(modelAttributes.InternalForceMoment), InternalForceIntensityForcePerLength = MyConvert(modelAttributes.InternalForceIntensityForcePerLength),
        InternalForceIntensityMomentPerLength = MyConvert(modelAttributes.InternalForceIntensityMomentPerLength), StressNormalStress = MyConvert(modelAttributes.StressNormalStress),
        StressShearStrain = MyConvert(modelAttributes.StressShearStrain), ReinforcementArea = MyConvert(modelAttributes.ReinforcementArea), ReinforcementAreaPerLength = MyConvert(modelAttributes.ReinforcementAreaPerLength),
        LoadCaseCoefficient = MyConvert(modelAttributes.LoadCaseCoefficient)
      };
    }

    /// <summary>
    /// The storage AttributeData receives unit name and precision through its constructor.
    /// </summary>
    private static AttributeData MyConvert(PhysicalModel.AttributeData attributeData)
    {
      return new AttributeData(attributeData.UnitName, attributeData.Precision);
    }

    /// <summary>
    /// Only location and node type go through the constructor; labels and ids are set afterwards.
    /// Loads, restraints and slaved-node labels are appended to lists that the storage Node is
    /// expected to hold already.
    /// </summary>
    private static Node MyConvert(PhysicalModel.Node node)
    {
      var retVal = new Node(MyConvert(node.Location), MyConvert(node.NodeType))
      {
        ColumnLabel = node.ColumnLabel, ColumnId = node.ColumnId, NodalSpringLabel = node.NodalSpringLabel, PileLabel = node.PileLabel, Id = node.Id, PileId = node.PileId
      };

      retVal.ConcentratedLoads.AddRange(node.ConcentratedLoads.Select(MyConvert));
      retVal.Restraints.AddRange(node.Restraints.Select(MyConvert));
      // The physical SlavedNodesLabels becomes the storage SlavedNodes list, the same list that
      // the forward direction passes unchanged to the physical constructor.
      retVal.SlavedNodes.AddRange(node.SlavedNodesLabels);

      return retVal;
    }

    private static PointLoadAssignment MyConvert(PhysicalModel.PointLoadAssignmentPM pointLoadAssignment)
    {
      return new PointLoadAssignment
      {
        LoadCase = pointLoadAssignment.LoadCaseLabel, Mx = pointLoadAssignment.Mx, My = pointLoadAssignment.My, Pz = pointLoadAssignment.Pz
      };
    }

    /// <summary>
    /// Free and Shape map back by name; any other value throws.
    /// </summary>
    private static NodeType MyConvert(PhysicalModel.NodeType nodeType)
    {
      switch (nodeType)
      {
        case PhysicalModel.NodeType.Free:
          return NodeType.Free;
        case PhysicalModel.NodeType.Shape:
          return NodeType.Shape;
        default:
          throw new ArgumentOutOfRangeException(nameof(nodeType));
      }
    }

    /// <summary>
    /// Physical Metric becomes storage SIMetric; any value other than Metric or USCustomary throws.
    /// </summary>
    private static UnitSystem MyConvert(PhysicalModel.UnitSystem unitSystem)
    {
      switch (unitSystem)
      {
        case PhysicalModel.UnitSystem.Metric:
          return UnitSystem.SIMetric;
        case PhysicalModel.UnitSystem.USCustomary:
          return UnitSystem.USCustomary;
        default:
          throw new ArgumentOutOfRangeException(nameof(unitSystem));
      }
    }

    /// <summary>
    /// Copies X and Y into a new storage point.
    /// </summary>
    private static Point MyConvert(PhysicalModel.Point point)
    {
      return new Point(point.X, point.Y);
    }

    /// <summary>
    /// Copies the same fields as the forward overload, then checks the circle-segment count against
    /// Limits before returning.
    /// </summary>
    private static ModelInfo MyConvert(PhysicalModel.ModelInfo modelInfo)
    {
      var retVal = new ModelInfo
      {
        LeftWorkspaceBound = modelInfo.LeftWorkspaceBound, RightWorkspaceBound = modelInfo.RightWorkspaceBound, TopWorkspaceBound = modelInfo.TopWorkspaceBound,
        BottomWorkspaceBound = modelInfo.BottomWorkspaceBound, UnitSystem = MyConvert(modelInfo.UnitSystem), DesignCode = MyConvert(modelInfo.DesignCode), UserDateTime = modelInfo.UserDateTime,
        ProjectDescription = modelInfo.ProjectDescription, VerticalLabelOrderAndType = modelInfo.VerticalLabelOrderAndType, HorizontalLabelOrderAndType = modelInfo.HorizontalLabelOrderAndType,
        NumberOfSegmentsInCircle = modelInfo.NumberOfSegmentsInCircle, EdgeExtensionVertical = modelInfo.EdgeExtensionVertical, EdgeExtensionHorizontal = modelInfo.EdgeExtensionHorizontal
      };

      // A count found in Limits.AvailableCircleSegments is kept; any other count, such as 0, is
      // replaced by Limits.CircleSegments, so stored models only ever hold an accepted count.
      if (!Limits.AvailableCircleSegments.Contains(retVal.NumberOfSegmentsInCircle))
      {
        retVal.NumberOfSegmentsInCircle = Limits.CircleSegments;
      }

      return retVal;
    }

    /// <summary>
    /// Maps the eight codes back by name; any other value throws.
    /// </summary>
    private static Mats.Core.DesignCodeId MyConvert(PhysicalModel.DesignCodeId designCode)
    {
      switch (designCode)
      {
        case PhysicalModel.DesignCodeId.ACI31802:
          return Mats.Core.DesignCodeId.ACI31802;
        case PhysicalModel.DesignCodeId.ACI31805:
          return Mats.Core.DesignCodeId.ACI31805;
        case PhysicalModel.DesignCodeId.ACI31808:
          return Mats.Core.DesignCodeId.ACI31808;
        case PhysicalModel.DesignCodeId.ACI31811:
          return Mats.Core.DesignCodeId.ACI31811;
        case PhysicalModel.DesignCodeId.CSAA23394:
          return Mats.Core.DesignCodeId.CSAA23394;
        case PhysicalModel.DesignCodeId.CSAA23304:
          return Mats.Core.DesignCodeId.CSAA23304;
        case PhysicalModel.DesignCodeId.CSAA23314:
          return Mats.Core.DesignCodeId.CSAA23314;
        case PhysicalModel.DesignCodeId.ACI31814:
          return Mats.Core.DesignCodeId.ACI31814;
        default:
          throw new ArgumentOutOfRangeException(nameof(designCode));
      }
    }

    /// <summary>
    /// Points, opening flag and polygon type are converted as in the forward overload, with
    /// physical Undefined becoming Polygon.
    /// </summary>
    private static PolygonGeometry MyConvert(PhysicalModel.PolygonGeometry polygonGeometry)
    {
      var retVal = new PolygonGeometry(
        polygonGeometry.Points.Select(MyConvert),
        polygonGeometry.IsOpening, MyConvert(polygonGeometry.PolygonType));
      return retVal;
    }

    /// <summary>
    /// The constructor receives the polygons, the slab label and null as its third argument, and
    /// the remaining fields are assigned afterwards. RectStartPoint and CircleCenter are assigned
    /// only when present, so absent values keep whatever the constructor set.
    /// </summary>
    private static Shape MyConvert(PhysicalModel.Shape shape)
    {
      var retVal = new Shape(shape.Polygons.Select(MyConvert),
        shape.SlabLabel, null);

      // Surface loads are converted into a list first and then appended to the shape's own
      // SurfaceLoads.
      List<SurfaceLoadAssignment> surfaceLoadAssignments = shape.SurfaceLoads.Select(MyConvert).ToList();

      retVal.SurfaceLoads.AddRange(surfaceLoadAssignments);
      retVal.SlabId = shape.SlabId;
      retVal.PolygonType = MyConvert(shape.PolygonType);
      if (shape.RectStartPoint != null)
      {
        retVal.RectStartPoint = MyConvert(shape.RectStartPoint);
      }
      retVal.RectWidth = shape.RectWidth;
      retVal.RectHeight = shape.RectHeight;
      if (shape.CircleCenter != null)
      {
        retVal.CircleCenter = MyConvert(shape.CircleCenter);
      }
      retVal.CircleRadius = shape.CircleRadius;
      // SlabOrder is set last, after the polygon and geometry fields.
      retVal.SlabOrder = shape.SlabOrder;

      return retVal;
    }

    /// <summary>
    /// Physical LoadCaseLabel becomes storage LoadCase, and Wz is copied.
    /// </summary>
    private static SurfaceLoadAssignment MyConvert(PhysicalModel.SurfaceLoadAssignmentPM surfaceLoadAssignment)
    {
      var retVal = new SurfaceLoadAssignment
      {
        LoadCase = surfaceLoadAssignment.LoadCaseLabel, Wz = surfaceLoadAssignment.Wz
      };
      return retVal;
    }

    /// <summary>
    /// The referenced soil, concrete, reinforcement and design-parameter values pass through
    /// unconverted.
    /// </summary>
    private static StorageModel.Entities.SlabDefinition MyConvert(PhysicalModel.SlabDefinition slabDefinition)
    {
      return new StorageModel.Entities.SlabDefinition(slabDefinition.Label, slabDefinition.Thickness, slabDefinition.Offset, slabDefinition.IsDefault, slabDefinition.Soil, slabDefinition.Concrete, slabDefinition.Reinforcement,
        slabDefinition.DesignParameters);
    }

    /// <summary>
    /// All field mapping for grid lines happens in the storage GridLine constructor.
    /// </summary>
    private static StorageModel.Entities.GridLine MyConvert(PhysicalModel.GridLine gridLine)
    {
      return new StorageModel.Entities.GridLine(gridLine);
    }

    /// <summary>
    /// Copies the same four fields as the forward overload.
    /// </summary>
    private static StorageModel.Entities.SoilDefinition MyConvert(PhysicalModel.SoilDefinition soilDefinition)
    {
      return new StorageModel.Entities.SoilDefinition(soilDefinition.Label, soilDefinition.SubgradeModulus, soilDefinition.AllowablePressure, soilDefinition.IsDefault);
    }

    /// <summary>
    /// Copies the seven concrete fields in the storage constructor's order.
    /// </summary>
    private static StorageModel.Entities.ConcreteDefinition MyConvert(PhysicalModel.ConcreteDefinition concreteDefinition)
    {
      return new StorageModel.Entities.ConcreteDefinition(concreteDefinition.Label, concreteDefinition.CompressiveStrength, concreteDefinition.DensityAndUnitWeight, concreteDefinition.YoungModulus,
        concreteDefinition.PoissonRatio, concreteDefinition.IsPrecast, concreteDefinition.IsDefault);
    }

    /// <summary>
    /// Reads ColumnType on the physical side; the forward overload writes a physical definition
    /// from the storage Type field.
    /// </summary>
    private static StorageModel.Entities.ColumnDefinition MyConvert(PhysicalModel.ColumnDefinition columnDefinition)
    {
      return new StorageModel.Entities.ColumnDefinition(columnDefinition.Label, MyConvert(columnDefinition.ColumnType), columnDefinition.XDimension, columnDefinition.YDimension, columnDefinition.IsDefault);
    }

    /// <summary>
    /// Copies label, spring constant and the default flag.
    /// </summary>
    private static StorageModel.Entities.NodalSpringDefinition MyConvert(PhysicalModel.NodalSpringDefinition nodalSpringDefinition)
    {
      return new StorageModel.Entities.NodalSpringDefinition(nodalSpringDefinition.Label, nodalSpringDefinition.SpringConstant, nodalSpringDefinition.IsDefault);
    }

    /// <summary>
    /// The physical DegreeOfFreedom value is mapped into the storage definition.
    /// </summary>
    private static StorageModel.Entities.SlavedNodeDefinition MyConvert(PhysicalModel.SlavedNodeDefinition slavedNodeDefinition)
    {
      return new StorageModel.Entities.SlavedNodeDefinition(slavedNodeDefinition.Label, MyConvert(slavedNodeDefinition.DegreeOfFreedom), slavedNodeDefinition.IsDefault);
    }

    /// <summary>
    /// Same split as the forward overload: label and default flag go through the constructor,
    /// everything else through the initializer.
    /// </summary>
    private static StorageModel.Entities.PileDefinition MyConvert(PhysicalModel.PileDefinition pileDefinition)
    {
      return new StorageModel.Entities.PileDefinition(pileDefinition.Label, pileDefinition.IsDefault)
      {
        Type = MyConvert(pileDefinition.Type), DimensionA = pileDefinition.DimensionA, DimensionB = pileDefinition.DimensionB, DimensionC = pileDefinition.DimensionC, DimensionD = pileDefinition.DimensionD,
        Embedment = pileDefinition.Embedment, Length = pileDefinition.Length, SpringConstant = pileDefinition.SpringConstant, PileMaterial = MyConvert(pileDefinition.PileMaterial), YoungModulus = pileDefinition.YoungModulus,
        Soil = pileDefinition.Soil, IsSpringAutoCalculated = pileDefinition.IsSpringAutoCalculated
      };
    }

    /// <summary>
    /// Reads Type on the physical side and maps it to the storage RestraintType.
    /// </summary>
    private static StorageModel.Entities.RestraintDefinition MyConvert(PhysicalModel.RestraintDefinition restraintDefinition)
    {
      return new StorageModel.Entities.RestraintDefinition(restraintDefinition.Label, MyConvert(restraintDefinition.Type), restraintDefinition.IsDefault);
    }

    /// <summary>
    /// Copies label, yield strength, Young modulus and the default flag.
    /// </summary>
    private static StorageModel.Entities.ReinforcementDefinition MyConvert(PhysicalModel.ReinforcementDefinition reinforcementDefinition)
    {
      return new StorageModel.Entities.ReinforcementDefinition(reinforcementDefinition.Label, reinforcementDefinition.YieldStrength, reinforcementDefinition.YoungModulus, reinforcementDefinition.IsDefault);
    }

    /// <summary>
    /// Copies the ratio and the four layer values in the same order as the forward overload.
    /// </summary>
    private static StorageModel.Entities.DesignParametersDefinition MyConvert(PhysicalModel.DesignParametersDefinition designParametersDefinition)
    {
      return new StorageModel.Entities.DesignParametersDefinition(designParametersDefinition.Label, designParametersDefinition.Ratio, designParametersDefinition.TopLayerX, designParametersDefinition.TopLayerY,
        designParametersDefinition.BottomLayerX, designParametersDefinition.BottomLayerY, designParametersDefinition.IsDefault);
    }

    /// <summary>
    /// DZ, RX and RY map back by name; any other value throws.
    /// </summary>
    private static DegreeOfFreedom MyConvert(PhysicalModel.DegreeOfFreedom degreeOfFreedom)
    {
      switch (degreeOfFreedom)
      {
        case PhysicalModel.DegreeOfFreedom.DZ:
          return DegreeOfFreedom.DZ;
        case PhysicalModel.DegreeOfFreedom.RX:
          return DegreeOfFreedom.RX;
        case PhysicalModel.DegreeOfFreedom.RY:
          return DegreeOfFreedom.RY;
        default:
          throw new ArgumentOutOfRangeException(nameof(degreeOfFreedom));
      }
    }

    /// <summary>
    /// Round and Rectangle map back; any other value throws.
    /// </summary>
    private static ColumnType MyConvert(PhysicalModel.ColumnType columnType)
    {
      switch (columnType)
      {
        case PhysicalModel.ColumnType.Round:
          return ColumnType.Round;
        case PhysicalModel.ColumnType.Rectangle:
          return ColumnType.Rectangle;
        default:
          throw new ArgumentOutOfRangeException(nameof(columnType));
      }
    }

    /// <summary>
    /// Concrete, Steel and Precast map back; any other value throws.
    /// </summary>
    private static PileMaterialType MyConvert(PhysicalModel.PileMaterialType pileMaterialType)
    {
      switch (pileMaterialType)
      {
        case PhysicalModel.PileMaterialType.Concrete:
          return PileMaterialType.Concrete;
        case PhysicalModel.PileMaterialType.Steel:
          return PileMaterialType.Steel;
        case PhysicalModel.PileMaterialType.Precast:
          return PileMaterialType.Precast;
        default:
          throw new ArgumentOutOfRangeException(nameof(pileMaterialType));
      }
    }

    /// <summary>
    /// Maps the five pile shapes back by name; any other value throws.
    /// </summary>
    private static StorageModel.Entities.PileType MyConvert(PhysicalModel.PileType pileType)
    {
      switch (pileType)
      {
        case PhysicalModel.PileType.Round:
          return StorageModel.Entities.PileType.Round;
        case PhysicalModel.PileType.Square:
          return StorageModel.Entities.PileType.Square;
        case PhysicalModel.PileType.Rectangular:
          return StorageModel.Entities.PileType.Rectangular;
        case PhysicalModel.PileType.HType1:
          return StorageModel.Entities.PileType.HType1;
        case PhysicalModel.PileType.HType2:
          return StorageModel.Entities.PileType.HType2;
        default:
          throw new ArgumentOutOfRangeException(nameof(pileType));
      }
    }

    /// <summary>
    /// Physical Undefined becomes storage Polygon, the reverse of the forward mapping.
    /// </summary>
    private static StorageModel.Entities.PolygonType MyConvert(PhysicalModel.PolygonType polygonType)
    {
      switch (polygonType)
      {
        case PhysicalModel.PolygonType.Undefined:
          return StorageModel.Entities.PolygonType.Polygon;
        case PhysicalModel.PolygonType.Circle:
          return StorageModel.Entities.PolygonType.Circle;
        case PhysicalModel.PolygonType.Rectangle:
          return StorageModel.Entities.PolygonType.Rectangle;
        default:
          throw new ArgumentOutOfRangeException(nameof(polygonType));
      }
    }

    /// <summary>
    /// DZ, RX and RY map back by name; any other value throws.
    /// </summary>
    private static RestraintType MyConvert(PhysicalModel.RestraintType type)
    {
      switch (type)
      {
        case PhysicalModel.RestraintType.DZ:
          return RestraintType.DZ;
        case PhysicalModel.RestraintType.RX:
          return RestraintType.RX;
        case PhysicalModel.RestraintType.RY:
          return RestraintType.RY;
        default:
          throw new ArgumentOutOfRangeException(nameof(type));
      }
    }

    #endregion Private Methods
    #endregion Static Methods
  }

  #endregion PhysicalModelConverter
}
