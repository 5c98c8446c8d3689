/*
 * Supplies the grid generator's default X and Y strings for each length unit, read from a fixed
 * static table through Get.
 */
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units;
using System.Collections.Generic;

namespace MeldaZa.Products.Mats.Editor.Grid.Generator
{
    internal static class GeneratorDefaultValues
    {
        /// <summary>
        /// There is one entry per listed unit, and Foot and FootInch share the same strings. The
        /// metric numbers scale with the unit: the meter values 5 and 6 become 500 and 600 in
        /// centimeters and 5000 and 6000 in millimeters.
        /// </summary>
        static readonly Dictionary<LengthUnit, GridDefaultValues> DefaultValues = new()
        {
            {
                LengthUnit.Foot,
                new (x:"16 2x20 16", y:"2x20")
            },
            {
                LengthUnit.FootInch,
                new (x:"16 2x20 16", y:"2x20")
            },
            {
                LengthUnit.Inch,
                new (x:"192 2x240 192", y:"2x240")
            },
            {
                LengthUnit.Yard,
                new (x:"5.3 2x6.6 5.3", y:"2x6.6")
            },
            {
                LengthUnit.Meter,
                new (x:"5 2x6 5", y:"2x6")
            },
            {
                LengthUnit.Millimeter,
                new (x:"5000 2x6000 5000", y:"2x6000")
            },
            {
                LengthUnit.Centimeter,
                new (x:"500 2x600 500", y:"2x600")
            },
        };

        internal static GridDefaultValues Get(LengthUnit lengthUnit)
        {
            // Returns the table's entry for the unit. GetValueOrDefault does not throw for a unit
            // that has no entry.
            return DefaultValues.GetValueOrDefault(lengthUnit);
        }

        /// <summary>
        /// Mutable holder. Get hands out the same instance on every call, so setting X or Y changes
        /// the default seen by later callers.
        /// </summary>
        internal sealed class GridDefaultValues
        {
            public GridDefaultValues(string x, string y)
            {
                this.X = x;
                this.Y = y;
            }

            public string X { get; set; }

            public string Y { get; set; }
        }
    }
}
