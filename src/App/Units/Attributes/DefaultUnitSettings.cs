/*
 * Sets a default unit for each structural quantity and attaches numeric limits to each quantity in
 * the units the user may pick. DefaultUnitSettings assigns one unit symbol per input and output
 * quantity: lengths in millimetres or metres, stresses in megapascals, forces in kilonewtons.
 * ValidatedUnitSettings hands an SI metric defaults object and a fresh DefaultUnitSettings to its
 * base, then chains ValidationFor calls that give a minimum and maximum per unit. Ranges for one
 * quantity in different units mostly describe the same physical span, so a value converted between
 * units keeps the same limits.
 */
using App.Units;
using MeldaZa.CoreAssets.Units.UnitSets;

namespace App.Units.Attributes
{
    /// <summary>
    /// Unit choices only; numeric limits for these quantities are set in ValidatedUnitSettings.
    /// </summary>
    internal sealed class DefaultUnitSettings : StructuralUnitSet
    {
        public DefaultUnitSettings()
        {
            GeometryAngle = UnitSymbolProvider.Degree;
            GeometryDimension = UnitSymbolProvider.Meter;

            SlabThickness = UnitSymbolProvider.Millimeter;
            SlabOffset = UnitSymbolProvider.Millimeter;

            SoilSubgradeModulus = UnitSymbolProvider.KilonewtonPerCubicMeter;
            SoilAllowablePressure = UnitSymbolProvider.KilonewtonPerSquareMeter;

            ReinforcementYieldStrength = UnitSymbolProvider.Megapascal;
            ReinforcementYoungsModulus = UnitSymbolProvider.Megapascal;

            NodalSpringsCompressionConstant = UnitSymbolProvider.KilonewtonPerMeter;
            NodalSpringsTensionConstant = UnitSymbolProvider.KilonewtonPerMeter;
            NodalSpringsRotationalSpringConstant = UnitSymbolProvider.KilonewtonMeterPerRadian;

            ColumnXDim = UnitSymbolProvider.Millimeter;
            ColumnYDim = UnitSymbolProvider.Millimeter;

            // Each helper assigns its own separate group of properties, so their call order does
            // not change the result.
            InitializeConcrete();
            InitializeDesignParameters();
            InitializeLoads();
            InitializePiles();
            InitializeOutputs();
        }

        private void InitializeConcrete()
        {
            ConcreteCompressiveStrength = UnitSymbolProvider.Megapascal;
            ConcreteDensityAndUnitWeight = UnitSymbolProvider.KilogramPerCubicMeter;
            // The flags agree with the kg/m³ unit chosen above: that combined quantity is entered
            // as a density, not as a unit weight.
            IsConcreteDensitySupported = true;
            IsConcreteUnitWeightSupported = false;
            ConcreteYoungsModulus = UnitSymbolProvider.Megapascal;
            // Poisson's ratio has no dimension, so it uses the plain constant unit.
            ConcretePoissonRatio = UnitSymbolProvider.ConstantValue;
        }

        private void InitializeDesignParameters()
        {
            DesignParametersTopLayerX = UnitSymbolProvider.Millimeter;
            DesignParametersTopLayerY = UnitSymbolProvider.Millimeter;
            DesignParametersBottomLayerX = UnitSymbolProvider.Millimeter;
            DesignParametersBottomLayerY = UnitSymbolProvider.Millimeter;
            DesignParametersReinforcementAngle = UnitSymbolProvider.Degree;
            // The ratio is shown in percent, while the angle above uses degrees.
            DesignParametersReinforcementRatio = UnitSymbolProvider.Percent;
        }

        private void InitializeLoads()
        {
            // Surface loads default to pascals, unlike the kilonewton units of the other loads;
            // ValidatedUnitSettings gives the Pa range as ±1e9.
            LoadsSurfaceWz = UnitSymbolProvider.Pascal;
            LoadsLineWz = UnitSymbolProvider.KilonewtonPerMeter;

            LoadsConcentratedPz = UnitSymbolProvider.Kilonewton;
            LoadsConcentratedMx = UnitSymbolProvider.KilonewtonMeter;
            LoadsConcentratedMy = UnitSymbolProvider.KilonewtonMeter;
        }

