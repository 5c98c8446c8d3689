/*
 * Converts pressure values between the ForcePerAreaUnit units using a fixed table of
 * multiplication factors. The static table is indexed first by the unit being converted from and
 * then by the target unit, so table[from][to] is the number to multiply by. Convert is the
 * instance entry point and skips the lookup when both units are equal. GetPressureConversionFactor
 * is public and static, and it first folds KiloNewtonPerSquareMeter into Kilopascal, because
 * KiloNewtonPerSquareMeter has no row or column of its own in the table.
 */
using System;
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.Units
{
    /// <summary>
    /// Holds no instance state, so every instance reads the one shared static factor table.
    /// </summary>
    public sealed class ForcePerAreaConverter : IUnitConverter<ForcePerAreaUnit>, IForcePerAreaConverter
    {
        /// <summary>
        /// Each factor is multiplied into the value, so it reads as how many target units equal one
        /// source unit. For example, psi to psf is 144, and the mirrored entry psf to psi is 1/144
        /// = 0.006944…. The kilo-pound entries differ from the pound entries by 1000, and the
        /// diagonal entries are 1.0. A unit added to the enum needs a new row and a new column in
        /// every existing row. Without them, the indexer in GetPressureConversionFactor throws
        /// KeyNotFoundException for that pair.
        /// </summary>
        private static readonly IDictionary<ForcePerAreaUnit, IDictionary<ForcePerAreaUnit, double>> PressureConversionFactors = new Dictionary<ForcePerAreaUnit, IDictionary<ForcePerAreaUnit, double>>
        {
            {
                ForcePerAreaUnit.Pascal, new Dictionary<ForcePerAreaUnit, double>
                {
                    {ForcePerAreaUnit.Pascal, 1.0d},
                    {ForcePerAreaUnit.Kilopascal, 0.001d},
                    {ForcePerAreaUnit.MegaPascal, 0.000001d},
                    {ForcePerAreaUnit.GigaPascal, 0.000000001d},
                    {ForcePerAreaUnit.PoundForcePerSquareInch, 0.0001450377377302092d},
                    {ForcePerAreaUnit.PoundForcePerSquareFoot, 0.02088543423315013d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareInch, 0.0000001450377377302092d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareFoot, 0.00002088543423315013d}
                }
            },
            {
                ForcePerAreaUnit.Kilopascal, new Dictionary<ForcePerAreaUnit, double>
                {
                    {ForcePerAreaUnit.Pascal, 1000.0d},
                    {ForcePerAreaUnit.Kilopascal, 1.0d},
                    {ForcePerAreaUnit.MegaPascal, 0.001d},
                    {ForcePerAreaUnit.GigaPascal, 0.000001d},
                    {ForcePerAreaUnit.PoundForcePerSquareInch, 0.1450377377302092d},
                    {ForcePerAreaUnit.PoundForcePerSquareFoot, 20.88543423315013d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareInch, 0.0001450377377302092d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareFoot, 0.02088543423315013d}
                }
            },
            {
                ForcePerAreaUnit.MegaPascal, new Dictionary<ForcePerAreaUnit, double>
                {
                    {ForcePerAreaUnit.Pascal, 1000000.0d},
                    {ForcePerAreaUnit.Kilopascal, 1000.0d},
                    {ForcePerAreaUnit.MegaPascal, 1.0d},
                    {ForcePerAreaUnit.GigaPascal, 0.001d},
                    {ForcePerAreaUnit.PoundForcePerSquareInch, 145.0377377302092d},
                    {ForcePerAreaUnit.PoundForcePerSquareFoot, 20885.43423315013d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareInch, 0.1450377377302092d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareFoot, 20.88543423315013d}
                }
            },
            {
                ForcePerAreaUnit.GigaPascal, new Dictionary<ForcePerAreaUnit, double>
                {
                    {ForcePerAreaUnit.Pascal, 1000000000.0d},
                    {ForcePerAreaUnit.Kilopascal, 1000000.0d},
                    {ForcePerAreaUnit.MegaPascal, 1000.0d},
                    {ForcePerAreaUnit.GigaPascal, 1.0d},
                    {ForcePerAreaUnit.PoundForcePerSquareInch, 145037.7377302092d},
                    {ForcePerAreaUnit.PoundForcePerSquareFoot, 20885434.23315013d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareInch, 145.0377377302092d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareFoot, 20885.43423315013d}
                }
            },
            {
                ForcePerAreaUnit.PoundForcePerSquareInch, new Dictionary<ForcePerAreaUnit, double>
                {
                    {ForcePerAreaUnit.Pascal, 6894.757293168361d},
                    {ForcePerAreaUnit.Kilopascal, 6.894757293168361d},
                    {ForcePerAreaUnit.MegaPascal, 0.006894757293168361d},
                    {ForcePerAreaUnit.GigaPascal, 0.000006894757293168361d},
                    {ForcePerAreaUnit.PoundForcePerSquareInch, 1.0d},
                    {ForcePerAreaUnit.PoundForcePerSquareFoot, 144.0d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareInch, 0.001d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareFoot, 0.144d}
                }
            },
            {
                ForcePerAreaUnit.PoundForcePerSquareFoot, new Dictionary<ForcePerAreaUnit, double>
                {
                    {ForcePerAreaUnit.Pascal, 47.88025898033584d},
                    {ForcePerAreaUnit.Kilopascal, 0.04788025898033584d},
                    {ForcePerAreaUnit.MegaPascal, 4.788025898033584E-005d},
                    {ForcePerAreaUnit.GigaPascal, 4.788025898033584E-008d},
                    {ForcePerAreaUnit.PoundForcePerSquareInch, 0.006944444444444444d},
                    {ForcePerAreaUnit.PoundForcePerSquareFoot, 1.0d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareInch, 0.000006944444444444444d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareFoot, 0.001d}
                }
            },
            {
                ForcePerAreaUnit.KiloPoundForcePerSquareInch, new Dictionary<ForcePerAreaUnit, double>
                {
                    {ForcePerAreaUnit.Pascal, 6894757.293168361d},
                    {ForcePerAreaUnit.Kilopascal, 6894.757293168361d},
                    {ForcePerAreaUnit.MegaPascal, 6.894757293168361d},
                    {ForcePerAreaUnit.GigaPascal, 0.006894757293168361d},
                    {ForcePerAreaUnit.PoundForcePerSquareInch, 1000.0d},
                    {ForcePerAreaUnit.PoundForcePerSquareFoot, 144000.0d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareInch, 1.0d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareFoot, 144.0d}
                }
            },
            {
                ForcePerAreaUnit.KiloPoundForcePerSquareFoot, new Dictionary<ForcePerAreaUnit, double>
                {
                    {ForcePerAreaUnit.Pascal, 47880.25898033584d},
                    {ForcePerAreaUnit.Kilopascal, 47.88025898033584d},
                    {ForcePerAreaUnit.MegaPascal, 0.04788025898033584d},
                    {ForcePerAreaUnit.GigaPascal, 0.00004788025898033584d},
                    {ForcePerAreaUnit.PoundForcePerSquareInch, 6.944444444444444d},
                    {ForcePerAreaUnit.PoundForcePerSquareFoot, 1000.0d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareInch, 0.006944444444444444d},
                    {ForcePerAreaUnit.KiloPoundForcePerSquareFoot, 1.0d}
                }
            }
        };

        /// <summary>
        /// Returns currentValue scaled by the factor from currentUnit to newUnit. With equal units
        /// the value comes back untouched, even for a unit the table does not list. Example: 2 psi
        /// to Kilopascal gives 2 × 6.894757293168361 = 13.789514586336722.
        /// </summary>
        public double Convert(ForcePerAreaUnit currentUnit, ForcePerAreaUnit newUnit, double currentValue)
        {
            var result = currentValue;

            // Equality is tested before any mapping, so KiloNewtonPerSquareMeter to Kilopascal
            // still reaches the lookup, where both map to Kilopascal and the factor is 1.0.
            if (currentUnit != newUnit)
            {
                result *= GetPressureConversionFactor(currentUnit, newUnit);
            }

            return result;
        }

        /// <summary>
        /// Maps both units through MyMapVirtualUnit, then reads table[from][to]. A unit missing at
        /// either level makes the dictionary indexer throw KeyNotFoundException. Example:
        /// KiloNewtonPerSquareMeter to Pascal becomes Kilopascal to Pascal, giving a factor of
        /// 1000.0.
        /// </summary>
        public static double GetPressureConversionFactor(ForcePerAreaUnit currentUnit, ForcePerAreaUnit newUnit)
        {
            currentUnit = MyMapVirtualUnit(currentUnit);
            newUnit = MyMapVirtualUnit(newUnit);
            return PressureConversionFactors[currentUnit][newUnit];
        }
        
        /// <summary>
        /// Substitutes Kilopascal for KiloNewtonPerSquareMeter, which has the same magnitude, so
        /// the Kilopascal entries serve both. Every other unit passes through unchanged.
        /// </summary>
        private static ForcePerAreaUnit MyMapVirtualUnit(ForcePerAreaUnit forcePerAreaUnit)
        {
            if (forcePerAreaUnit == ForcePerAreaUnit.KiloNewtonPerSquareMeter) 
                return ForcePerAreaUnit.Kilopascal;

            return forcePerAreaUnit;
        }
    }
}
