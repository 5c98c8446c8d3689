/*
 * Builds one symbol object per unit and hands it out by unit code. Static initialisers run top to
 * bottom: all the public fields are created first, and the map at the end then stores those same
 * references. The map must therefore stay below every field it names, or it would capture null.
 * Unit's constructor looks its symbol up here, which ties every Unit to these shared objects. A
 * code listed twice in the map makes the initialiser throw, and the class then fails on first use.
 */
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.Units.Localization;

namespace MeldaZa.CoreAssets.Units.UnitSets
{
    /// <summary>
    /// The one symbol instance of each unit. Symbols are compared by reference, so every unit of a
    /// given code shares the instance kept here. Name is the stored identifier of the unit and
    /// Symbol the text shown beside values.
    /// </summary>
    public static class UnitSymbolProvider
    {
        /// <summary>
        /// Each field pairs the stored Name with the display Symbol. The two are independent
        /// strings, and Name need not match the enum member's spelling.
        /// </summary>
        public static readonly IUnitSymbol Millimeter = new UnitSymbol("Millimeter", "mm");

        public static readonly IUnitSymbol Centimeter = new UnitSymbol("Centimeter", "cm");

        public static readonly IUnitSymbol Meter = new UnitSymbol("Meter", "m");

        public static readonly IUnitSymbol Inch = new UnitSymbol("Inch", "in");

        public static readonly IUnitSymbol Foot = new UnitSymbol("Foot", "ft");

        /// <summary>
        /// FootInch gets its own instance and text even though LengthConverter gives it the same
        /// factor as Foot, so the two stay apart by reference while converting alike.
        /// </summary>
        public static readonly IUnitSymbol FootInch = new UnitSymbol("FootInch", "ft-in");

        public static readonly IUnitSymbol Yard = new UnitSymbol("Yard", "yd");

        public static readonly IUnitSymbol Point = new UnitSymbol("Point", "pt");

        /// <summary>
        /// Area symbols hold a superscript two character rather than a caret, so these strings are
        /// not plain ASCII and the source encoding must keep them.
        /// </summary>
        public static readonly IUnitSymbol MillimeterSquared = new UnitSymbol("MillimeterSquared", "mm²");

        public static readonly IUnitSymbol CentimeterSquared = new UnitSymbol("CentimeterSquared", "cm²");

        public static readonly IUnitSymbol MeterSquared = new UnitSymbol("MeterSquared", "m²");

        public static readonly IUnitSymbol InchSquared = new UnitSymbol("InchSquared", "in²");

        public static readonly IUnitSymbol FootSquared = new UnitSymbol("FootSquared", "ft²");

        public static readonly IUnitSymbol YardSquared = new UnitSymbol("YardSquared", "yd²");

        /// <summary>
        /// ForceUnit.Newton maps here. MomentPerLengthUnit.Newton maps to MomentPerLengthNewton,
        /// which shows the same N text but is a different object, so a reference comparison still
        /// tells the two kinds apart.
        /// </summary>
        public static readonly IUnitSymbol Newton = new UnitSymbol("Newton", "N");

        /// <summary>
        /// The Name is spelled Kilonewton while the enum member is ForceUnit.KiloNewton, so code
        /// must not assume that Name equals the member name.
        /// </summary>
        public static readonly IUnitSymbol Kilonewton = new UnitSymbol("Kilonewton", "kN");

        public static readonly IUnitSymbol PoundForce = new UnitSymbol("PoundForce", "lbf");

        /// <summary>
        /// Kilopound-force shows as kip, and kip recurs in several compound symbols below.
        /// </summary>
        public static readonly IUnitSymbol KilopoundForce = new UnitSymbol("KilopoundForce", "kip");

        /// <summary>
        /// Moment symbols join force and length with a middle dot. The imperial moment codes name
        /// length first, but the symbols put force first: InchPoundForce shows lbf·in.
        /// </summary>
        public static readonly IUnitSymbol NewtonMillimeter = new UnitSymbol("NewtonMillimeter", "N·mm");

