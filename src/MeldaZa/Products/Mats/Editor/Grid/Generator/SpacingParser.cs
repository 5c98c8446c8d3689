/*
 * Turns spacing text such as "3x2.5 4" into a list of spacing values, and those values into
 * absolute grid coordinates. Parse splits the text into items, expands each 'count x value' item
 * into that many copies and converts every value through the unit formatter. GetGridCoordinates
 * adds the spacings up from a start point. A malformed item makes the whole result null rather
 * than partial.
 */
namespace MeldaZa.Products.Mats.Editor.Grid.Generator
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Units.Formatters;

    internal sealed class SpacingParser
    {
        public IList<double> GetGridCoordinates(double start, IUnitValueFormatter formatter, string spacing)
        {
            IList<double> spacingList = this.Parse(formatter, spacing);

            if (spacingList == null)
            {
                return null;
            }

            // The start itself is the first coordinate, so n spacings give n + 1 coordinates:
            // start 0 with spacings [2.5, 2.5, 4] gives [0, 2.5, 5, 9].
            var gridCoord = new List<double>();
            gridCoord.Add(start);

            foreach (var item in spacingList)
            {
                start = start + item;
                gridCoord.Add(start);
            }

            return gridCoord;
        }

        public IList<double> Parse(IUnitValueFormatter formatter, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            var chars = new List<char>();
            chars.Add(' ');

            // For if the current culture does NOT use '.' but ',':
            if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != ",")
            {
                chars.Add(',');
            }

            var items = value.Split(chars.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            var output = new List<double>();

            foreach (var item in items)
            {
                // "3x2.5" gives count 3 and value "2.5", and a plain "4" gives count 1; more than
                // one 'x', as in "2x3x4", or a count that is not an integer, such as the empty
                // count in "x3", returns null.
                var splitted = item.Split(new[] { 'x', 'X' });
                string actualValue = null;
                int count = 0;

                if (splitted.Length == 2)
                {
                    actualValue = splitted[1];
                    if (!int.TryParse(splitted[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out count))
                    {
                        return null;
                    }
                }
                else if (splitted.Length == 1)
                {
                    actualValue = splitted[0];
                    count = 1;
                }
                else
                {
                    return null;
                }

                // An item with a count of zero or less adds nothing; if no item adds anything, the
                // result is null.
                if (count > 0)
                {
                    // Each repetition parses the value again into output, and any failure returns
                    // null for the whole text.
                    if (!Enumerable
                            .Range(0, count)
                            .ForEachElement(_ => this.ParseValue(formatter, actualValue, output))
                            .All(item2 => item2))
                    {
                        return null;
                    }
                }
            }

            if (!output.Any())
            {
                return null;
            }

            return output;
        }

        private bool ParseValue(IUnitValueFormatter formatter, string value, List<double> sink)
        {
            // The formatter first converts the typed text into a bound notation, which is then
            // read with the invariant culture; an empty notation counts as a failure.
            var notation = formatter.CreateBoundValue(value);

            if (!string.IsNullOrWhiteSpace(notation) && double.TryParse(notation, NumberStyles.Any, CultureInfo.InvariantCulture, out var output))
            {
                sink.Add(output);
                return true;
            }

            return false;
        }
    }
}