        private void InitializePiles()
        {
            PilesDimensions = UnitSymbolProvider.Millimeter;
            PilesEmbedment = UnitSymbolProvider.Millimeter;
            PilesTensionConstant = UnitSymbolProvider.KilonewtonPerMeter;
            PilesCompressionConstant = UnitSymbolProvider.KilonewtonPerMeter;
            PilesLength = UnitSymbolProvider.Meter;
            PilesYoungModulus = UnitSymbolProvider.Megapascal;
        }

        /// <summary>
        /// Result quantities: strains have no dimension and rotations use radians, while stresses
        /// and forces match the input units.
        /// </summary>
        private void InitializeOutputs()
        {
            DisplacementTranslation = UnitSymbolProvider.Millimeter;
            DisplacementRotation = UnitSymbolProvider.Radian;

            StrainNormalStrain = UnitSymbolProvider.ConstantValue;
            StrainShearStrain = UnitSymbolProvider.ConstantValue;

            ReactionForce = UnitSymbolProvider.Kilonewton;
            ReactionMoment = UnitSymbolProvider.KilonewtonMeter;

            InternalForceForce = UnitSymbolProvider.Kilonewton;
            InternalForceMoment = UnitSymbolProvider.KilonewtonMeter;
            InternalForceIntensityForcePerLength = UnitSymbolProvider.KilonewtonPerMeter;
            InternalForceIntensityMomentPerLength = UnitSymbolProvider.KilonewtonMeterPerMeter;

            StressNormalStress = UnitSymbolProvider.Megapascal;
            StressShearStrain = UnitSymbolProvider.Megapascal;

            ReinforcementArea = UnitSymbolProvider.MillimeterSquared;
            ReinforcementAreaPerLength = UnitSymbolProvider.MillimeterSquaredPerMeter;
        }
    }