        public static readonly IUnitSymbol NewtonMeter = new UnitSymbol("NewtonMeter", "N·m");

        public static readonly IUnitSymbol KilonewtonMeter = new UnitSymbol("KilonewtonMeter", "kN·m");

        public static readonly IUnitSymbol InchPoundForce = new UnitSymbol("InchPoundForce", "lbf·in");

        public static readonly IUnitSymbol InchKilopoundForce = new UnitSymbol("InchKilopoundForce", "kip·in");

        public static readonly IUnitSymbol FootPoundForce = new UnitSymbol("FootPoundForce", "lbf·ft");

        public static readonly IUnitSymbol FootKilopoundForce = new UnitSymbol("FootKilopoundForce", "kip·ft");

        /// <summary>
        /// Seven ForcePerLengthUnit codes map to the fields from here through
        /// KilopoundForcePerFoot, three metric and four imperial.
        /// </summary>
        public static readonly IUnitSymbol NewtonPerMeter = new UnitSymbol("NewtonPerMeter", "N/m");

        public static readonly IUnitSymbol KilonewtonPerMeter = new UnitSymbol("KilonewtonPerMeter", "kN/m");

        public static readonly IUnitSymbol MeganewtonPerMeter = new UnitSymbol("MeganewtonPerMeter", "MN/m");

        public static readonly IUnitSymbol PoundForcePerInch = new UnitSymbol("PoundForcePerInch", "lbf/in");

        public static readonly IUnitSymbol PoundForcePerFoot = new UnitSymbol("PoundForcePerFoot", "lbf/ft");

        public static readonly IUnitSymbol KilopoundForcePerInch = new UnitSymbol("KilopoundForcePerInch", "kip/in");

        public static readonly IUnitSymbol KilopoundForcePerFoot = new UnitSymbol("KilopoundForcePerFoot", "kip/ft");

        /// <summary>
        /// ForcePerAreaUnit.KiloNewtonPerSquareMeter gets its own kN/m² instance rather than
        /// sharing Kilopascal, although the two units are the same size, so they never compare
        /// equal by reference.
        /// </summary>
        public static readonly IUnitSymbol Pascal = new UnitSymbol("Pascal", "Pa");

        public static readonly IUnitSymbol Kilopascal = new UnitSymbol("Kilopascal", "kPa");

        public static readonly IUnitSymbol Megapascal = new UnitSymbol("Megapascal", "MPa");

        public static readonly IUnitSymbol Gigapascal = new UnitSymbol("Gigapascal", "GPa");

        public static readonly IUnitSymbol PoundForcePerSquareInch = new UnitSymbol("PoundForcePerSquareInch", "psi");

        public static readonly IUnitSymbol PoundForcePerSquareFoot = new UnitSymbol("PoundForcePerSquareFoot", "psf");

        public static readonly IUnitSymbol KiloPoundForcePerSquareInch = new UnitSymbol("KiloPoundForcePerSquareInch", "ksi");

        public static readonly IUnitSymbol KiloPoundForcePerSquareFoot = new UnitSymbol("KiloPoundForcePerSquareFoot", "ksf");

        public static readonly IUnitSymbol KilonewtonPerSquareMeter = new UnitSymbol("KilonewtonPerSquareMeter", "kN/m²");

        /// <summary>
        /// ForcePerVolumeUnit unit weights use kN/m³, which is kept apart from the mass density
        /// kg/m³ further down.
        /// </summary>
        public static readonly IUnitSymbol KilonewtonPerCubicMeter = new UnitSymbol("KilonewtonPerCubicMeter", "kN/m³");

        public static readonly IUnitSymbol MegaNewtonPerCubicMeter = new UnitSymbol("MegaNewtonPerCubicMeter", "MN/m³");

        /// <summary>
        /// ForcePerVolumeUnit.PoundForcePerCubicFoot and
        /// DensityAndUnitWeightUnit.PoundForcePerCubicFoot both map to this one instance, so their
        /// units share a symbol reference although their codes differ.
        /// </summary>
        public static readonly IUnitSymbol PoundForcePerCubicFoot = new UnitSymbol("PoundForcePerCubicFoot", "pcf");

