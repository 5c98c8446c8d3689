/*
 * Builds a default project model, with named default definitions, solver parameters and drafting
 * settings, for either SI metric or US customary units. Create picks the builder for the unit
 * system. That builder fills a ModelInfo and constructs a MainStorageModel with attributes for
 * both unit systems. It then adds definitions that refer to each other by name and appends the
 * shared load combinations and drafting settings. When caller attributes are given, the finished
 * default model goes through a units converter. The public static mesh-size fields and Limits are
 * read on each call, so reassigning them changes every model created afterwards.
 */
using App.Factories;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units;

namespace App.ModelMapping
{
	internal static class ModelFactory
	{
		/// <summary>
		/// Every unit system starts from the same solver values. Only SIMetric overrides the
		/// service displacement limit and the maximum mesh size. Any other value keeps the
		/// defaults, including unit systems that Create would reject.
		/// </summary>
		internal static SolverParameters CreateSolverParameters(UnitSystem xv)
		{
			var result = new SolverParameters {
				MaximumNumberOfIterations = 10,
				MinimumRatioOfSoilContactAreaInitialSoilSupportedArea = 50,
				MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles = 0,
				MaximumMeshSize = DefaultMaxMeshSize,
				MatUpliftOccursForPositiveNodalDisplacementExceeding = 0.0,
				MaximumAllowedServiceDisplacement = 10.0,
				MaxAllowedAspectRatio = 10.0
			};

			result.MatUpliftOccursForPositiveNodalDisplacementExceeding = 0.0;

			// For SIMetric the result ends with MaximumAllowedServiceDisplacement 254 and
			// MaximumMeshSize equal to MetricMaxMeshSize, 0.6 unless reassigned. US customary
			// keeps 10.0 and DefaultMaxMeshSize, 2 unless reassigned.
			if (xv == UnitSystem.SIMetric)
			{
				result.MaximumAllowedServiceDisplacement = 254;
				result.MaximumMeshSize = MetricMaxMeshSize;
			}

			return result;
		}

		/// <summary>
		/// Create MATS model filled with default project data.
		/// </summary>
		public static MainStorageModel Create(UnitSystem unitSystem, DesignCodeId designCodeId,
			ModelAttributes modelAttributes = null)
		{
			MainStorageModel defaultBaseSettings = null;

			// Only SIMetric and USCustomary have builders. Any other enum value throws
			// ArgumentOutOfRangeException before any model is built.
			switch (unitSystem)
			{
				case UnitSystem.SIMetric:
					{
						defaultBaseSettings = CreateMetricModel(designCodeId);
						break;
					}
				case UnitSystem.USCustomary:
					{
						defaultBaseSettings = CreateUSCustomaryModel(designCodeId);
						break;
					}
				default:
					throw new System.ArgumentOutOfRangeException(nameof(unitSystem), unitSystem, null);
			}

			// With no caller attributes, the default model is returned exactly as its builder made
			// it.
			if (modelAttributes == null)
			{
				return defaultBaseSettings;
			}

			// Otherwise a new converter receives the finished default model together with
			// unitSystem and modelAttributes. The converter's returned model is what the caller
			// gets.
			var convertor = new MatsProjectUnitsConverter();
			var result = convertor.Convert(defaultBaseSettings, unitSystem, modelAttributes);
			return result;
		}

		/// <summary>
		/// Create default values for MATS drafting settings.
		/// </summary>
		public static DraftingSettings CreateDraftingSettings(UnitSystem unitSystem)
		{
			var result = new DraftingSettings();

			// Each call creates a fresh DraftingSettings and fills it in place, so callers never
			// share one settings object.
			ApplyDraftingDefaults(result, unitSystem);

			return result;
		}