    /// <summary>
    /// Builds its base from the SI metric defaults and a new DefaultUnitSettings, then sets
    /// per-unit limits on the resulting quantities.
    /// </summary>
    internal sealed class ValidatedUnitSettings : StructureUnitAttributes
    {
        public ValidatedUnitSettings()
            : base(new SiMetricUnitDefaults(), new DefaultUnitSettings())
        {
            #region

            // One range with lower bound 0.00001 and null passed as the upper bound, given without
            // a unit symbol, unlike every other quantity here.
            GeometryDimension
                .ValidationForAll(0.00001, null);

            // Thickness Validation
            SlabThickness
                .ValidationFor(UnitSymbolProvider.Millimeter, 0.01, 1000.0 * 25.4)
                .ValidationFor(UnitSymbolProvider.Centimeter, 0.001, 100.0 * 25.4);

            // The offset may be zero, while thickness needs at least 0.01 mm; both cap at 1000 ×
            // 25.4 = 25400 mm, which equals 2540 cm.
            SlabOffset
                .ValidationFor(UnitSymbolProvider.Millimeter, 0.0, 1000.0 * 25.4)
                .ValidationFor(UnitSymbolProvider.Centimeter, 0.0, 100.0 * 25.4);

            // Subgrade modulus validation
            SoilSubgradeModulus
                .ValidationFor(UnitSymbolProvider.KilonewtonPerCubicMeter, 0, 1.57e+8)
                .ValidationFor(UnitSymbolProvider.MegaNewtonPerCubicMeter, 0, 157000);

            // The three ranges match: 0.01 kPa = 0.00001 MPa and 48000 kPa = 48 MPa, and kN/m²
            // shares the kPa numbers.
            SoilAllowablePressure
                .ValidationFor(UnitSymbolProvider.Kilopascal, 0.01, 48 * 1000)
                .ValidationFor(UnitSymbolProvider.Megapascal, 0.00001, 48)
                .ValidationFor(UnitSymbolProvider.KilonewtonPerSquareMeter, 0.01, 48 * 1000);

            // Concrete modulus validation
            ConcreteCompressiveStrength
                .ValidationFor(UnitSymbolProvider.Megapascal, 3, 300)
                .ValidationFor(UnitSymbolProvider.Kilopascal, 300, 300000);

            // Only kg/m³ is given a range, matching the density-only setting in
            // DefaultUnitSettings.
            ConcreteDensityAndUnitWeight
                .ValidationFor(UnitSymbolProvider.KilogramPerCubicMeter, 400, 8000);

            ConcretePoissonRatio
                .ValidationFor(UnitSymbolProvider.ConstantValue, 0, 0.5);

            // The two ranges match: 1 MPa = 0.001 GPa and 1e10 MPa = 1e7 GPa.
            ConcreteYoungsModulus
                .ValidationFor(UnitSymbolProvider.Megapascal, 1, 1e10)
                .ValidationFor(UnitSymbolProvider.Gigapascal, 0.001, 1e7);

            // Each layer caps at 100 × 25.4 = 2540 mm, the same length as 10 × 25.4 = 254 cm; the
            // four layer entries use identical ranges.
            DesignParametersTopLayerX
                .ValidationFor(UnitSymbolProvider.Millimeter, 0.0, 100 * 25.4)
                .ValidationFor(UnitSymbolProvider.Centimeter, 0.0, 10 * 25.4);

            DesignParametersTopLayerY
                .ValidationFor(UnitSymbolProvider.Millimeter, 0.0, 100 * 25.4)
                .ValidationFor(UnitSymbolProvider.Centimeter, 0.0, 10 * 25.4);

            DesignParametersBottomLayerX
                .ValidationFor(UnitSymbolProvider.Millimeter, 0.0, 100 * 25.4)
                .ValidationFor(UnitSymbolProvider.Centimeter, 0.0, 10 * 25.4);

            DesignParametersBottomLayerY
                .ValidationFor(UnitSymbolProvider.Millimeter, 0.0, 100 * 25.4)
                .ValidationFor(UnitSymbolProvider.Centimeter, 0.0, 10 * 25.4);

            // Both units take the same 0 to 50 numbers, with no factor of 100 between them.
            DesignParametersReinforcementRatio
                .ValidationFor(UnitSymbolProvider.ConstantValue, 0.0, 50.0)
                .ValidationFor(UnitSymbolProvider.Percent, 0.0, 50.0);
            #endregion

            // Input Loads validation
            LoadsSurfaceWz
                .ValidationFor(UnitSymbolProvider.Pascal, -1e9, 1e9)
                .ValidationFor(UnitSymbolProvider.Kilopascal, UnitSymbolProvider.KilonewtonPerSquareMeter,
                    -1e6, 1e6);

            // Line loads are limited to non-negative values, while surface and concentrated loads
            // allow either sign.
            LoadsLineWz
                .ValidationFor(UnitSymbolProvider.KilonewtonPerMeter, 0, 1e3)
                .ValidationFor(UnitSymbolProvider.NewtonPerMeter, 0, 1e6);

            LoadsConcentratedPz
                .ValidationFor(UnitSymbolProvider.Kilonewton, -1e9, 1e9)
                .ValidationFor(UnitSymbolProvider.Newton, -1e12, 1e12);

            // Each step down in unit raises the limit by 1000: 1e9 kN·m = 1e12 N·m = 1e15 N·mm.
            // The My entry below repeats this.
            LoadsConcentratedMx
                .ValidationFor(UnitSymbolProvider.KilonewtonMeter, -1e9, 1e9)
                .ValidationFor(UnitSymbolProvider.NewtonMeter, -1e12, 1e12)
                .ValidationFor(UnitSymbolProvider.NewtonMillimeter, -1e15, 1e15);

            LoadsConcentratedMy
                .ValidationFor(UnitSymbolProvider.KilonewtonMeter, -1e9, 1e9)
                .ValidationFor(UnitSymbolProvider.NewtonMeter, -1e12, 1e12)
                .ValidationFor(UnitSymbolProvider.NewtonMillimeter, -1e15, 1e15);

            // Reinforcement steel validation
            ReinforcementYieldStrength
                .ValidationFor(UnitSymbolProvider.Megapascal, 175, 5000)
                .ValidationFor(UnitSymbolProvider.Kilopascal, 175 * 1000, 5e6);

            // The two ranges match: 7 to 693 GPa is 7000 to 693000 MPa.
            ReinforcementYoungsModulus
                .ValidationFor(UnitSymbolProvider.Gigapascal, 7, 693)
                .ValidationFor(UnitSymbolProvider.Megapascal, 7000, 693000);

            // Nodal Springs validation
            NodalSpringsSpringConstant
                .ValidationFor(UnitSymbolProvider.KilonewtonPerMeter, 1, 1e30)
                .ValidationFor(UnitSymbolProvider.MeganewtonPerMeter, 1e-3, 1e27);

            // Tension constants may be zero, while the spring constant above needs at least 1 kN/m
            // (1e-3 MN/m); the upper limits keep the 1000 factor.
            NodalSpringsTensionConstant
                .ValidationFor(UnitSymbolProvider.KilonewtonPerMeter, 0, 1e30)
                .ValidationFor(UnitSymbolProvider.MeganewtonPerMeter, 0, 1e27);

            // The two ranges match: 1e3 MN·m/rad = 1e6 kN·m/rad, with zero allowed.
            NodalSpringsRotationalSpringConstant
                .ValidationFor(UnitSymbolProvider.MeganewtonMeterPerRadian, 0, 1e3)
                .ValidationFor(UnitSymbolProvider.KilonewtonMeterPerRadian, 0, 1e6);

            // Columns validation
            ColumnXDim
                .ValidationFor(UnitSymbolProvider.Millimeter, 1, 1e6)
                .ValidationFor(UnitSymbolProvider.Centimeter, 1e-3, 1000 * 100);

            // Same ranges as the X dimension: 1e6 mm, which is 1e5 cm, at the top.
            ColumnYDim
                .ValidationFor(UnitSymbolProvider.Millimeter, 1, 1e6)
                .ValidationFor(UnitSymbolProvider.Centimeter, 1e-3, 1000 * 100);

            // Piles validation
            PilesSpringConstant
                .ValidationFor(UnitSymbolProvider.KilonewtonPerMeter, 1, 1e30)
                .ValidationFor(UnitSymbolProvider.MeganewtonPerMeter, 1e-3, 1e27);

            PilesTensionConstant
                .ValidationFor(UnitSymbolProvider.KilonewtonPerMeter, 1, 1e30)
                .ValidationFor(UnitSymbolProvider.MeganewtonPerMeter, 1e-3, 1e27);

            PilesDimensions
                .ValidationFor(UnitSymbolProvider.Millimeter, 1e-2, 10000)
                .ValidationFor(UnitSymbolProvider.Centimeter, 1e-3, 1000);

            // Same ranges as the slab offset: up to 25400 mm, which is 2540 cm, with zero allowed.
            PilesEmbedment
                .ValidationFor(UnitSymbolProvider.Millimeter, 0, 1000 * 25.4)
                .ValidationFor(UnitSymbolProvider.Centimeter, 0, 100 * 25.4);

            // The two ranges match: 0.01 m = 1 cm and 1000 m = 1000 × 100 cm.
            PilesLength
                .ValidationFor(UnitSymbolProvider.Meter, 0.01, 1000)
                .ValidationFor(UnitSymbolProvider.Centimeter, 1, 1000 * 100);

            // The two ranges match: 0.01 MPa = 0.00001 GPa and 1e7 MPa = 1e4 GPa.
            PilesYoungModulus
                .ValidationFor(UnitSymbolProvider.Megapascal, 0.01, 10000000)
                .ValidationFor(UnitSymbolProvider.Gigapascal, 0.00001, 10000);
        }
    }
}
