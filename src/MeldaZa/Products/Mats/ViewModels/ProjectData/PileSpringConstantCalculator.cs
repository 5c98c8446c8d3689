/*
 * Works out a pile's spring constant when the pile is set to auto-calculate it, and returns null
 * otherwise. The pile's length and dimensions, the soil's allowable pressure and the pile's
 * Young's modulus are converted from the user's selected units into a common unit set chosen by
 * the model's unit system. These values are passed to SpringConstantSolver, and the result is
 * converted back to the selected spring-constant unit and rounded. Each helper falls back to the
 * constructor's project model when no model is passed.
 */
namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
  using System;
  using Drafting;
  using MeldaZa.CoreAssets.Units;
  using MeldaZa.CoreAssets.Units.UnitSets;
  using MeldaZa.Products.Mats.Model;
  using MeldaZa.Products.Mats.Model.Entities;

  internal sealed class PileSpringConstantCalculator
  {
    private readonly MatsModel projectModel;

    public PileSpringConstantCalculator(MatsModel projectModel)
    {
      this.projectModel = projectModel;
    }

    public double? CalculateSpringConstant(PileDefinitionModel pile, MatsModel model = null)
    {
      if (pile.IsSpringAutoCalculated == false)
      {
        return null;
      }

      double springConstant = SpringConstantSolver.ComputeSpringConstant(ConvertPileGeometryToTheCommonUnit(pile, model),
        ConvertAllowablePressureToTheCommonUnit(pile.Soil.AllowablePressure, model),
        ConvertYoungModulusToTheCommonUnit(pile.YoungModulus, model));

      double convertedSpringConstant = ConvertSpringConstantToTheCurrentUnit(springConstant, model);
      // Rounding uses the precision of the constructor's project model, even when another model is
      // passed in.
      return Math.Round(convertedSpringConstant, projectModel.Units.PilesSpringConstant.Precision);
    }

    private PileGeometry ConvertPileGeometryToTheCommonUnit(PileDefinitionModel pile, MatsModel model = null)
    {
      model = model ?? projectModel;
      IUnitSet imperialUnits = model.Units.PilesDimensions.UnitSet;
      // Length is converted with the PilesLength unit set from its selected unit, held in
      // imperialUnit. DimensionA to DimensionD are converted with the PilesDimensions unit set
      // from its selected unit, held in metricUnit.
      IGenericUnitConverter imperialConverter = model.Units.PilesDimensions.UnitSet;
      IGenericUnitConverter metricConverter = model.Units.PilesLength.UnitSet;
      IUnit imperialUnit = model.Units.PilesLength.SelectedUnit;
      IUnit metricUnit = model.Units.PilesDimensions.SelectedUnit;
      // The common length unit is centimeters for SIMetric and inches otherwise, looked up in the
      // dimensions' unit set.
      IUnit commonUnitsUnit = imperialUnits.GetUnit(model.ModelInfo.UnitSystem == UnitSystem.SIMetric
        ? LengthUnit.Centimeter
        : LengthUnit.Inch);

      if (model.ModelInfo.UnitSystem == UnitSystem.SIMetric)
      {
        // In SIMetric each centimeter value is divided by 100, giving meters, so a 250 cm length
        // reaches the solver as 2.5. The third argument is passed as 0 in both branches.
        return new PileGeometry(pile.Type,
          metricConverter.Convert(imperialUnit, commonUnitsUnit, pile.Length) / 100f, 0f,
          imperialConverter.Convert(metricUnit, commonUnitsUnit, pile.DimensionA) / 100f,
          imperialConverter.Convert(metricUnit, commonUnitsUnit, pile.DimensionB) / 100f,
          imperialConverter.Convert(metricUnit, commonUnitsUnit, pile.DimensionC) / 100f,
          imperialConverter.Convert(metricUnit, commonUnitsUnit, pile.DimensionD) / 100f);
      }

      // For any other unit system the values go to the solver in inches without scaling.
      return new PileGeometry(pile.Type,
        metricConverter.Convert(imperialUnit, commonUnitsUnit, pile.Length), 0f,
        imperialConverter.Convert(metricUnit, commonUnitsUnit, pile.DimensionA),
        imperialConverter.Convert(metricUnit, commonUnitsUnit, pile.DimensionB),
        imperialConverter.Convert(metricUnit, commonUnitsUnit, pile.DimensionC),
        imperialConverter.Convert(metricUnit, commonUnitsUnit, pile.DimensionD));
    }

    private double ConvertAllowablePressureToTheCommonUnit(double allowablePressure, MatsModel model)
    {
      model = model ?? projectModel;
      IUnitSet unitSet = model.Units.SoilAllowablePressure.UnitSet;
      IGenericUnitConverter unitConverter = unitSet;
      IUnit selectedUnit = model.Units.SoilAllowablePressure.SelectedUnit;
      // Allowable pressure goes to the solver in kN/m² for SIMetric and in ksi otherwise.
      IUnit commonUnit = unitSet.GetUnit(model.ModelInfo.UnitSystem == UnitSystem.SIMetric
        ? ForcePerAreaUnit.KiloNewtonPerSquareMeter
        : ForcePerAreaUnit.KiloPoundForcePerSquareInch);

      return unitConverter.Convert(selectedUnit, commonUnit, allowablePressure);
    }

    private double ConvertYoungModulusToTheCommonUnit(double youngModulus, MatsModel model)
    {
      model = model ?? projectModel;
      IUnitSet unitSet = model.Units.PilesYoungModulus.UnitSet;
      UnitSystem unitSystem = model.ModelInfo.UnitSystem;
      IGenericUnitConverter unitConverter = unitSet;
      IUnit selectedUnit = model.Units.PilesYoungModulus.SelectedUnit;
      IUnit commonUnit = unitSet.GetUnit(
        unitSystem == UnitSystem.SIMetric
          ? ForcePerAreaUnit.MegaPascal
          : ForcePerAreaUnit.KiloPoundForcePerSquareInch);

      // In SIMetric the value is multiplied by 1000 before converting from the selected unit to
      // MPa, so an entered 30 is converted as 30000. Otherwise it is converted to ksi as entered.
      return unitConverter.Convert(selectedUnit, commonUnit,
        unitSystem == UnitSystem.SIMetric ? youngModulus * 1000 : youngModulus);
    }

    private double ConvertSpringConstantToTheCurrentUnit(double springConstant, MatsModel model)
    {
      model = model ?? projectModel;
      IUnitSet unitSet = model.Units.PilesSpringConstant.UnitSet;
      IGenericUnitConverter unitConverter = unitSet;
      IUnit selectedUnit = model.Units.PilesSpringConstant.SelectedUnit;
      IUnit commonUnit = unitSet.GetUnit(
        model.ModelInfo.UnitSystem == UnitSystem.SIMetric
          ? ForcePerLengthUnit.KiloNewtonPerMeter
          : ForcePerLengthUnit.KiloPoundForcePerInch);

      // The solver result is read as kN/m for SIMetric or kip/in otherwise and converted into the
      // selected unit, so the unit order is the reverse of the input conversions.
      return unitConverter.Convert(commonUnit, selectedUnit, springConstant);
    }
  }
}