		/// <summary>
		/// Create US-Customary project model filled with default demo data.
		/// </summary>
		static MainStorageModel CreateUSCustomaryModel(DesignCodeId designCode)
		{
			// Settings for both unit systems are fetched so the model carries attributes for each
			// of them.
			var localizationFacade = new LocalizationFacadeImpl();
			var appearance = localizationFacade.GetUnitSystemSettings(UnitSystem.USCustomary);
			var modelAttributesSI =
				new ModelAttributes(localizationFacade.GetUnitSystemSettings(UnitSystem.SIMetric));
			var modelAttributesUs = new ModelAttributes(appearance);
			// The workspace here spans 0 to 100 on both axes; the metric builder uses 0 to 2500.
			var modelInfo = new ModelInfo(leftWorkspaceBound: 0,
				rightWorkspaceBound: 100.0,
				topWorkspaceBound: 100.0,
				bottomWorkspaceBound: 0);

			modelInfo.UnitSystem = UnitSystem.USCustomary;
			modelInfo.DesignCode = designCode;
			// This reads local wall-clock time, and ProjectInfo reads it twice more, so the stamps
			// can differ by the time between the reads.
			modelInfo.UserDateTime = System.DateTime.Now;
			modelInfo.VerticalLabelOrderAndType = LabelOrderAndType.NumericalAscending;
			modelInfo.HorizontalLabelOrderAndType = LabelOrderAndType.LetterAscending;
			modelInfo.NumberOfSegmentsInCircle = Limits.CircleSegments;
			modelInfo.ProjectDescription = null;

			var solverParameters = CreateSolverParameters(UnitSystem.USCustomary);
			// The SI-based attributes are passed first and the US-based second. This is the same
			// order the metric builder ends up passing.
			var basicStruc = new MainStorageModel(modelInfo, modelAttributesSI, modelAttributesUs, solverParameters);

			basicStruc.ProjectInfo = new ProjectInfo(
				MeldaZa.CoreAssets.Localizer.Strings.StringUntitled,
				typeof(ModelFactory).Assembly.GetName().Version.ToString(3),
				System.DateTime.Now,
				System.DateTime.Now);

			#region PileDefinitions

			// Definitions are linked by name strings. Pile1 and Slab1 both refer to "Soil1", and
			// Slab1 also refers to "Con1", "Reinf1" and "Des1". Renaming any of those definitions
			// needs the matching references renamed too.
			basicStruc.PileDefinitions.Add(new PileDefinition("Pile1", false)
			{
				Type = PileType.Round,
				DimensionA = 24.0,
				DimensionB = 1,
				DimensionC = 1,
				DimensionD = 1,
				Embedment = 6.0,
				Length = 50.0,
				YoungModulus = 4000,
				IsSpringAutoCalculated = true,
				Soil = "Soil1",
				SpringConstant = 234.1
			});
			#endregion

			#region SlabDefinitions

			basicStruc.SlabDefinitions.Add(new SlabDefinition("Slab1", 24.0, 0.0, false, "Soil1", "Con1", "Reinf1", "Des1"));

			#endregion

			#region ColumnDefinitions

			basicStruc.ColumnDefinitions.Add(new ColumnDefinition("Col1", ColumnType.Rectangle, 24.0, 24.0, false));

			#endregion

			#region SoilDefinitions

			basicStruc.SoilDefinitions.Add(new SoilDefinition("Soil1", 75.0, 1.50, false));

			#endregion

			#region ConcreteDefinitions

			basicStruc.ConcreteDefinitions.Add(new ConcreteDefinition("Con1", 4.0, 150, 3834.3, 0.2, false, false));

			#endregion

			#region ReinforcementDefinitions

			basicStruc.ReinforcementDefinitions.Add(new ReinforcementDefinition("Reinf1", 60.0, 29000.0,
				false));

			#endregion

			#region DesignParametersDefinitions

			basicStruc.DesignParametersDefinitions.Add(new DesignParametersDefinition("Des1", 0.09, 3.25, 3.75, 3.25,
				3.75, false));

			#endregion

			#region NodalSpringDefinitions

			basicStruc.NodalSpringDefinitions.Add(new NodalSpringDefinition("Spr1", 100.0, false));

			#endregion

			#region LoadCaseDefinitions

			// AddDefaultLoadCombinations refers to load case "A" by name, so this case has to keep
			// that name.
			basicStruc.LoadCaseDefinitions.Add(
				new LoadCaseDefinition("A", "DL", true, LoadCaseType.Dead));

			#endregion

			#region SlavedNodeDefinitions

			// There is one slaved-node definition for each of RX, RY and DZ, matching the three
			// restraint types added below.
			basicStruc.SlavedNodeDefinitions.Add(new SlavedNodeDefinition("SlvRx", DegreeOfFreedom.RX, false));
			basicStruc.SlavedNodeDefinitions.Add(new SlavedNodeDefinition("SlvRy", DegreeOfFreedom.RY, false));
			basicStruc.SlavedNodeDefinitions.Add(new SlavedNodeDefinition("SlvDz", DegreeOfFreedom.DZ, false));

			#endregion

			#region Restraintss

			// Each restraint name is the localized format string filled with a localized axis
			// letter, so the stored names depend on the localized strings.
			basicStruc.RestraintDefinitions.Add(new RestraintDefinition(
				MeldaZa.CoreAssets.Localizer.Strings.StringRestraintInXDir.FormatText(MeldaZa.CoreAssets.Localizer.Strings.StringX),
				RestraintType.RX, false));
			basicStruc.RestraintDefinitions.Add(new RestraintDefinition(
				MeldaZa.CoreAssets.Localizer.Strings.StringRestraintInXDir.FormatText(MeldaZa.CoreAssets.Localizer.Strings.StringY),
				RestraintType.RY, false));
			basicStruc.RestraintDefinitions.Add(new RestraintDefinition(
				MeldaZa.CoreAssets.Localizer.Strings.StringRestraintInXDir.FormatText(MeldaZa.CoreAssets.Localizer.Strings.StringZ),
				RestraintType.DZ, false));
			#endregion


			// Combinations are added only after load case "A" exists. Drafting settings are
			// assigned last and replace whatever DraftingSettings held after construction.
			AddDefaultLoadCombinations(basicStruc);

			basicStruc.DraftingSettings = CreateDraftingSettings(UnitSystem.USCustomary);

			return basicStruc;
		}