        public static readonly IUnitSymbol KilopoundForcePerCubicFoot = new UnitSymbol("KilopoundForcePerCubicFoot", "kcf");

        /// <summary>
        /// MassPerVolumeUnit.KilogramPerCubicMeter and
        /// DensityAndUnitWeightUnit.KilogramPerCubicMeter also share this instance. This field and
        /// pcf are the only symbols that the map stores under more than one code.
        /// </summary>
        public static readonly IUnitSymbol KilogramPerCubicMeter = new UnitSymbol("KilogramPerCubicMeter", "kg/m³");

        public static readonly IUnitSymbol Degree = new UnitSymbol("Degree", "°");

        public static readonly IUnitSymbol Radian = new UnitSymbol("Radian", "rad");

        /// <summary>
        /// ConstantValue, Percent and PerMille are the DimensionlessUnit codes in the map. Because
        /// ConstantValue's Symbol is empty, its bracket forms come out as [] and ().
        /// </summary>
        public static readonly IUnitSymbol ConstantValue = new UnitSymbol("ConstantValue", "");

        public static readonly IUnitSymbol Percent = new UnitSymbol("Percent", "%");

        public static readonly IUnitSymbol PerMille = new UnitSymbol("PerMille", "‰");

        public static readonly IUnitSymbol MillimeterSquaredPerMeter = new UnitSymbol("MillimeterSquaredPerMeter", "mm²/m");

        public static readonly IUnitSymbol CentimeterSquaredPerMeter = new UnitSymbol("CentimeterSquaredPerMeter", "cm²/m");

        public static readonly IUnitSymbol InchSquaredPerFoot = new UnitSymbol("InchSquaredPerFoot", "in²/ft");

        public static readonly IUnitSymbol InchSquaredPerInch = new UnitSymbol("InchSquaredPerInch", "in²/in");

        public static readonly IUnitSymbol KilonewtonMeterPerRadian = new UnitSymbol("KilonewtonMeterPerRadian", "kN·m/rad");

        public static readonly IUnitSymbol MeganewtonMeterPerRadian = new UnitSymbol("MeganewtonMeterPerRadian", "MN·m/rad");

        public static readonly IUnitSymbol InchPoundForcePerRadian = new UnitSymbol("InchPoundForcePerRadian", "lbf·in/rad");

        public static readonly IUnitSymbol FootKilopoundForcePerRadian = new UnitSymbol("FootKilopoundForcePerRadian", "kip·ft/rad");

        /// <summary>
        /// Moment-per-length symbols are written as moment over width, for example N·m/m. The
        /// bare-force codes of the same enum use the four fields further down.
        /// </summary>
        public static readonly IUnitSymbol NewtonMeterPerMeter = new UnitSymbol("NewtonMeterPerMeter", "N·m/m");

        public static readonly IUnitSymbol KilonewtonMeterPerMeter = new UnitSymbol("KilonewtonMeterPerMeter", "kN·m/m");

        public static readonly IUnitSymbol InchPoundForcePerInch = new UnitSymbol("InchPoundForcePerInch", "lbf·in/in");

        public static readonly IUnitSymbol FootKilopoundForcePerFoot = new UnitSymbol("FootKilopoundForcePerFoot", "kip·ft/ft");

        /// <summary>
        /// These four reuse the force texts N, kN, lbf and kip under their own Names, so a lookup
        /// by Symbol text alone would be ambiguous, while the instance still identifies the code.
        /// </summary>
        public static readonly IUnitSymbol MomentPerLengthNewton = new UnitSymbol("MomentPerLengthNewton", "N");

        public static readonly IUnitSymbol MomentPerLengthKilonewton = new UnitSymbol("MomentPerLengthKilonewton", "kN");

        public static readonly IUnitSymbol MomentPerLengthPoundForce = new UnitSymbol("MomentPerLengthPoundForce", "lbf");

