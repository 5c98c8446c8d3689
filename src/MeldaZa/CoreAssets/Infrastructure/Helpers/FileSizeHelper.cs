/*
 * Parses and formats byte counts with binary (1024-based) units from B to YB. A compiled regex
 * pulls the first number and unit out of free text. The formatters pick the largest unit the value
 * reaches. FormatDataSize and FormatDataSizeDown use a cloned invariant culture whose group
 * separator comes from Space().
 */
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;

    public static class FileSizeHelper
    {
        private static readonly CultureInfo Culture;
        private static readonly Regex FileSizeRegex;
        private static readonly Dictionary<string, double> Multipliers;
        private static readonly string[] Suffixes;

        static FileSizeHelper()
        {
            // The culture is cloned because the invariant culture is read-only and its group
            // separator is changed below.
            Culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            // A lazy prefix lets the number and unit sit anywhere in the text. Group 1 is the
            // number, with an optional comma or dot fraction, and group 5 is the unit. Matching
            // ignores case.
            FileSizeRegex = new Regex(@"^.*?(([0-9]{1,50})([,.][0-9]{1,50})?)(\s{0,})(B|MB|KB|GB|TB|PB|EB|ZB|YB).*?$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            // Each multiplier is 1024 raised to the unit's position in Suffixes.
            Multipliers = new Dictionary<string, double> { { "B", 1d }, { "KB", 1024d }, { "MB", 1048576d }, { "GB", 1073741824d }, { "TB", 1099511627776d }, { "PB", 1125899906842624d }, { "EB", 1.152921504606847E+18d }, { "ZB", 1.1805916207174113E+21d }, { "YB", 1.2089258196146292E+24d } };
            Suffixes = new[] { "B", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            Culture.NumberFormat.NumberGroupSeparator = string.Empty.Space();
        }

        public static double ParseDataSize(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0;
            }

            var match = FileSizeRegex.Match(value);

            if (!match.Success)
            {
                return 0;
            }

            // The comma is turned into a dot before invariant parsing. For example, "1,5 KB"
            // becomes 1.5 × 1024 = 1536.
            var size = double.Parse(match.Groups[1].Value.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
            // The unit is upper-cased because the regex accepts any case but the dictionary keys
            // are upper-case.
            var suffix = match.Groups[5].Value.ToUpperInvariant();
            return size * Multipliers[suffix];
        }

        public static bool IsValidFileSize(string value)
        {
            return !string.IsNullOrWhiteSpace(value) && FileSizeRegex.IsMatch(value);
        }

        public static string FormatSpeedSelector(long bytesCount)
        {
            if (bytesCount < 0) throw new ArgumentOutOfRangeException("bytesCount");
            if (bytesCount == 0)
                return "0" + Suffixes[0];

            // Exponent is floor(log base 1024). For example, 1536 gives 1, so the result is 1.5
            // with "KB", formatted "F1" in the current culture with no space. The cap keeps the
            // index within Suffixes.
            var exponent = Math.Floor(Math.Log(bytesCount) / Math.Log(1024));
            exponent = Math.Min(exponent, Suffixes.Length - 1);
            return (bytesCount / Math.Pow(1024, exponent)).ToString("F1") + Suffixes[(int)exponent];
        }

        public static string FormatDataSize(double bytesCount)
        {
            if (bytesCount < 0) throw new ArgumentOutOfRangeException("bytesCount");
            // Values below 1 would give a negative logarithm, so they return "0B" first.
            if (bytesCount < 1)
                return "0" + Suffixes[0];

            var exponent = Math.Floor(Math.Log(bytesCount) / Math.Log(1024));
            exponent = Math.Min(exponent, Suffixes.Length - 1);
            var size = (bytesCount / Math.Pow(1024, exponent));
            // Exponent 0 prints whole bytes, for example 512 → "512 B". Higher units get two
            // decimals, for example 1536 → "1.50 KB".
            return size.ToString(Math.Abs(exponent) < 0.001 ? "#,##0" : "#,##0.00", Culture) + " " + Suffixes[(int)exponent];
        }

        public static string FormatDataSizeDown(double bytesCount, int steps = 1)
        {
            if (bytesCount < 0) throw new ArgumentOutOfRangeException("bytesCount");
            if (bytesCount < 1)
                return "0" + Suffixes[0];

            var exponent = Math.Floor(Math.Log(bytesCount) / Math.Log(1024));
            exponent = Math.Min(exponent, Suffixes.Length - 1);
            // The unit is pushed down by steps but never below bytes. For example, 5 MB with one
            // step becomes 5120.00 KB, grouped with the culture's separator.
            exponent = Math.Max(0, exponent - steps);
            var size = (bytesCount / Math.Pow(1024, exponent));
            return size.ToString(Math.Abs(exponent) < 0.001 ? "#,##0" : "#,##0.00", Culture) + string.Empty.Space() + Suffixes[(int)exponent];
        }

        public static string FormatSpeed(long bytesCount)
        {
            // Zero or negative speeds show "-" instead of a size.
            if (bytesCount <= 0)
            {
                return "-";
            }

            return FormatDataSize(bytesCount) + "/s";
        }
    }
}