		/// <summary>
		/// Adds one ultimate combination U1 with factor 1.4 on case "A" and one service combination
		/// S1 with factor 1.0 on case "A". These factors do not depend on units, so both builders
		/// share this method.
		/// </summary>
		private static void AddDefaultLoadCombinations(MainStorageModel basicStruc)
		{
			#region LoadCombinations
			basicStruc.UltimateLoadCombinationDefinitions.Add(new LoadCombinationDefinition("U1",
				LoadCombinationLevel.Ultimate, new System.Collections.Generic.List<LoadCaseCoefficient>
				{
					new LoadCaseCoefficient("A", 1.4)
				}));

			basicStruc.ServiceLoadCombinationDefinitions.Add(new LoadCombinationDefinition("S1",
				LoadCombinationLevel.Service, new System.Collections.Generic.List<LoadCaseCoefficient>
				{
					new LoadCaseCoefficient("A", 1.0)
				}));
			#endregion
		}

		/// <summary>
		/// Create metric project model filled with default demo data.
		/// </summary>
		static MainStorageModel CreateMetricModel(DesignCodeId designCodeId)
		{
			var localizationFacade = new LocalizationFacadeImpl();
			var appearance = localizationFacade.GetUnitSystemSettings(UnitSystem.SIMetric);
			// Here modelAttributesSI is built from US customary settings and modelAttributesUs
			// from SI settings. Go by the settings passed in, not by the variable names.
			var modelAttributesSI =
				new ModelAttributes(localizationFacade.GetUnitSystemSettings(UnitSystem.USCustomary));
			var modelAttributesUs = new ModelAttributes(appearance);
			// The metric workspace spans 0 to 2500 on both axes, against 0 to 100 in the US
			// customary builder.
			var modelInfo = new ModelInfo(leftWorkspaceBound: 0,
				rightWorkspaceBound: 2500,
				topWorkspaceBound: 2500,
				bottomWorkspaceBound: 0);
			modelInfo.UnitSystem = UnitSystem.SIMetric;
			modelInfo.DesignCode = designCodeId;
			modelInfo.UserDateTime = System.DateTime.Now;
			modelInfo.VerticalLabelOrderAndType = LabelOrderAndType.NumericalAscending;
			modelInfo.HorizontalLabelOrderAndType = LabelOrderAndType.LetterAscending;
			modelInfo.NumberOfSegmentsInCircle = Limits.CircleSegments;
			modelInfo.ProjectDescription = null;
			var solverParameters = CreateSolverParameters(UnitSystem.SIMetric);

			// Passing modelAttributesUs first puts the SI-based attributes first and the US-based
			// second. This matches the argument order of the US customary builder.
			var basicStruc = new MainStorageModel(modelInfo, modelAttributesUs, modelAttributesSI, solverParameters);

			basicStruc.ProjectInfo = new ProjectInfo(
				MeldaZa.CoreAssets.Localizer.Strings.StringUntitled,
				typeof(ModelFactory).Assembly.GetName().Version.ToString(3),
				System.DateTime.Now,
				System.DateTime.Now);

			#region PileDefinitions

			// The name cross-references are the same as in the US customary builder; only the
			// numeric values differ. Keep "Soil1", "Con1", "Reinf1" and "Des1" in step with the
			// slab definition.
			basicStruc.PileDefinitions.Add(new PileDefinition("Pile1", false)
			{
				Type = PileType.Round,
				DimensionA = 600.0,
				DimensionB = 1,
				DimensionC = 1,
				DimensionD = 1,
				Embedment = 150.0,
				Length = 15.0,
				YoungModulus = 25000.0,
				Soil = "Soil1",
				IsSpringAutoCalculated = true,
				SpringConstant = 3507.98,
			});
			#endregion

			#region SlabDefinitions

			basicStruc.SlabDefinitions.Add(new SlabDefinition("Slab1", 600, 0.0, false, "Soil1", "Con1", "Reinf1", "Des1"));

			#endregion

			#region ColumnDefinitions

			basicStruc.ColumnDefinitions.Add(new ColumnDefinition("Col1", ColumnType.Rectangle, 600.0, 600.0, false));

			#endregion

			#region SoilDefinitions

			basicStruc.SoilDefinitions.Add(new SoilDefinition("Soil1", 12000, 75.0, false));

			#endregion

			#region ConcreteDefinitions

			basicStruc.ConcreteDefinitions.Add(new ConcreteDefinition("Con1", 25.0, 2400, 25278.7, 0.2, false, false));

			#endregion

			#region ReinforcementDefinitions

			basicStruc.ReinforcementDefinitions.Add(new ReinforcementDefinition("Reinf1", 400.0, 200000.0,
				false));

			#endregion

			#region DesignParametersDefinitions

			basicStruc.DesignParametersDefinitions.Add(new DesignParametersDefinition("Des1", 0.09, 80.0, 90.0, 80.0,
				90.0, false));

			#endregion

			#region NodalSpringDefinitions

			basicStruc.NodalSpringDefinitions.Add(new NodalSpringDefinition("Spr1", 1500.0, false));

			#endregion

			#region LoadCaseDefinitions

			basicStruc.LoadCaseDefinitions.Add(
				new LoadCaseDefinition("A", "DL", true, LoadCaseType.Dead));

			#endregion

			#region SlavedNodeDefinitions

			basicStruc.SlavedNodeDefinitions.Add(new SlavedNodeDefinition("SlvRx", DegreeOfFreedom.RX, false));
			basicStruc.SlavedNodeDefinitions.Add(new SlavedNodeDefinition("SlvRy", DegreeOfFreedom.RY, false));
			basicStruc.SlavedNodeDefinitions.Add(new SlavedNodeDefinition("SlvDz", DegreeOfFreedom.DZ, false));

			#endregion

			#region Restraintss

			basicStruc.RestraintDefinitions.Add(new RestraintDefinition(
				MeldaZa.CoreAssets.Localizer.Strings.StringRestraintInXDir.FormatText(MeldaZa.CoreAssets.Localizer.Strings.StringX),
				RestraintType.RX, false));
			basicStruc.RestraintDefinitions.Add(new RestraintDefinition(
				MeldaZa.CoreAssets.Localizer.Strings.StringRestraintInXDir.FormatText(MeldaZa.CoreAssets.Localizer.Strings.StringY),
				RestraintType.RY, false));
			basicStruc.RestraintDefinitions.Add(new RestraintDefinition(
				MeldaZa.CoreAssets.Localizer.Strings.StringRestraintInXDir.FormatText(MeldaZa.CoreAssets.Localizer.Strings.StringZ),
				RestraintType.DZ, false));
			#endregion

			// The same combinations as the US customary model are added, after load case "A",
			// followed by the metric drafting settings.
			AddDefaultLoadCombinations(basicStruc);
			basicStruc.DraftingSettings = CreateDraftingSettings(UnitSystem.SIMetric);

			return basicStruc;
		}

