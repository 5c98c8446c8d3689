namespace MeldaZa.CoreAssets.AppManager.Mats.Solver
{
    using System.Collections.Generic;
    using System.Linq;
    using App.Factories;
    using App.ModelMapping;
    using Geometry.Meshing;
    using Results;
    using StorageModel;
    using StorageModel.Entities;
    using Units;

    /// <summary>
    /// What one reading of solver results works on: the models, the results being filled, the
    /// solver's units and the units of the input model.
    /// </summary>
    internal sealed class SolverInteropContext
    {
        public SolverInteropContext(MainStorageModel input, AnalyticalModel analytical, SolverResultsModel results, MainStorageModel design)
        {
            this.Input = input;
            this.Analytical = analytical;
            this.Results = results;

            var units = new LocalizationFacadeImpl().GetUnitSystemSettings(input.ModelInfo.UnitSystem);
            ModelAttributeLoader.Load(units, input.ModelAttributes);
            this.InputUnits = units;

            this.SlabsCache = input.SlabDefinitions.ToDictionary(a => a.Label);
            this.SoilsCache = input.SoilDefinitions.ToDictionary(a => a.Label);
            this.PressureConversionFactor = (float)ForcePerAreaConverter.GetPressureConversionFactor(this.SolverUnits.MAT_QA_UNIT, (ForcePerAreaUnit)units.SoilAllowablePressure.UnitCode);
        }

        /// <summary>
        /// The model in the project's own units, which the result tables are read for.
        /// </summary>
        public MainStorageModel Input { get; }

        public AnalyticalModel Analytical { get; }

        public SolverResultsModel Results { get; }

        public SolverUnitSettings SolverUnits { get; } = SolverUnitSettings.CreateImperial();

        public App.Units.UnitDefinitions InputUnits { get; }

        public ForceConverter ForceConverter { get; } = new ForceConverter();

        public LengthConverter LengthConverter { get; } = new LengthConverter();

        /// <summary>
        /// From the solver's soil pressure unit to the input's allowable pressure unit.
        /// </summary>
        public float PressureConversionFactor { get; }

        public Dictionary<string, SlabDefinition> SlabsCache { get; }

        public Dictionary<string, SoilDefinition> SoilsCache { get; }
    }
}
