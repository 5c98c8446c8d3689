/*
 * Generates a complete storage model from a template edit session. The constructor seeds design
 * code and unit system into a script evaluator. Callers may push parameter values and check them
 * against template validators. Execute builds an empty model in the session's units and runs the
 * template's geometry code with the session's point loads. It copies the resulting grid lines,
 * shapes, slabs and nodes into the model, adds the selected definitions and assignments, and
 * optionally merges everything into a base model. Finally it applies template-level configuration
 * and timestamps.
 */
#region Using Directives

using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.UnitSets;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;

using ModelSupport;
using App.Factories;
using App.ModelMapping;
using OctagonalTemplates;

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine {
    public sealed class TemplateEngine {
        /// <summary>
        /// Supplies an existing model to merge into. When it is null, Execute returns the generated
        /// model alone.
        /// </summary>
        private readonly Func<MainStorageModel> baseModel;
        private readonly TemplateEditSession model;
        private readonly TemplateEvaluator evaluator = 
            new TemplateEvaluator();

        public TemplateEngine(TemplateEditSession model, Func<MainStorageModel> baseModel) {
            this.baseModel = baseModel;
            this.model = model;
            // DESIGN_CODE and UNIT_SYSTEM are set as the integer values of their enums.
            this.InitVariables();
        }
        public TemplateEditSession Model => model;

        /// <summary>
        /// The order matters. The model must exist before evaluated content is added, point loads
        /// must reach the evaluator before the geometry code runs, and grid lines must be in the
        /// model before spacing is recomputed from them.
        /// </summary>
        public MainStorageModel Execute() {
            MainStorageModel result = this.ConstructMainModel();
            this.evaluator.Initialize();
            this.InsertPointLoads();

            ModelCollections evaluated = 
                this.evaluator.Execute(this.Model.Definition.Geometry.Code);
            result.GridLines.AddRange(evaluated.GridLines);

            // Spacing is recomputed for horizontal and vertical lines separately, over every grid
            // line now in the result.
            ReApplySpacing(result, true);
            ReApplySpacing(result, false);
            result.Shapes.AddRange(evaluated.Shapes);
            result.SlabDefinitions.AddRange(evaluated.Slabs);
            result.Nodes.AddRange(evaluated.Nodes);
            // The circle segment count used here is the one ConstructMainModel set, because
            // ApplyConfigurations, which may change it, runs later. The zero offset leaves centers
            // where they are.
            result.Shapes.ForEach(
                s => TemplateEngine.UpdateCirularPolygonsSegments(
                    result, new Point(0, 0), s));

            if (this.Model.SelectedColumnDefinition != null)
                result.ColumnDefinitions.Add(this.Model.SelectedColumnDefinition.Clone());

            if (this.Model.SelectedPileDefinition != null)
                result.PileDefinitions.Add(this.Model.SelectedPileDefinition.Clone());

            if (this.Model.SelectedSoilAtPileBaseDefinition != null)
                result.SoilDefinitions.Add(this.Model.SelectedSoilAtPileBaseDefinition.Clone());

            // Both soil selections go into the same list, the pile-base soil first.
            if (this.Model.SelectedSoilDefinition != null)
                result.SoilDefinitions.Add(this.Model.SelectedSoilDefinition.Clone());

            ModelAssignmentsHelper.ApplyAssignments(result, this.Model);

            if (this.baseModel != null) {
                FinalModelMerger merger = new FinalModelMerger();
                // The merged model replaces the result, so the configuration and timestamps that
                // follow are applied to it.
                result = merger.Merge(this.baseModel(), result);
            }

            this.ApplyConfigurations(evaluated, result);

            return result;
        }
        /// <summary>
        /// Copies each parameter's current value into the evaluator under its definition key, so
        /// later script runs see it.
        /// </summary>
        public void SetParameterValues() {
            foreach (ParameterRuntime param in Model.Parameters)
                this.SetVariable(param.Definition.Key, param.ValueSpecs.Value);
        }

        public void SetVariable(string name, object value) {
            this.evaluator.SetScriptValue(name, value);
        }
        /// <summary>
        /// Returns false with a null message when no parameter has the given key. Otherwise it
        /// returns false with the localized message of the first failing validator, or true when
        /// all pass.
        /// </summary>
        public bool Validate(string name, object value, out string msg) {
            string validatingName = name;
            msg = null;
            ParameterRuntime t = this.Model.Parameters.FirstOrDefault(i => i.Definition.Key == validatingName);
            if (t == null)
                return false;

            // The candidate value stays set in the evaluator even when a validator then fails.
            this.SetVariable(validatingName, value);

            foreach (Validator v in t.ValueSpecs.Validators) {
                if (!evaluator.Check(v.Code)) {
                    msg = TemplateSerializer.FindMessage(v.Message, Model.LanguageCode);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces every polygon of a circle shape with one regular polygon built from the center,
        /// shifted by the offset, and the radius. Shapes of other types, or circles missing a
        /// center or radius, are left unchanged.
        /// </summary>
        private static void UpdateCirularPolygonsSegments(
            MainStorageModel model, Point offset, Shape shape) {
            if (shape.PolygonType != PolygonType.Circle)
                return;
            if (!shape.CircleCenter.HasValue)
                return;
            if (!shape.CircleRadius.HasValue)
                return;

            List<Point> newPolygon =
                GeometryHelper.ConstructRegularPolygon2D(
                    new Point(
                        shape.CircleCenter.Value.X + offset.X,
                        shape.CircleCenter.Value.Y + offset.Y),
                    shape.CircleRadius.Value,
                    model.ModelInfo.NumberOfSegmentsInCircle,
                    0d,
                    true);

            shape.Polygons.Clear();
            shape.Polygons.Add(new PolygonGeometry(newPolygon, false, PolygonType.Circle));
        }
        /// <summary>
        /// Lines of one direction are sorted by location. Each line after the first gets its
        /// distance from the previous line, rounded to 3 decimals. The first line gets its own
        /// location, unrounded. For locations 7.25, 0.5 and 3.0, the spacings come out as 0.5, 2.5
        /// and 4.25 in sorted order. With no lines, nothing changes.
        /// </summary>
        private static void ReApplySpacing(MainStorageModel rModel, Boolean isHorizontal) {
            bool iHorizontal = isHorizontal;
            var orderedLines = rModel.GridLines.Where(g => g.IsHorizontal == iHorizontal).OrderBy(g => g.Location).ToList();
            for (int iLine = 1; iLine < orderedLines.Count; iLine++) {
                var prevGridLabel = orderedLines[iLine - 1];
                var gridLabel = orderedLines[iLine];
                gridLabel.Spacing = Math.Round(gridLabel.Location - prevGridLabel.Location, 3); // Prevent floating point numbers precision issues in Project viewer.
            }
            if (orderedLines.Any())
                orderedLines.First().Spacing = orderedLines.First().Location;
        }

        /// <summary>
        /// Template properties override the model only when they are present and positive. A null
        /// or zero segment count or mesh size keeps the values set when the model was built.
        /// </summary>
        private void ApplyConfigurations(ModelCollections evaluated, MainStorageModel rModel) {
            var numOfSegments = evaluated.Properties.NumberOfCircleSegments;
            if (numOfSegments != null && numOfSegments > 0)
                rModel.ModelInfo.NumberOfSegmentsInCircle = evaluated.Properties.NumberOfCircleSegments.Value;

            // The mesh size is taken from the metric or the English property, depending on the
            // model's unit system.
            double? maximumMeshSize = rModel.ModelInfo.UnitSystem == UnitSystem.SIMetric ? evaluated.Properties.MaxMeshSizeMetric : evaluated.Properties.MaxMeshSizeEnglish;

            if (maximumMeshSize != null && maximumMeshSize > 0) {
                rModel.SolverParameters.MaximumMeshSize = maximumMeshSize.Value;
            }

            // Set created and date times of project and model.
            rModel.ProjectInfo.CreationTime = DateTime.Now;
            rModel.ProjectInfo.ModificationTime = DateTime.Now;
            rModel.ModelInfo.UserDateTime = DateTime.Now;
        }

        /// <summary>
        /// Execute calls this after evaluator.Initialize and before the geometry code runs.
        /// </summary>
        private void InsertPointLoads() {
            foreach (PointLoadSpecs loadSpec in this.Model.PointLoads) {
                this.evaluator.AddPointLoad(loadSpec);
            }
        }
        private void InitVariables() {
            this.evaluator.SetScriptValue("DESIGN_CODE", (int)this.Model.DesignCode);
            this.evaluator.SetScriptValue("UNIT_SYSTEM", (int)this.Model.UnitSystem);
        }
        /// <summary>
        /// Builds an empty model in the session's unit system and design code. ApplicationVersion
        /// keeps three version parts, major.minor.build. The workspace bounds start at 100 by 100,
        /// and the circle segment count comes from the default limits.
        /// </summary>
        private MainStorageModel ConstructMainModel() {
            ProjectInfo projectInfo =
                new ProjectInfo() {
                    ApplicationVersion =
                        typeof(TemplateEngine)
                            .Assembly
                            .GetName()
                            .Version
                            .ToString(3),
                    CreationTime = DateTime.Now,
                    ModificationTime = DateTime.Now,
                    ProjectName = Strings.StringUntitled
                };
            LocalizationFacadeImpl helper = new LocalizationFacadeImpl();
            MatsLimits limits = new MatsLimits();
            ModelAttributes silimits =
                new ModelAttributes(
                    helper.GetUnitSystemSettings(UnitSystem.SIMetric));
            ModelAttributes uslimits =
                new ModelAttributes(
                    helper.GetUnitSystemSettings(UnitSystem.USCustomary));
            ModelInfo mInfo =
                new ModelInfo() {
                    UnitSystem = this.Model.UnitSystem,
                    DesignCode = this.Model.DesignCode,
                    RightWorkspaceBound = 100,
                    TopWorkspaceBound = 100,
                    UserDateTime = DateTime.Now,
                    ProjectDescription = string.Empty,
                    VerticalLabelOrderAndType = LabelOrderAndType.NumericalAscending,
                    HorizontalLabelOrderAndType = LabelOrderAndType.LetterAscending,
                    NumberOfSegmentsInCircle = limits.CircleSegments
                };
            SolverParameters pSolver = ModelFactory.CreateSolverParameters(mInfo.UnitSystem);

            // Only the attribute set for the session's unit system gets its unit names replaced;
            // the other set passes to the model unchanged.
            ModelAttributes dLimits =
                this.Model.UnitSystem == UnitSystem.SIMetric ?
                    silimits : uslimits;
            this.ChangeUnits(dLimits);

            // Convert model to chosen units system.
            MatsProjectUnitsConverter.ConvertSolverParameters(
                pSolver,
                mInfo.UnitSystem,
                dLimits);

            MainStorageModel rModel =
                new MainStorageModel(
                    mInfo,
                    silimits,
                    uslimits,
                    pSolver) {
                        ProjectInfo = projectInfo
                    };

            return rModel;
        }
        /// <summary>
        /// Sets each group of attributes to the unit the session resolved for that quantity, such
        /// as force for Pz loads and reactions, or moment for Mx, My and internal moments.
        /// </summary>
        private void ChangeUnits(ModelAttributes limits) {
            ResolvedUnits units = this.Model.Units;
            this.ChangeUnits(units.StructureDimension, limits.GeometryDimension, limits.PilesLength);
            this.ChangeUnits(units.SectionDimension, limits.SlabThickness, limits.SlabOffset, limits.DesignParametersTopLayerX, limits.DesignParametersTopLayerY, limits.DesignParametersBottomLayerX, limits.DesignParametersBottomLayerY, limits.ColumnXDim, limits.ColumnYDim, limits.PilesDimensions, limits.PilesEmbedment);
            this.ChangeUnits(units.Force, limits.LoadsConcentratedPz, limits.ReactionForce, limits.InternalForceForce);
            this.ChangeUnits(units.SoilStress, limits.SoilAllowablePressure);
            this.ChangeUnits(units.SoilSubgradeModulus, limits.SoilSubgradeModulus);
            this.ChangeUnits(units.Moment, limits.LoadsConcentratedMx, limits.LoadsConcentratedMy, limits.ReactionMoment, limits.InternalForceMoment);
            this.ChangeUnits(units.ForceArea, limits.LoadsSurfaceWz);
            this.ChangeUnits(units.YoungModulus, limits.ConcreteYoungsModulus, limits.PilesYoungModulus, limits.ReinforcementYoungsModulus);
            this.ChangeUnits(units.LinearStifness, limits.NodalSpringsSpringConstant, limits.PilesSpringConstant);
        }
        /// <summary>
        /// Each attribute's UnitName becomes the name of the unit's symbol; passing no attributes
        /// does nothing.
        /// </summary>
        private void ChangeUnits(IUnit unit, params AttributeData[] data) {
            foreach (AttributeData d in data)
                d.UnitName = unit.UnitSymbol.Name;
        }
    }
}