		/// <summary>
		/// Fills the given settings in place. SIMetric gets snap spacing 0.5 and drawing-grid
		/// spacing 1. Every other unit system falls into the else branch and gets 1 and 2. X and Y
		/// always receive the same value, consistent with EqualXAndYSpacing being switched on for
		/// both snapping and grid.
		/// </summary>
		static void ApplyDraftingDefaults(DraftingSettings draftingSettings, UnitSystem unitSystem)
		{
			double spacingXYFt;
			double spacingXYIn;
			if (unitSystem == UnitSystem.SIMetric)
			{
				spacingXYFt = 0.5;
				spacingXYIn = 1;
			}
			else
			{
				spacingXYFt = 1;
				spacingXYIn = 2;
			}

			draftingSettings.SnappingSettings.SnapSpacingX = spacingXYFt;
			draftingSettings.SnappingSettings.SnapSpacingY = spacingXYFt;

			draftingSettings.DrawingGridSettings.SpacingX = spacingXYIn;
			draftingSettings.DrawingGridSettings.SpacingY = spacingXYIn;

			draftingSettings.DrawingGridSettings.GridEnabled = true;
			draftingSettings.SnappingSettings.ObjectSnappingEnabled = true;

			// This and every flag below are set the same way whatever the unit system. Only the
			// two spacing pairs above depend on it.
			draftingSettings.StatusBarSettings.FloatingPointPrecision = 2;
			draftingSettings.StatusBarSettings.FootInchPrecision = 32;
			draftingSettings.StatusBarSettings.ShowCoordinates = true;

			draftingSettings.SnappingSettings.EqualXAndYSpacing = true;
			draftingSettings.DrawingGridSettings.EqualXAndYSpacing = true;
			draftingSettings.DynamicInputSettings.Enabled = true;
			draftingSettings.DynamicInputSettings.ShowPrompt = true;
			draftingSettings.DynamicInputSettings.ShowInputBoxes = true;

			draftingSettings.SnappingSettings.SnapStructuralGrid = true;
			draftingSettings.SnappingSettings.SnapDrawingGrid = true;
			draftingSettings.SnappingSettings.SnapObjects = true;
			draftingSettings.SnappingSettings.SnapObjectsCentroid = true;
			draftingSettings.SnappingSettings.SnapIntersection = true;
		}

		/// <summary>
		/// These are public mutable statics that CreateSolverParameters reads on every call.
		/// Reassigning one changes the solver parameters of all models created afterwards.
		/// </summary>
		public static double MetricMaxMeshSize = 0.6;

		public static double DefaultMaxMeshSize = 2;

		/// <summary>
		/// Both builders read NumberOfSegmentsInCircle from this instance. It can be reassigned
		/// like the mesh-size fields, with the same effect on later models.
		/// </summary>
		public static IMatsLimits Limits = new MatsLimits();
	}
}
