namespace Drafting
{
    using System;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.Units;
    using MeldaZa.CoreAssets.Units.UnitSets;

    /// <summary>
    /// The axial spring constant of a pile from its section, length, Young's
    /// modulus and the allowable pressure of the soil at its tip. Inputs are in the common units of
    /// the unit system: inch, ksi and kip/in for US customary; meter, kN/m² and kN/m for SI metric.
    /// The pile shaft (E·A/L) and the soil under the tip (allowable pressure times the tip area,
    /// mobilised at a settlement of one percent of the pile width) act as two springs in series.
    /// </summary>
    public static class SpringConstantSolver
    {
        private const double TipSettlementPerWidth = 0.01;

        public static double ComputeSpringConstant(PileGeometry pile, double allowablePressure, double youngModulus)
        {
            double area = SectionArea(pile);
            double width = pile.PileType == PileType.Round || pile.PileType == PileType.Square ? pile.DimensionA : Math.Min(pile.DimensionA, pile.DimensionB);
            if (area <= 0 || width <= 0 || pile.Length <= 0)
            {
                return 0;
            }

            double shaft = youngModulus * area / pile.Length;
            double tip = allowablePressure * area / (TipSettlementPerWidth * width);
            return shaft <= 0 || tip <= 0 ? Math.Max(shaft, tip) : shaft * tip / (shaft + tip);
        }

        /// <summary>
        /// Round: diameter A; square: side A; rectangular: A by B; H types: depth A, flange width B,
        /// flange thickness C and web thickness D.
        /// </summary>
        private static double SectionArea(PileGeometry pile)
        {
            switch (pile.PileType)
            {
                case PileType.Round:
                    return Math.PI * pile.DimensionA * pile.DimensionA / 4;
                case PileType.Square:
                    return pile.DimensionA * pile.DimensionA;
                case PileType.Rectangular:
                    return pile.DimensionA * pile.DimensionB;
                default:
                    return 2 * pile.DimensionB * pile.DimensionC + (pile.DimensionA - 2 * pile.DimensionC) * pile.DimensionD;
            }
        }

        public static double ConvertAllowablePressureToTheCommonUnit(UnitSystem unitSystem, double allowablePressure, IUnit unit)
        {
            return UniversalUnitConverter.Convert(unit.UnitCode, CommonPressure(unitSystem), allowablePressure);
        }

        public static double ConvertYoungModulusToTheCommonUnit(UnitSystem unitSystem, double youngModulus, IUnit unit)
        {
            return UniversalUnitConverter.Convert(unit.UnitCode, CommonPressure(unitSystem), youngModulus);
        }

        /// <summary>
        /// Section dimensions are given in sectionUnit, length and embedment in lengthUnit.
        /// </summary>
        public static PileGeometry ConvertToCommonUnits(UnitSystem unitSystem, PileGeometry pile, IUnit sectionUnit, IUnit lengthUnit)
        {
            Enum common = unitSystem == UnitSystem.SIMetric ? LengthUnit.Meter : LengthUnit.Inch;
            Func<IUnit, double, double> convert = (unit, value) => UniversalUnitConverter.Convert(unit.UnitCode, common, value);
            return new PileGeometry(pile.PileType, convert(lengthUnit, pile.Length), convert(lengthUnit, pile.Embedment),
                convert(sectionUnit, pile.DimensionA), convert(sectionUnit, pile.DimensionB), convert(sectionUnit, pile.DimensionC), convert(sectionUnit, pile.DimensionD));
        }

        public static double ConvertSpringConstantToTheCurrentUnit(UnitSystem unitSystem, double springConstant, IUnit unit)
        {
            Enum common = unitSystem == UnitSystem.SIMetric ? ForcePerLengthUnit.KiloNewtonPerMeter : ForcePerLengthUnit.KiloPoundForcePerInch;
            return UniversalUnitConverter.Convert(common, unit.UnitCode, springConstant);
        }

        private static Enum CommonPressure(UnitSystem unitSystem)
        {
            return unitSystem == UnitSystem.SIMetric ? ForcePerAreaUnit.KiloNewtonPerSquareMeter : ForcePerAreaUnit.KiloPoundForcePerSquareInch;
        }
    }
}
