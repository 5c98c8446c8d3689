/*
 * Holds everything a report needs from one stored model: the input, the solver results, the
 * analytical model, the cover and screenshot images, the general info and the node and element
 * limits used to filter result tables. The constructor picks a unit attribute set from the model's
 * unit system. It then copies each stored unit name and precision into that set through LoadUnits,
 * so Units is filled once construction finishes. HasLoadCaseCode and HasLoadsForCase answer load
 * case questions by scanning the input's definitions, nodes and shapes. Section renderers reach it
 * through ReportPageContext.Model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Units.Attributes;
using Limits;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model.Misc;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.UnitSets;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model
{
    public sealed class MatsReportingModel
    {
        private readonly MainStorageModel _input;
        private AnalyticalModel _analyticalModel;
        private GeneralInfo _generalInfo;
        private ReporterImageData _coverPageImage;
        private readonly MatsAssignedDefinitions _assignedDefinition;
        private readonly StructureUnitAttributes _units;
        /// <summary>
        /// Chooses which LimitRange table queries use: true selects _resultsLimits and false
        /// selects _reporterLimits, as SectionRendererBase.LoadTableData does.
        /// </summary>
        private bool _useResultsElementAndNodeLimits;
        /// <summary>
        /// Both ranges start as a LimitRange with all four bounds at zero, so a query built before
        /// either is assigned passes zeros.
        /// </summary>
        private LimitRange _reporterLimits = new LimitRange();
        private LimitRange _resultsLimits = new LimitRange();
        /// <summary>
        /// Starts as an empty results model rather than null; the setter can still assign null,
        /// which LoadTableData handles with null-conditional access.
        /// </summary>
        private SolverResultsModel _results = new SolverResultsModel();
        /// <summary>
        /// The list is created once and never replaced; callers add images through Screenshots.
        /// </summary>
        private readonly List<ReporterImageData> _screenshots = new List<ReporterImageData>(); 

        public MatsReportingModel(MainStorageModel input)
        {
            // Must be assigned first: IsMetric reads Input.ModelInfo, so the next line and
            // LoadUnits depend on _input being set.
            _input = input ?? throw new ArgumentNullException(nameof(input));
            _assignedDefinition = new MatsAssignedDefinitions(input);
            // Any unit system other than SIMetric, including USCustomary, gets
            // UnitValidationRules.
            _units = IsMetric ? new ValidatedUnitSettings() : new UnitValidationRules();
            // Runs only after _units is set, because LoadUnits writes into Units.
            LoadUnits();
            // Starts with all strings null and IsTrial false until a caller replaces or fills it.
            GeneralInfo = new GeneralInfo();
        }

        public MainStorageModel Input
        {
            get { return _input; }
        }

        public LimitRange ReporterLimits
        {
            get => _reporterLimits;
            set => _reporterLimits = value;
        }

        public LimitRange ResultsLimits
        {
            get => _resultsLimits;
            set => _resultsLimits = value;
        }
            
        public SolverResultsModel Results
        {
            get { return _results; }
            set { _results = value; }
        }

        public AnalyticalModel AnalyticalModel
        {
            get => _analyticalModel;
            set => _analyticalModel = value;
        }

        public GeneralInfo GeneralInfo
        {
            get => _generalInfo;
            set => _generalInfo = value;
        }

        public ReporterImageData CoverPageImage
        {
            get => _coverPageImage;
            set => _coverPageImage = value;
        }

        public List<ReporterImageData> Screenshots
        {
            get { return _screenshots; }
        }

        public MatsAssignedDefinitions AssignedDefinitions
        {
            get { return _assignedDefinition; }
        }

        public UnitSystem UnitSystem
        {
            get { return Input.ModelInfo.UnitSystem; }
        }

        public bool IsMetric
        {
            // If UnitSystem is neither SIMetric nor USCustomary, both IsMetric and IsEnglish are
            // false, and the non-metric branches in the constructor and LoadUnits apply.
            get { return UnitSystem == UnitSystem.SIMetric; }
        }

        public bool IsEnglish
        {
            get { return UnitSystem == UnitSystem.USCustomary; }
        }

        internal StructureUnitAttributes Units
        {
            get { return _units; }
        }

        public bool UseResultsElementAndNodeLimits
        {
            get => _useResultsElementAndNodeLimits;
            set => _useResultsElementAndNodeLimits = value;
        }

        /// <summary>
        /// Turns the char into a one-character string and compares it ordinally with each
        /// definition's Case, e.g. 'A' matches "A" but not "a"; with no definitions the result is
        /// false.
        /// </summary>
        public bool HasLoadCaseCode(char loadCaseEnum)
        {
            return Input.LoadCaseDefinitions.Any(i => i.Case == loadCaseEnum.ToString());
        }
        /// <summary>
        /// returns true if the model contains load assigned in the specified load case number/name.
        /// </summary>
        public bool HasLoadsForCase(string loadCase)
        {
            const string aLoadCase = "A";
            // Ordinal, case-sensitive match on Case; with no match definition is null, which makes
            // case2 false.
            var definition = Input.LoadCaseDefinitions.FirstOrDefault(loadCaseDefinition => string.Equals(loadCaseDefinition.Case, loadCase));
            bool case1 = string.Equals(loadCase, aLoadCase);
            bool case2 = definition?.IsSelfWeightIncluded == true;
            // True when the model has at least one shape.
            bool case3 = Input.Shapes.Any();

            // && binds tighter than ||, so the last branch needs case1, case2 and case3 together.
            // For example, case "A" with no explicit loads, self-weight included and one shape
            // returns true, while the same with zero shapes returns false.
            return Input.Nodes.Any(node => node.ConcentratedLoads.Any(it => string.Equals(it.LoadCase, loadCase))) ||
                   Input.Shapes.Any(shape => shape.SurfaceLoads.Any(it => string.Equals(it.LoadCase, loadCase))) ||
                   case1 && case2 && case3;
        }

        private void LoadUnits()
        {
            // Reads the stored attribute set matching the unit system, so report units follow the
            // model's own choices for that system.
            var units = IsMetric ? Input.SIMetricModelAttributes : Input.USCustomaryModelAttributes;

            // Each report attribute is paired with the stored entry of the same name, one call per
            // unit the report shows.
            SelectUnit(Units.GeometryAngle, units.GeometryAngle);
            SelectUnit(Units.GeometryDimension, units.GeometryDimension);

            SelectUnit(Units.SlabThickness, units.SlabThickness);
            SelectUnit(Units.SlabOffset, units.SlabOffset);

            SelectUnit(Units.SoilSubgradeModulus, units.SoilSubgradeModulus);
            SelectUnit(Units.SoilAllowablePressure, units.SoilAllowablePressure);

            SelectUnit(Units.ConcreteCompressiveStrength, units.ConcreteCompressiveStrength);
            SelectUnit(Units.ConcreteDensityAndUnitWeight, units.ConcreteDensityAndUnitWeight);
            SelectUnit(Units.ConcreteYoungsModulus, units.ConcreteYoungsModulus);
            SelectUnit(Units.ConcretePoissonRatio, units.ConcretePoissonRatio);

            SelectUnit(Units.DesignParametersTopLayerX, units.DesignParametersTopLayerX);
            SelectUnit(Units.DesignParametersTopLayerY, units.DesignParametersTopLayerY);
            SelectUnit(Units.DesignParametersBottomLayerX, units.DesignParametersBottomLayerX);
            SelectUnit(Units.DesignParametersBottomLayerY, units.DesignParametersBottomLayerY);
            SelectUnit(Units.DesignParametersReinforcementAngle, units.DesignParametersReinforcementAngle);
            SelectUnit(Units.DesignParametersReinforcementRatio, units.DesignParametersReinforcementRatio);

            SelectUnit(Units.LoadsSurfaceWz, units.LoadsSurfaceWz);
            SelectUnit(Units.LoadsLineWz, units.LoadsLineWz);
            SelectUnit(Units.LoadsConcentratedPz, units.LoadsConcentratedPz);
            SelectUnit(Units.LoadsConcentratedMx, units.LoadsConcentratedMx);
            SelectUnit(Units.LoadsConcentratedMy, units.LoadsConcentratedMy);

            SelectUnit(Units.ReinforcementYieldStrength, units.ReinforcementYieldStrength);
            SelectUnit(Units.ReinforcementYoungsModulus, units.ReinforcementYoungsModulus);

            SelectUnit(Units.NodalSpringsSpringConstant, units.NodalSpringsSpringConstant);

            SelectUnit(Units.ColumnXDim, units.ColumnXDim);
            SelectUnit(Units.ColumnYDim, units.ColumnYDim);

            SelectUnit(Units.PilesDimensions, units.PilesDimensions);
            SelectUnit(Units.PilesEmbedment, units.PilesEmbedment);
            SelectUnit(Units.PilesSpringConstant, units.PilesSpringConstant);
            SelectUnit(Units.PilesLength, units.PilesLength);
            SelectUnit(Units.PilesYoungModulus, units.PilesYoungModulus);

            SelectUnit(Units.DisplacementTranslation, units.DisplacementTranslation);
            SelectUnit(Units.DisplacementRotation, units.DisplacementRotation);

            SelectUnit(Units.StrainNormalStrain, units.StrainNormalStrain);
            SelectUnit(Units.StrainShearStrain, units.StrainShearStrain);

            SelectUnit(Units.ReactionForce, units.ReactionForce);
            SelectUnit(Units.ReactionMoment, units.ReactionMoment);

            SelectUnit(Units.InternalForceForce, units.InternalForceForce);
            SelectUnit(Units.InternalForceMoment, units.InternalForceMoment);
            SelectUnit(Units.InternalForceIntensityForcePerLength, units.InternalForceIntensityForcePerLength);
            SelectUnit(Units.InternalForceIntensityMomentPerLength, units.InternalForceIntensityMomentPerLength);

            SelectUnit(Units.StressNormalStress, units.StressNormalStress);
            SelectUnit(Units.StressShearStrain, units.StressShearStrain);

            SelectUnit(Units.ReinforcementArea, units.ReinforcementArea);
            SelectUnit(Units.ReinforcementAreaPerLength, units.ReinforcementAreaPerLength);

            SelectUnit(Units.LoadCaseCoefficient, units.LoadCaseCoefficient);
        }

        /// <summary>
        /// Applies the stored unit name and precision to the report attribute.
        /// </summary>
        private void SelectUnit(DefinitionAttribute attribute,  AttributeData stored)
        {
            // Forwards only the name and precision; a null stored entry throws
            // NullReferenceException here.
            attribute.SelectUnit(stored.UnitName, stored.Precision);
        }
    }
}
