/*
 * Sets the accepted input ranges for structural quantities under US customary units. The
 * constructor hands a US customary unit configuration and default settings to the
 * StructureUnitAttributes base. Then, for each quantity attribute the base exposes, it chains
 * ValidationFor calls that give a unit symbol with a lower and an upper limit. A call naming
 * FootInch and Foot gives both symbols one shared range. Many quantities list the same span scaled
 * per unit, so 0.5 ksi, 500 psi and 72 ksf (0.5 × 144) mark one concrete strength floor.
 */
using App.Units;
using MeldaZa.CoreAssets.Units.UnitSets;

namespace App.Units.Attributes
{
    internal sealed class UnitValidationRules
        : StructureUnitAttributes
    {
        public UnitValidationRules()
            : base(new UsCustomaryUnitConfiguration(), new UsCustomaryDefaultUnitSettings())
        {
			// GeometryDimension gets a single call covering every unit instead of a per-unit list,
			// with 1E-5 as the first limit and null for the second.
			this.GeometryDimension.ValidationForAll(1E-5, null);
			// Slab thickness must be at least 1E-3 in each unit, so a zero thickness falls outside
			// its range, while SlabOffset below starts at 0.
			this.SlabThickness.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 1E-3, 85)
				.ValidationFor(UnitSymbolProvider.Inch, 1E-3, 1000);
			this.SlabOffset.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 0, 85)
				.ValidationFor(UnitSymbolProvider.Inch, 0, 1000);
			// 1 kcf equals 1000 pcf and 1E6 kcf equals 1E9 pcf, so both units cover the same span.
			this.SoilSubgradeModulus.
				ValidationFor(UnitSymbolProvider.KilopoundForcePerCubicFoot, 1, 1E6)
				.ValidationFor(UnitSymbolProvider.PoundForcePerCubicFoot, 1E3, 1E9);
			// These limits convert at 1000 psi and 144 ksf per ksi: 0.01 ksi = 10 psi = 1.44 ksf,
			// and 1000 ksi = 1E6 psi = 144000 ksf.
			this.SoilAllowablePressure.
				ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareInch, 0.01, 1000)
				.ValidationFor(UnitSymbolProvider.PoundForcePerSquareInch, 10, 1E6)
				.ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareFoot, 1.44, 144000);
			this.ConcreteCompressiveStrength.
				ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareInch, 0.5, 50)
				.ValidationFor(UnitSymbolProvider.PoundForcePerSquareInch, 500, 50000)
				.ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareFoot, 72, 7200);
			this.ConcreteDensityAndUnitWeight.
				ValidationFor(UnitSymbolProvider.PoundForcePerCubicFoot, 25, 500);
			// Poisson's ratio has no unit, so it uses ConstantValue with the range 0 to 0.5.
			this.ConcretePoissonRatio.ValidationFor(UnitSymbolProvider.ConstantValue, 0, 0.5);
			this.ConcreteYoungsModulus.
				ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareInch, 1, 1E10)
				.ValidationFor(UnitSymbolProvider.PoundForcePerSquareInch, 1E3, 1E13)
				.ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareFoot, 144, 1.44E12);
			this.DesignParametersTopLayerX.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 0, 8.5)
				.ValidationFor(UnitSymbolProvider.Inch, 0, 100);
			this.DesignParametersTopLayerY.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 0, 8.5)
				.ValidationFor(UnitSymbolProvider.Inch, 0, 100);
			this.DesignParametersBottomLayerX.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 0, 8.5)
				.ValidationFor(UnitSymbolProvider.Inch, 0, 100);
			this.DesignParametersBottomLayerY.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 0, 8.5)
				.ValidationFor(UnitSymbolProvider.Inch, 0, 100);
			// The reinforcement ratio gets the same 0 to 50 range whether it is entered as a plain
			// constant or as a percent.
			this.DesignParametersReinforcementRatio.
				ValidationFor(UnitSymbolProvider.ConstantValue, 0, 50)
				.ValidationFor(UnitSymbolProvider.Percent, 0, 50);
			// Surface loads, concentrated forces and moments accept negative values within
			// symmetric limits; line loads and every quantity after the moments start at zero or
			// above.
			this.LoadsSurfaceWz.
				ValidationFor(UnitSymbolProvider.PoundForcePerSquareFoot, -1E9, 1E9)
				.ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareFoot, -1E+06, 1E+06);
			this.LoadsLineWz.
				ValidationFor(UnitSymbolProvider.KilopoundForcePerFoot, 0, 1000)
				.ValidationFor(UnitSymbolProvider.PoundForcePerFoot, 0, 1E+06)
				.ValidationFor(UnitSymbolProvider.PoundForcePerInch, 0, 1000);
			this.LoadsConcentratedPz.
				ValidationFor(UnitSymbolProvider.KilopoundForce, -1E9, 1E9)
				.ValidationFor(UnitSymbolProvider.PoundForce, -1E12, 1E12);
			// The moment limits are one span in four units: 1E9 ft-kip = 1E12 ft-lb = 1.2E10
			// in-kip (×12) = 1.2E13 in-lb.
			this.LoadsConcentratedMx.
				ValidationFor(UnitSymbolProvider.FootKilopoundForce, -1E9, 1E9)
				.ValidationFor(UnitSymbolProvider.FootPoundForce, -1E12, 1E12)
				.ValidationFor(UnitSymbolProvider.InchKilopoundForce, -1.2E+10, 1.2E+10)
				.ValidationFor(UnitSymbolProvider.InchPoundForce, -1.2E+13, 1.2E+13);
			this.LoadsConcentratedMy.
				ValidationFor(UnitSymbolProvider.FootKilopoundForce, -1E9, 1E9)
				.ValidationFor(UnitSymbolProvider.FootPoundForce, -1E12, 1E12)
				.ValidationFor(UnitSymbolProvider.InchKilopoundForce, -1.2E+10, 1.2E+10)
				.ValidationFor(UnitSymbolProvider.InchPoundForce, -1.2E+13, 1.2E+13);
			// The f-suffixed literals here and below are whole numbers that a float holds exactly,
			// so they widen to the same double values as unsuffixed ones.
			this.ReinforcementYieldStrength.
				ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareInch, 25, 1000)
				.ValidationFor(UnitSymbolProvider.PoundForcePerSquareInch, 25000, 1.0E6f)
				.ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareFoot, 3600, 144000);
			this.ReinforcementYoungsModulus.
				ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareInch, 1000, 99000.0f)
				.ValidationFor(UnitSymbolProvider.PoundForcePerSquareInch, 1.0E6f, 99000000f)
				.ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareFoot, 144000, 14256000);
			this.NodalSpringsSpringConstant.
				ValidationFor(UnitSymbolProvider.KilopoundForcePerFoot, 1, 1E30)
				.ValidationFor(UnitSymbolProvider.PoundForcePerFoot, 1000, 1.0E33)
				.ValidationFor(UnitSymbolProvider.PoundForcePerInch, 80.0f, 8.4E+31)
				.ValidationFor(UnitSymbolProvider.KilopoundForcePerInch, 0.1, 8.4E+28);
			// Nodal spring tension constants may be 0, whereas the pile tension constant below
			// starts at 1 kip/ft, like the pile spring constant.
			this.NodalSpringsTensionConstant.
				ValidationFor(UnitSymbolProvider.KilopoundForcePerFoot, 0, 1E30)
				.ValidationFor(UnitSymbolProvider.PoundForcePerFoot, 0, 1E33)
				.ValidationFor(UnitSymbolProvider.PoundForcePerInch, 0, 8.4E+31)
				.ValidationFor(UnitSymbolProvider.KilopoundForcePerInch, 0, 8.4E+28);
			this.NodalSpringsRotationalSpringConstant.
				ValidationFor(UnitSymbolProvider.FootKilopoundForcePerRadian, 0, 1000)
				.ValidationFor(UnitSymbolProvider.InchPoundForcePerRadian, 0, 1000);
			// The 0.083 ft floor is about one inch (1/12 ft ≈ 0.0833), in line with the 1-inch
			// floor for Inch.
			this.ColumnXDim.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 0.083, 85000)
				.ValidationFor(UnitSymbolProvider.Inch, 1, 1E+06);
			this.ColumnYDim.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 0.083, 85000)
				.ValidationFor(UnitSymbolProvider.Inch, 1, 1E+06);
			this.PilesSpringConstant.
				ValidationFor(UnitSymbolProvider.KilopoundForcePerFoot, 1, 1E30)
				.ValidationFor(UnitSymbolProvider.PoundForcePerFoot, 1000, 1E33)
				.ValidationFor(UnitSymbolProvider.KilopoundForcePerInch, 0.1, 8.4E+28)
				.ValidationFor(UnitSymbolProvider.PoundForcePerInch, 80, 8.4E+31);
			this.PilesTensionConstant.
				ValidationFor(UnitSymbolProvider.KilopoundForcePerFoot, 1, 1E30)
				.ValidationFor(UnitSymbolProvider.PoundForcePerFoot, 1000, 1E33)
				.ValidationFor(UnitSymbolProvider.KilopoundForcePerInch, 0.1, 8.4E+28)
				.ValidationFor(UnitSymbolProvider.PoundForcePerInch, 80, 8.4E+31);
			this.PilesDimensions.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 0.001, 35)
				.ValidationFor(UnitSymbolProvider.Inch, 0.01, 400);
			this.PilesEmbedment.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 0, 8.5)
				.ValidationFor(UnitSymbolProvider.Inch, 0, 1000);
			// The pile length caps derive from 3280 ft: ×12 gives 39360 in, and ÷3 gives about
			// 1093.3 yd, listed as 1094.
			this.PilesLength.
				ValidationFor(UnitSymbolProvider.FootInch, UnitSymbolProvider.Foot, 0.01, 3280)
				.ValidationFor(UnitSymbolProvider.Yard, 0.004, 1094)
				.ValidationFor(UnitSymbolProvider.Inch, 0.12, 39360);
			// Pile modulus spans 0.01 ksi (10 psi, 1.44 ksf) up to 6.8E7 ksi (6.8E10 psi, 9.792E9
			// ksf).
			this.PilesYoungModulus.
				ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareInch, 0.01, 6.8E+07f)
				.ValidationFor(UnitSymbolProvider.PoundForcePerSquareInch, 10.0f, 68000000000)
				.ValidationFor(UnitSymbolProvider.KiloPoundForcePerSquareFoot, 1.44, 9792000000);
		}
    }
}