        public static readonly IUnitSymbol MomentPerLengthKilopoundForce = new UnitSymbol("MomentPerLengthKilopoundForce", "kip");

        /// <summary>
        /// PoundPerLinearFoot shows lb/ft, with lb rather than lbf, so it reads as mass per length.
        /// </summary>
        public static readonly IUnitSymbol KilogramPerMeter = new UnitSymbol("KilogramPerMeter", "kg/m");

        public static readonly IUnitSymbol PoundPerLinearFoot = new UnitSymbol("PoundPerLinearFoot", "lb/ft");

        /// <summary>
        /// The map keys this field by AreaMomentOfInertiaUnit.MilimetersDoubleSquared, spelled with
        /// one l, so a search must cover both spellings.
        /// </summary>
        public static readonly IUnitSymbol MillimetersDoubleSquared = new UnitSymbol("MillimetersDoubleSquared", "mm⁴");

        public static readonly IUnitSymbol InchesDoubleSquared = new UnitSymbol("InchesDoubleSquared", "in⁴");

        /// <summary>
        /// Boxed enum keys compare by type and value, so LengthUnit.Meter and a member of another
        /// enum with the same number are different keys. Adding a unit means adding its field above
        /// and its pair here.
        /// </summary>
        private static readonly Dictionary<Enum, IUnitSymbol> SymbolsByUnitCode = new Dictionary<Enum, IUnitSymbol>
            {
                { LengthUnit.Millimeter, Millimeter },
                { LengthUnit.Centimeter, Centimeter },
                { LengthUnit.Meter, Meter },
                { LengthUnit.Inch, Inch },
                { LengthUnit.Foot, Foot },
                { LengthUnit.FootInch, FootInch },
                { LengthUnit.Yard, Yard },
                { LengthUnit.Point, Point },
                { AreaUnit.MillimeterSquared, MillimeterSquared },
                { AreaUnit.CentimeterSquared, CentimeterSquared },
                { AreaUnit.MeterSquared, MeterSquared },
                { AreaUnit.InchSquared, InchSquared },
                { AreaUnit.FootSquared, FootSquared },
                { AreaUnit.YardSquared, YardSquared },
                { ForceUnit.Newton, Newton },
                { ForceUnit.KiloNewton, Kilonewton },
                { ForceUnit.PoundForce, PoundForce },
                { ForceUnit.KiloPoundForce, KilopoundForce },
                { MomentUnit.NewtonMillimeter, NewtonMillimeter },
                { MomentUnit.NewtonMeter, NewtonMeter },
                { MomentUnit.KiloNewtonMeter, KilonewtonMeter },
                { MomentUnit.InchPoundForce, InchPoundForce },
                { MomentUnit.InchKiloPoundForce, InchKilopoundForce },
                { MomentUnit.FootPoundForce, FootPoundForce },
                { MomentUnit.FootKiloPoundForce, FootKilopoundForce },
                { ForcePerLengthUnit.NewtonPerMeter, NewtonPerMeter },
                { ForcePerLengthUnit.KiloNewtonPerMeter, KilonewtonPerMeter },
                { ForcePerLengthUnit.MegaNewtonPerMeter, MeganewtonPerMeter },
                { ForcePerLengthUnit.PoundForcePerInch, PoundForcePerInch },
                { ForcePerLengthUnit.PoundForcePerFoot, PoundForcePerFoot },
                { ForcePerLengthUnit.KiloPoundForcePerInch, KilopoundForcePerInch },
                { ForcePerLengthUnit.KiloPoundForcePerFoot, KilopoundForcePerFoot },
                { ForcePerAreaUnit.Pascal, Pascal },
                { ForcePerAreaUnit.Kilopascal, Kilopascal },
                { ForcePerAreaUnit.MegaPascal, Megapascal },
                { ForcePerAreaUnit.GigaPascal, Gigapascal },
                { ForcePerAreaUnit.PoundForcePerSquareInch, PoundForcePerSquareInch },
                { ForcePerAreaUnit.PoundForcePerSquareFoot, PoundForcePerSquareFoot },
                { ForcePerAreaUnit.KiloPoundForcePerSquareInch, KiloPoundForcePerSquareInch },
                { ForcePerAreaUnit.KiloPoundForcePerSquareFoot, KiloPoundForcePerSquareFoot },
                { ForcePerAreaUnit.KiloNewtonPerSquareMeter, KilonewtonPerSquareMeter },
                { ForcePerVolumeUnit.KiloNewtonPerCubicMeter, KilonewtonPerCubicMeter },
                { ForcePerVolumeUnit.MegaNewtonPerCubicMeter, MegaNewtonPerCubicMeter },
                { ForcePerVolumeUnit.PoundForcePerCubicFoot, PoundForcePerCubicFoot },
                { ForcePerVolumeUnit.KiloPoundForcePerCubicFoot, KilopoundForcePerCubicFoot },
                { MassPerVolumeUnit.KilogramPerCubicMeter, KilogramPerCubicMeter },
                { AngleUnit.Degree, Degree },
                { AngleUnit.Radian, Radian },
                { DimensionlessUnit.ConstantValue, ConstantValue },
                { DimensionlessUnit.Percent, Percent },
                { DimensionlessUnit.PerMille, PerMille },
                { AreaPerLengthUnit.MillimeterSquaredPerMeter, MillimeterSquaredPerMeter },
                { AreaPerLengthUnit.CentimeterSquaredPerMeter, CentimeterSquaredPerMeter },
                { AreaPerLengthUnit.InchSquaredPerFoot, InchSquaredPerFoot },
                { AreaPerLengthUnit.InchSquaredPerInch, InchSquaredPerInch },
                { MomentPerAngleUnit.KiloNewtonMeterPerRadian, KilonewtonMeterPerRadian },
                { MomentPerAngleUnit.MegaNewtonMeterPerRadian, MeganewtonMeterPerRadian },
                { MomentPerAngleUnit.InchPoundForcePerRadian, InchPoundForcePerRadian },
                { MomentPerAngleUnit.FootKiloPoundForcePerRadian, FootKilopoundForcePerRadian },
                { MomentPerLengthUnit.NewtonMeterPerMeter, NewtonMeterPerMeter },
                { MomentPerLengthUnit.KiloNewtonMeterPerMeter, KilonewtonMeterPerMeter },
                { MomentPerLengthUnit.InchPoundForcePerInch, InchPoundForcePerInch },
                { MomentPerLengthUnit.FootKiloPoundForcePerFoot, FootKilopoundForcePerFoot },
                { MomentPerLengthUnit.Newton, MomentPerLengthNewton },
                { MomentPerLengthUnit.KiloNewton, MomentPerLengthKilonewton },
                { MomentPerLengthUnit.PoundForce, MomentPerLengthPoundForce },
                { MomentPerLengthUnit.KiloPoundForce, MomentPerLengthKilopoundForce },
                { MassPerLengthUnit.KilogramPerMeter, KilogramPerMeter },
                { MassPerLengthUnit.PoundPerLinearFoot, PoundPerLinearFoot },
                { DensityAndUnitWeightUnit.KilogramPerCubicMeter, KilogramPerCubicMeter },
                { DensityAndUnitWeightUnit.PoundForcePerCubicFoot, PoundForcePerCubicFoot },
                { AreaMomentOfInertiaUnit.MilimetersDoubleSquared, MillimetersDoubleSquared },
                { AreaMomentOfInertiaUnit.InchesDoubleSquared, InchesDoubleSquared },
            };

        /// <summary>
        /// Returns the symbol of the unit code; a code with no symbol throws KeyNotFoundException.
        /// </summary>
        public static IUnitSymbol GetUnitSymbol(Enum unitCode)
        {
            // A null code makes the indexer throw ArgumentNullException.
            // GetUnitSymbol(LengthUnit.Foot) returns the same Foot object on every call.
            return SymbolsByUnitCode[unitCode];
        }
    }
}
