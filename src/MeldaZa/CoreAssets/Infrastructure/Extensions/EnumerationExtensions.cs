using System;
using System.Globalization;

namespace MeldaZa.CoreAssets.Infrastructure.Extensions
{
    /// <summary>
    /// Using Flags attribute and bitwise operators allows a value to be treated as a collection of boolean values.  This class encapsultes very common operations performed on enumerate bit flags.
    /// </summary>
    public static class EnumerationExtensions
    {
        /// <summary>
        /// Helper class to hold enumeration value
        /// </summary>
        private sealed class EnumValue
        {
            private static readonly Type UnsignedInt64 = typeof(UInt64);
            private static readonly Type UnsignedInt32 = typeof(UInt32);

            public Int64? Signed
            {
                get;
                set;
            }

            public UInt64? Unsigned
            {
                get;
                set;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            public EnumValue(object value, Type type)
            {
                // This check must come first, because Enum.GetUnderlyingType throws for a non-enum
                // type.
                if (!type.IsEnum)
                {
                    throw new ArgumentException("Value provided is not an enumerated type!");
                }

                // Only UInt32 and UInt64 fill Unsigned. Every other underlying type, including
                // byte and UInt16, is widened into Signed, so exactly one of the two is set.
                Type compare = Enum.GetUnderlyingType(type);
                if (compare == UnsignedInt32 || compare == UnsignedInt64)
                {
                    this.Unsigned = Convert.ToUInt64(value, CultureInfo.CurrentCulture);
                }
                else
                {
                    this.Signed = Convert.ToInt64(value, CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// Appends the specified value to an enumeration.
        /// </summary>
        /// <example code-language="cs" source="Infrastructure.CS/Extensions/EnumerationExtensions/EnumerationExtensionsExample.cs" region="ExampleInclude" />
        public static T Include<T>(this Enum value, T valueToAppend)
        {
            CoreAssets.Infrastructure.Helpers.ValidationHelper.IsNotNull(value, nameof(value), Exceptions.Component.Infrastructure, "{F146073F-8435-495C-BA20-632C61539609}");

            Type valueType = value.GetType();
            object result = value;

            // The appended value is read through the underlying type of value, not of T, so both
            // should be the same enum for the bits to line up.
            EnumValue val = new EnumValue(valueToAppend, valueType);
            if (val.Signed.HasValue)
            {
                result = Convert.ToInt64(value, CultureInfo.CurrentCulture) | val.Signed.Value;
            }
            else if (val.Unsigned.HasValue)
            {
                result = Convert.ToUInt64(value, CultureInfo.CurrentCulture) | val.Unsigned.Value;
            }

            // The result is parsed back from its numeric string, which Enum.Parse accepts even
            // when no named member matches, e.g. 1 | 4 gives the value 5.
            return (T)Enum.Parse(valueType, result.ToString(), false);
        }

        /// <summary>
        /// Removes the specified value to an enumeration.
        /// </summary>
        /// <example>
        /// <code source="Infrastructure.CS/Extensions/EnumerationExtensionsExample.cs" region="ExampleRemove" />
        /// </example>
        public static T Remove<T>(this Enum value, T valueToRemove)
        {
            CoreAssets.Infrastructure.Helpers.ValidationHelper.IsNotNull(value, nameof(value), Exceptions.Component.Infrastructure, "{6F2214C1-C71F-49D5-8236-C17347A1BC45}");

            Type valueType = value.GetType();
            object result = value;

            var val = new EnumValue(valueToRemove, valueType);
            if (val.Signed.HasValue)
            {
                // This clears only the bits of valueToRemove, and bits already clear stay clear,
                // e.g. 7 & ~2 gives 5.
                result = Convert.ToInt64(value, CultureInfo.CurrentCulture) & ~val.Signed.Value;
            }
            else if (val.Unsigned.HasValue)
            {
                result = Convert.ToUInt64(value, CultureInfo.CurrentCulture) & ~val.Unsigned.Value;
            }

            return (T)Enum.Parse(valueType, result.ToString(), false);
        }

        /// <summary>
        /// Determines whether the specified value has been set within an enumeration.
        /// </summary>
        /// <example>
        /// <code source="Infrastructure.CS/Extensions/EnumerationExtensions/EnumerationExtensionsExample.cs" region="ExampleHas" />
        /// </example>
        public static bool Has<T>(this Enum value, T check)
        {
            CoreAssets.Infrastructure.Helpers.ValidationHelper.IsNotNull(value, nameof(value), Exceptions.Component.Infrastructure, "{737B1DFA-1673-480F-9273-696FA0CC6C9A}");

            Type valueType = value.GetType();

            var val = new EnumValue(check, valueType);
            if (val.Signed.HasValue)
            {
                // This is true only when every bit of check is set in value, so a check of zero
                // always returns true.
                return (Convert.ToInt64(value, CultureInfo.CurrentCulture) & val.Signed.Value) == val.Signed.Value;
            }

            if (val.Unsigned.HasValue)
            {
                return (Convert.ToUInt64(value, CultureInfo.CurrentCulture) & val.Unsigned.Value) == val.Unsigned.Value;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified value has not been set within an enumeration.
        /// </summary>
        public static bool Missing<T>(this Enum obj, T value)
        {
            // This is the plain negation of Has, so a zero flag is never reported as missing.
            return !Has<T>(obj, value);
        }
    }
}
