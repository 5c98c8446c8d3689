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

        /// <summary>Ends the text with a space.</summary>
        public static string Space(this string text)
        {
            return text + " ";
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
