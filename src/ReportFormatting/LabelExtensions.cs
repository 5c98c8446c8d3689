/*
 * Shortens labels for table cells, capping the long form at NameWidth and the short form at
 * LoadCaseDescriptionWidth, for both raw strings and ILabeledDefinition labels.
 */
using System;
using Base;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace ReportFormatting
{
    internal static class LabelExtensions
    {
        private const int NameWidth = 25;
        private const int LoadCaseDescriptionWidth = 12;

        internal static string TruncatedText(this ILabeledDefinition column)
        {
            // A null column gives a null label, which comes back as null.
            return TruncatedText(column?.Label, NameWidth);
        }

        internal static string ShortText(this ILabeledDefinition column)
        {
            return TruncatedText(column?.Label, LoadCaseDescriptionWidth);
        }

        public static string TruncatedText(this string input)
        {
            return TruncatedText(input, NameWidth);
        }

        public static string ShortText(this string input)
        {
            return TruncatedText(input, LoadCaseDescriptionWidth);
        }

        /// <summary>
        /// Trims first, so null stays null and whitespace-only input becomes empty. Longer text is
        /// passed to Limit with limit - 3 and then to Dots, e.g. a 30-character name with limit 25
        /// calls Limit(22), while a 25-character name is returned whole.
        /// </summary>
        private static string TruncatedText(this string input, int limit)
        {
            input = input?.Trim();
            if (string.IsNullOrWhiteSpace(input))
                return input;
            return input.Length > limit ? input.Limit(limit - 3).Dots() : input;
        }
    }
}
