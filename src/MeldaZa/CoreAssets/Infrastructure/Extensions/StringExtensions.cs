using System;
using System.Globalization;

namespace MeldaZa.CoreAssets.Infrastructure.Extensions
{
    /// <summary>
    /// Punctuation and formatting of the texts shown to the user.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>Ends the text with a full stop, and a line break when <paramref name="writeLine"/> is set.</summary>
        public static string Dot(this string text, bool writeLine = false)
        {
            return MyAppend(text, ".", writeLine);
        }

        /// <summary>Ends the text with an ellipsis, as menu items that open a dialog do.</summary>
        public static string Dots(this string text)
        {
            return text + "...";
        }

        /// <summary>Ends the text with a question mark.</summary>
        public static string Question(this string text)
        {
            return text + "?";
        }

        /// <summary>Ends the text with a colon, and a space when <paramref name="addSpace"/> is set.</summary>
        public static string Colon(this string text, bool addSpace = false)
        {
            return text + (addSpace ? ": " : ":");
        }

        /// <summary>Ends the text with a semicolon, and a space when <paramref name="addSpace"/> is set.</summary>
        public static string Semicolon(this string text, bool addSpace = false)
        {
            return text + (addSpace ? "; " : ";");
        }

        /// <summary>Whether both texts are equal, case ignored.</summary>
        public static bool EqualsIC(this string text, string other)
        {
            return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Ends the text with a space.</summary>
        public static string Space(this string text)
        {
            return text + " ";
        }

        /// <summary>Ends the text with a line break.</summary>
        public static string NewLine(this string text)
        {
            return text + Environment.NewLine;
        }

        /// <summary>Ends the text with a full stop unless it already ends with one.</summary>
        public static string DotIfNotPresent(this string text)
        {
            return text != null && text.EndsWith(".", StringComparison.Ordinal) ? text : text + ".";
        }

        /// <summary>Ends the text with a hyphen, and a space when <paramref name="addSpace"/> is set.</summary>
        public static string Hyphen(this string text, bool addSpace = false)
        {
            return text + (addSpace ? "- " : "-");
        }

        /// <summary>The text cut to at most <paramref name="length"/> characters.</summary>
        public static string Limit(this string text, int length)
        {
            return text == null || text.Length <= length ? text : text.Substring(0, Math.Max(0, length));
        }

        /// <summary>
        /// The text cut to at most <paramref name="length"/> characters, the last three of them
        /// dots when it was longer.
        /// </summary>
        public static string LimitWithDots(this string text, int length)
        {
            return text == null || text.Length <= length ? text : text.Limit(length - 3).Dots();
        }

        /// <summary>Whether the text holds <paramref name="value"/>, compared as <paramref name="comparison"/> says.</summary>
        public static bool Contains(this string text, string value, StringComparison comparison)
        {
            return text.IndexOf(value, comparison) >= 0;
        }

        /// <summary>Ends the text with a spaced hyphen, so "A".SpacedHyphen() + "DL" gives "A - DL".</summary>
        public static string SpacedHyphen(this string text)
        {
            return text + " - ";
        }

        /// <summary>Puts the arguments into the numbered places ({0}, {1}, ...) of the text.</summary>
        public static string FormatText(this string text, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, text, args);
        }

        private static string MyAppend(string text, string mark, bool writeLine)
        {
            return text + mark + (writeLine ? Environment.NewLine : string.Empty);
        }
    }
}
