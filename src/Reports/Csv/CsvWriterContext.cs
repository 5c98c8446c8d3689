/*
 * Holds what a CSV report shares: the deformatter, the output sink, the value separator and the
 * padding choice for merged cells. It also quotes values, wrapping text in double quotes when it
 * contains the separator.
 */
using StringTransforms;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Reports.Csv
{
    internal sealed class CsvWriterContext
    {
        private static readonly char ValueSep = ',';
        private readonly IStringTransformer deformatter;
        private readonly TextUtilities.OutputSink sink;
        private string valueSeparator;
        private bool padMergedColumns;

        public CsvWriterContext(IStringTransformer deformatter, TextUtilities.OutputSink sink)
        {
            this.deformatter = deformatter ?? throw new ArgumentNullException(nameof(deformatter));
            // The sink is stored as given; only the deformatter is checked for null.
            this.sink = sink;
            char separator = ValueSep;
            ValueSeparator = separator.ToString(CultureInfo.InvariantCulture);
            PadMergedColumns = true;
        }

        /// <summary>
        /// Without a sink argument, the text collects in a UTF-8 in-memory writer until Save copies
        /// it out.
        /// </summary>
        public CsvWriterContext(IStringTransformer deformatter)
            : this(deformatter, new TextUtilities.MemoryTextWriter(Encoding.UTF8))
        {
        }

        public IStringTransformer Deformatter
        {
            get => deformatter;
        }

        public TextUtilities.OutputSink Sink
        {
            get => sink;
        }

        public string ValueSeparator
        {
            get => valueSeparator;
            set => valueSeparator = value;
        }

        public bool PadMergedColumns
        {
            get => padMergedColumns;
            set => padMergedColumns = value;
        }

        /// <summary>
        /// Checks for the fixed ',' character rather than ValueSeparator and wraps the whole
        /// builder, so a,b becomes "a,b".
        /// </summary>
        public void QuoteIfNeeded(StringBuilder builder)
        {
            bool containsValueSep = false;

            for (int i = 0; i < builder.Length; i++)
            {
                if (builder[i] == ValueSep)
                {
                    containsValueSep = true;
                    break;
                }
            }

            if (containsValueSep)
            {
                builder.Insert(0, "\"");
                builder.Append("\"");
            }
        }

        public string QuoteIfNeeded(string s)
        {
            // Null, empty and whitespace-only strings come back unchanged, without quotes.
            if (string.IsNullOrWhiteSpace(s))
            {
                return s;
            }

            // This overload tests the current ValueSeparator, so with ";" as the separator, x;y
            // becomes "x;y".
            if (s.Contains(ValueSeparator))
            {
                return "\"" + s + "\"";
            }

            return s;
        }
    }
}
