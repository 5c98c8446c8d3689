using System;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Data
{
    /// <summary>
    ///     Nullable float value that may be "(N/A)".
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("NA: {IsNa}, Value: {Value}")]
    public sealed class NaNullableFloat
    {
        /// <summary>
        ///     Not applicable value label.
        /// </summary>
        private const string NaLabel = "(N/A)";

        /// <summary>
        ///     Default float format.
        /// </summary>
        public readonly string DefaultFloatFormat = "F2";

        /// <summary>
        ///     Initializes a new instance of the <see cref="NaNullableFloat" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public NaNullableFloat(float? value)
        {
            // A value instance is never NA. Only the parameterless constructor sets IsNa, and the
            // setters are private.
            this.IsNa = false;
            this.Value = value;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="NaNullableFloat" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="defaultFloatFormat">Format for values.</param>
        public NaNullableFloat(float? value, string defaultFloatFormat)
        {
            this.IsNa = false;
            this.Value = value;
            // A null format here makes FormatValue pass null to float.ToString, which then uses
            // the general "G" format.
            this.DefaultFloatFormat = defaultFloatFormat;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="NaNullableFloat" /> class.
        /// </summary>
        public NaNullableFloat()
        {
            // Value stays null, so an NA instance never carries a number.
            this.IsNa = true;
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is not applicable.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is not applicable; otherwise, <c>false</c>.
        /// </value>
        public bool IsNa { get; private set; }

        /// <summary>
        ///     Gets the value.
        /// </summary>
        /// <value>
        ///     The value.
        /// </value>
        public float? Value { get; private set; }

        /// <summary>
        ///     Gets new NA value.
        /// </summary>
        /// <returns>New NA value.</returns>
        public static NaNullableFloat CreateNotAvailable()
        {
            return new NaNullableFloat();
        }

        /// <summary>
        ///     Gets value string representation.
        /// </summary>
        /// <returns>Value string representation.</returns>
        public string FormatValue()
        {
            return this.FormatValue(DefaultFloatFormat);
        }

        /// <summary>
        ///     Gets value string representation.
        /// </summary>
        /// <param name="floatFormat">The float format.</param>
        /// <returns>
        ///     Value string representation.
        /// </returns>
        public string FormatValue(string floatFormat)
        {
            // A null format falls back to this instance's default, "F2" unless a constructor set
            // another.
            if (floatFormat == null)
            {
                floatFormat = this.DefaultFloatFormat;
            }

            // The NA label wins over any value check.
            if (this.IsNa)
            {
                return NaLabel;
            }

            // Uses the current thread culture, so 1234.5 with "F2" gives "1234.50" or "1234,50"
            // depending on culture. A missing value gives an empty string, unlike the NA label.
            return this.Value != null 
                ? this.Value.Value.ToString(floatFormat, System.Globalization.CultureInfo.CurrentCulture) 
                : string.Empty;
        }
    }
}
