using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    /// <summary>
    /// Converts between enum values and their names, numbers and member lists. Every public entry
    /// point calls MyCheckEnumType first, so a non-enum T throws InvalidOperationException instead
    /// of returning false. The My* helpers catch their own conversion errors and report failure
    /// through the bool result.
    /// </summary>
    public static class GenericEnumHelper
    {
        /// <summary>
        /// Converts enum value of type T to string. 
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToString<T>(T inputValue, out string outValue) where T : struct
        {
            // The type check runs before any conversion, so a wrong T surfaces as an exception
            // rather than as a false result.
            MyCheckEnumType<T>();
            return MyEnumToString(inputValue, out outValue);
        }

        /// <summary>
        /// Converts enum value of type T to string array. 
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToStringArray<T>(T inputValue, out string[] outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyEnumToStringArray(inputValue, out outValue);
        }

        /// <summary>
        /// Converts enum value of type T to string list. 
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToStringList<T>(T inputValue, out List<string> outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyEnumToStringList(inputValue, out outValue);
        }

        /// <summary>
        /// Converts enum value of type T to long array. For non flag Enum function returns int value of the Enum. For type Enum without Flag Attribute the function assume the all bits are set (decimal &gt; 0 &amp; 0xFFFFFFFF = 0xFFFFFFFF)
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToLongArray<T>(T inputValue, out long[] outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyEnumToLongArray(inputValue, out outValue);
        }

        /// <summary>
        /// Converts enum value of type T to long array. For non flag Enum function returns int value of the Enum. For type Enum without Flag Attribute the function assume the all bits are set (decimal &gt; 0 &amp; 0xFFFFFFFF = 0xFFFFFFFF)
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToLongList<T>(T inputValue, out List<long> outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyEnumToLongList(inputValue, out outValue);
        }

        /// <summary>
        /// Converts enum value of type T to Int32 array. For non flag Enum function returns int value of the Enum. For type Enum without Flag Attribute the function assume the all bits are set (decimal &gt; 0 &amp; 0xFFFFFFFF = 0xFFFFFFFF)
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToIntArray<T>(T inputValue, out int[] outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyEnumToIntArray(inputValue, out outValue);
        }

        /// <summary>
        /// Converts enum value of type T to Int32 array. For non flag Enum function returns int value of the Enum. For type Enum without Flag Attribute the function assume the all bits are set (decimal &gt; 0 &amp; 0xFFFFFFFF = 0xFFFFFFFF)
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToIntList<T>(T inputValue, out List<int> outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyEnumToIntList(inputValue, out outValue);
        }

        /// <summary>
        /// Converts enum value of type T to enum array. For non flag Enum function returns int value of the Enum. For type Enum without Flag Attribute the function assume the all bits are set (decimal &gt; 0 &amp; 0xFFFFFFFF = 0xFFFFFFFF)
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToEnumArray<T>(T inputValue, out T[] outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyEnumToEnumArray(inputValue, out outValue);
        }

        /// <summary>
        /// Converts enum value of type T to enum list. For non flag Enum function returns int value of the Enum. For type Enum without Flag Attribute the function assume the all bits are set (decimal &gt; 0 &amp; 0xFFFFFFFF = 0xFFFFFFFF)
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToEnumList<T>(T inputValue, out List<T> outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyEnumToEnumList(inputValue, out outValue);
        }

        /// <summary>
        /// Converts string array to enum value of requested type. For flags enums the input string array is combined to int value using bitwise OR.
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool StringArrayToEnum<T>(string[] inputValue, out T outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyStringArrayToEnum(inputValue, false, out outValue);
        }

        /// <summary>
        /// Converts string array to enum value of requested type. For flags enums the input string array is combined to int value using bitwise OR.
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="ignoreCase"><b>true</b> if match case is ignored otherwise <b>false</b>.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool StringArrayToEnum<T>(string[] inputValue, bool ignoreCase, out T outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyStringArrayToEnum(inputValue, ignoreCase, out outValue);
        }

        /// <summary>
        /// Converts string value of an enum member to int. 
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool StringToInt<T>(string inputValue, out int outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyStringToInt<T>(inputValue, false, out outValue);
        }

        /// <summary>
        /// Converts string value of an enum member to int. 
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="ignoreCase"><b>true</b> if match case is ignored otherwise <b>false</b>.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool StringToInt<T>(string inputValue, bool ignoreCase, out int outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyStringToInt<T>(inputValue, ignoreCase, out outValue);
        }

        /// <summary>
        /// Converts string value of an enum member to long/Int64. 
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or 0 if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool StringToLong<T>(string inputValue, out long outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyStringToLong<T>(inputValue, false, out outValue);
        }

        /// <summary>
        /// Converts string value of an enum member to long/Int64. 
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="ignoreCase"><b>true</b> if match case is ignored otherwise <b>false</b>.</param>
        /// <param name="outValue">OUT. Converted output value or 0 if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool StringToLong<T>(string inputValue, bool ignoreCase, out long outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyStringToLong<T>(inputValue, ignoreCase, out outValue);
        }

        /// <summary>
        /// Converts value of enum member to its underlying int value.
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToInt<T>(T inputValue, out int outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyEnumToInt(inputValue, out outValue);
        }

        /// <summary>
        /// Converts value of enum member to its underlying long/Int64 value.
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or 0 if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool EnumToLong<T>(T inputValue, out long outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyEnumToLong(inputValue, out outValue);
        }

        /// <summary>
        /// Converts string value of an enum member to respective enum value.
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool StringToEnum<T>(string inputValue, out T outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyStringToEnum(inputValue, false, out outValue);
        }

        /// <summary>
        /// Converts string value of an enum member to respective enum value.
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="ignoreCase"><b>true</b> if match case is ignored otherwise <b>false</b>.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool StringToEnum<T>(string inputValue, bool ignoreCase, out T outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyStringToEnum(inputValue, ignoreCase, out outValue);
        }

        /// <summary>
        /// Converts long/Int64 to enum value of requested type.
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool LongToEnum<T>(long inputValue, out T outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyLongToEnum(inputValue, out outValue);
        }

        /// <summary>
        /// Converts int value to enum value of requested type.
        /// </summary>
        /// <param name="inputValue">Input value.</param>
        /// <param name="outValue">OUT. Converted output value or null if conversion fails.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static bool IntToEnum<T>(int inputValue, out T outValue) where T : struct
        {
            MyCheckEnumType<T>();
            return MyIntToEnum(inputValue, out outValue);
        }

        /// <summary>
        /// Gets array of enum's names of requested type.
        /// </summary>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static string[] GetStringValues<T>() where T : struct
        {
            MyCheckEnumType<T>();
            return MyGetStringValues<T>();
        }

        /// <summary>
        /// Gets array of enum's long/Int64 representation of requested type.
        /// </summary>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static long[] GetLongValues<T>() where T : struct
        {
            MyCheckEnumType<T>();
            return MyGetLongValues<T>();
        }

        /// <summary>
        /// Gets array of enum's int value of requested type.
        /// </summary>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static int[] GetIntValues<T>() where T : struct
        {
            MyCheckEnumType<T>();
            return MyGetIntValues<T>();
        }

        /// <summary>
        /// Gets array of enum's values of requested type.
        /// </summary>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static T[] GetValues<T>() where T : struct
        {
            MyCheckEnumType<T>();
            return MyGetValues<T>();
        }

        /// <summary>
        /// Gets enum value of requested name. If no match is found returns the default value.
        /// </summary>
        /// <param name="name">Input value.</param>
        /// <returns></returns>
        /// <typeparam name="T">Enum type.</typeparam>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static T GetValue<T>(string name) where T : struct
        {
            MyCheckEnumType<T>();
            // An empty name is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            T v;
            try
            {
                // Matching ignores case. Enum.Parse also accepts numeric text and comma-separated
                // names. Any parse failure yields default(T) instead of an exception, so a caller
                // cannot tell a bad name from a member whose value is zero.
                v = (T)Enum.Parse(typeof(T), name, true);
            }
            catch
            {
                v = default;
            }
            return v;
        }

        public static string ToLongString(this Enum value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // Invariant culture keeps the digits free of culture-specific signs. For example, a
            // member with value 4 gives "4".
            return Convert.ToString(value.ToLong(), CultureInfo.InvariantCulture);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long")]
        public static long ToLong(this Enum value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // The boxed enum is widened through its underlying type, so this works for any
            // underlying integer type that fits in a long.
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public static string CreateString(params Enum[] enums)
        {
            if (enums == null)
            {
                throw new ArgumentNullException("enums");
            }
            string result = null;
            // An empty array returns null, not an empty string.
            if (enums.GetLength(0) > 0)
            {
                List<string> strings = enums.Select(ToLongString).ToList();
                // Each enum becomes its invariant number text. For example, two enums with values
                // 1 and 4 give "1;4".
                result = string.Join(";", strings.ToArray());
            }
            return result;
        }

        /// <summary>
        /// Clears every bit of every defined member from the input. It returns true only if no bit
        /// is left over. For members 1, 2 and 4, an input of 5 leaves 0 and passes, while 8 stays
        /// set and fails. If any member cannot be read as a long, the result is false.
        /// </summary>
        private static bool MyValidateLongFlagEnum<T>(T[] enumValues, long inputValue) where T : struct
        {
            foreach (T e in enumValues)
            {
                if (MyEnumToLong(e, out long value))
                {
                    inputValue &= ~value;
                }
                else
                {
                    return false;
                }
            }
            return inputValue == 0;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static bool MyEnumToString<T>(T inputValue, out string outValue) where T : struct
        {
            bool outcome = false;
            outValue = null;
            try
            {
                // The enum's ToString gives the member name, or a comma list for flag
                // combinations.
                outValue = inputValue.ToString();
                outcome = true;
            }
            catch
            {
            }
            return outcome;
        }

        private static bool MyEnumToStringArray<T>(T inputValue, out string[] outValue) where T : struct
        {
            return MyEnumToStringArray(MyGetValues<T>(), inputValue, out outValue);
        }

        private static bool MyEnumToStringArray<T>(T[] enumValues, T inputValue, out string[] outValue) where T : struct
        {
            bool outcome = false;
            outValue = null;
            // The names come from the member list that MyEnumToEnumList picks, not from splitting
            // the ToString output.
            if (MyEnumToStringList(enumValues, inputValue, out List<string> strings))
            {
                outValue = strings.ToArray();
                outcome = true;
            }
            return outcome;
        }

        private static bool MyEnumToStringList<T>(T inputValue, out List<string> outValue) where T : struct
        {
            return MyEnumToStringList(MyGetValues<T>(), inputValue, out outValue);
        }

        private static bool MyEnumToStringList<T>(T[] enumValues, T inputValue, out List<string> outValue) where T : struct
        {
            bool outcome = false;
            outValue = new List<string>();
            if (MyEnumToEnumList(enumValues, inputValue, out List<T> v))
            {
                bool error = false;
                foreach (T e in v)
                {
                    if (MyEnumToString(e, out string s))
                    {
                        // Members that share a value print the same name, so repeats are dropped.
                        if (!outValue.Contains(s))
                        {
                            outValue.Add(s);
                        }
                    }
                    else
                    {
                        error = true;
                        break;
                    }
                }
                // Any member that fails to convert makes the whole call fail, and so does an empty
                // result.
                if (!error && outValue.Count > 0)
                {
                    outcome = true;
                }
            }
            return outcome;
        }

        private static bool MyEnumToLongArray<T>(T inputValue, out long[] outValue) where T : struct
        {
            return MyEnumToLongArray(MyGetValues<T>(), inputValue, out outValue);
        }

        private static bool MyEnumToLongArray<T>(T[] enumValues, T inputValue, out long[] outValue) where T : struct
        {
            bool outcome = false;
            outValue = null;
            if (MyEnumToLongList(enumValues, inputValue, out List<long> longs))
            {
                outValue = longs.ToArray();
                outcome = true;
            }
            return outcome;
        }

        private static bool MyEnumToLongList<T>(T inputValue, out List<long> outValue) where T : struct
        {
            return MyEnumToLongList(MyGetValues<T>(), inputValue, out outValue);
        }

        private static bool MyEnumToLongList<T>(T[] enumValues, T inputValue, out List<long> outValue) where T : struct
        {
            bool outcome = false;
            outValue = new List<long>();
            // The rules for which members are chosen are those of MyEnumToEnumList.
            if (MyEnumToEnumList(enumValues, inputValue, out List<T> v))
            {
                bool error = false;
                foreach (T e in v)
                {
                    // MyEnumToLong fails only for values that do not fit in a long.
                    if (MyEnumToLong(e, out long number))
                    {
                        // Duplicate numeric values, from aliased members, are added only once.
                        if (!outValue.Contains(number))
                        {
                            outValue.Add(number);
                        }
                    }
                    else
                    {
                        error = true;
                        break;
                    }
                }
                if (!error && outValue.Count > 0)
                {
                    outcome = true;
                }
            }
            return outcome;
        }

        private static bool MyEnumToIntArray<T>(T inputValue, out int[] outValue) where T : struct
        {
            return MyEnumToIntArray(MyGetValues<T>(), inputValue, out outValue);
        }

        private static bool MyEnumToIntArray<T>(T[] enumValues, T inputValue, out int[] outValue) where T : struct
        {
            bool outcome = false;
            outValue = null;
            if (MyEnumToIntList(enumValues, inputValue, out List<int> ints))
            {
                outValue = ints.ToArray();
                outcome = true;
            }
            return outcome;
        }

        private static bool MyEnumToIntList<T>(T inputValue, out List<int> outValue) where T : struct
        {
            return MyEnumToIntList(MyGetValues<T>(), inputValue, out outValue);
        }

        private static bool MyEnumToIntList<T>(T[] enumValues, T inputValue, out List<int> outValue) where T : struct
        {
            bool outcome = false;
            outValue = new List<int>();
            // The members are chosen by MyEnumToEnumList. Each is then unboxed as int.
            if (MyEnumToEnumList(enumValues, inputValue, out List<T> v))
            {
                bool error = false;
                foreach (T e in v)
                {
                    if (MyEnumToInt(e, out int i))
                    {
                        if (!outValue.Contains(i))
                        {
                            outValue.Add(i);
                        }
                    }
                    else
                    {
                        error = true;
                        break;
                    }
                }
                if (!error && outValue.Count > 0)
                {
                    outcome = true;
                }
            }
            return outcome;
        }

        private static bool MyEnumToEnumArray<T>(T inputValue, out T[] outValue) where T : struct
        {
            return MyEnumToEnumArray(MyGetValues<T>(), inputValue, out outValue);
        }

        private static bool MyEnumToEnumArray<T>(T[] enumValues, T inputValue, out T[] outValue) where T : struct
        {
            bool outcome = false;
            outValue = null;
            if (MyEnumToEnumList(enumValues, inputValue, out List<T> list))
            {
                outValue = list.ToArray();
                outcome = true;
            }
            return outcome;
        }

        private static bool MyEnumToEnumList<T>(T inputValue, out List<T> outValue) where T : struct
        {
            return MyEnumToEnumList(MyGetValues<T>(), inputValue, out outValue);
        }

        /// <summary>
        /// Splits a value into the nonzero members whose bits are all set in it. With members A=1,
        /// B=2 and AB=3, an input of 1 returns A alone. The same bit test applies to enums without
        /// FlagsAttribute. An input of 3 against members 1, 2 and 3 returns all three.
        /// </summary>
        private static bool MyEnumToEnumList<T>(T[] enumValues, T inputValue, out List<T> outValue) where T : struct
        {
            bool outcome = false;
            outValue = new List<T>();
            if (MyEnumToLong(inputValue, out long inputNumber))
            {
                bool error = false;
                // Zero shares no bits with anything, so the input value itself is the only entry.
                // It does not need to be a defined member.
                if (inputNumber == 0)
                {
                    outValue.Add(inputValue);
                }
                else
                {
                    for (int i = 0; i < enumValues.GetLength(0); i++)
                    {
                        if (MyEnumToLong(enumValues[i], out long memberNumber))
                        {
                            // Members with value 0 never match a nonzero input.
                            if (memberNumber != 0 && (inputNumber & memberNumber) == memberNumber)
                            {
                                T v = enumValues[i];
                                if (!outValue.Contains(v))
                                {
                                    outValue.Add(v);
                                }
                            }
                        }
                        else
                        {
                            error = true;
                            break;
                        }
                    }
                }
                // A nonzero value that holds no whole member yields an empty list and false.
                if (!error && outValue.Count > 0)
                {
                    outcome = true;
                }
            }
            return outcome;
        }

        private static bool MyStringArrayToEnum<T>(string[] inputValue, bool ignoreCase, out T outValue) where T : struct
        {
            return MyStringArrayToEnum(MyGetValues<T>(), inputValue, ignoreCase, out outValue);
        }

        private static bool MyStringArrayToEnum<T>(T[] enumValues, string[] inputValue, bool ignoreCase, out T outValue) where T : struct
        {
            bool outcome = false;
            // The first member is the fallback output on failure. An enum with no members throws
            // here, before any conversion is tried.
            outValue = enumValues[0];
            if (inputValue != null && inputValue.GetLength(0) > 0)
            {
                bool error = false;
                long combined = 0;
                for (int i = 0; i < inputValue.GetLength(0); i++)
                {
                    // Every element must name a defined member, or the whole call fails. The
                    // values are combined with OR. For members Read=1 and Write=2,
                    // ["Read","Write"] gives 3.
                    if (MyStringToLong(enumValues, inputValue[i], ignoreCase, out long memberNumber))
                    {
                        combined |= memberNumber;
                    }
                    else
                    {
                        error = true;
                        break;
                    }
                }
                if (!error)
                {
                    // The combined value is then validated. For a flags enum, every bit must
                    // belong to some member. For any other enum, the OR must itself equal a
                    // defined member.
                    outcome = MyLongToEnum(combined, out outValue);
                }
            }
            return outcome;
        }

        private static bool MyStringToInt<T>(string inputValue, bool ignoreCase, out int outValue) where T : struct
        {
            return MyStringToInt(MyGetValues<T>(), inputValue, ignoreCase, out outValue);
        }

        private static bool MyStringToInt<T>(T[] enumValues, string inputValue, bool ignoreCase, out int outValue) where T : struct
        {
            bool outcome = false;
            outValue = 0;
            if (MyStringToEnum(enumValues, inputValue, ignoreCase, out T e))
            {
                // The member is unboxed as int, so this fails unless the enum's underlying type is
                // int.
                outcome = MyEnumToInt(e, out outValue);
            }
            return outcome;
        }

        private static bool MyStringToLong<T>(string inputValue, bool ignoreCase, out long outValue) where T : struct
        {
            return MyStringToLong(MyGetValues<T>(), inputValue, ignoreCase, out outValue);
        }

        private static bool MyStringToLong<T>(T[] enumValues, string inputValue, bool ignoreCase, out long outValue) where T : struct
        {
            bool outcome = false;
            outValue = 0;
            if (MyStringToEnum(enumValues, inputValue, ignoreCase, out T e))
            {
                // This goes through MyEnumToLong, which widens the underlying value to long.
                outcome = MyEnumToLong(e, out outValue);
            }
            return outcome;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static bool MyEnumToInt<T>(T inputValue, out int outValue) where T : struct
        {
            bool outcome = false;
            outValue = 0;
            try
            {
                // Unboxing requires the exact underlying type. Any enum not backed by int throws
                // InvalidCastException here, which is caught and reported as false.
                outValue = (int)(object)inputValue;
                outcome = true;
            }
            catch
            {
            }
            return outcome;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static bool MyEnumToLong<T>(T inputValue, out long outValue) where T : struct
        {
            bool outcome = false;
            outValue = 0;
            try
            {
                // The boxed enum is widened through its underlying type. Values that do not fit
                // in a long fail through the catch with an output of 0.
                outValue = Convert.ToInt64(inputValue, CultureInfo.InvariantCulture);
                outcome = true;
            }
            catch
            {
            }
            return outcome;
        }

        private static bool MyIntToEnum<T>(int inputValue, out T outValue) where T : struct
        {
            return MyIntToEnum(MyGetValues<T>(), inputValue, out outValue);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static bool MyIntToEnum<T>(T[] enumValues, int inputValue, out T outValue) where T : struct
        {
            bool outcome = false;
            outValue = enumValues[0];
            try
            {
                Type type = typeof(T);
                // Enum.ToObject accepts any value, even one that is not defined. Validity is
                // checked afterwards.
                T e = (T)Enum.ToObject(type, inputValue);
                // Only FlagsAttribute declared directly on T is looked at. Flag enums accept any
                // combination of defined bits.
                if (type.GetCustomAttributes(false).OfType<FlagsAttribute>().Any())
                {
                    if (MyValidateLongFlagEnum(enumValues, inputValue))
                    {
                        outValue = e;
                        outcome = true;
                    }
                }
                else
                {
                    // A non-flags enum accepts only a value that equals a defined member exactly.
                    if (enumValues.Contains(e))
                    {
                        outValue = e;
                        outcome = true;
                    }
                }
            }
            catch
            {
            }
            return outcome;
        }

        private static bool MyLongToEnum<T>(long inputValue, out T outValue) where T : struct
        {
            return MyLongToEnum(MyGetValues<T>(), inputValue, out outValue);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static bool MyLongToEnum<T>(T[] enumValues, long inputValue, out T outValue) where T : struct
        {
            bool outcome = false;
            // Same rules as the int version, but the whole long range is passed to Enum.ToObject.
            outValue = enumValues[0];
            try
            {
                Type type = typeof(T);
                // A long that does not fit the underlying type throws here and is reported as
                // false.
                T e = (T)Enum.ToObject(type, inputValue);
                if (type.GetCustomAttributes(false).OfType<FlagsAttribute>().Any())
                {
                    if (MyValidateLongFlagEnum(enumValues, inputValue))
                    {
                        outValue = e;
                        outcome = true;
                    }
                }
                else
                {
                    if (enumValues.Contains(e))
                    {
                        outValue = e;
                        outcome = true;
                    }
                }
            }
            catch
            {
            }
            return outcome;
        }

        private static bool MyStringToEnum<T>(string inputValue, bool ignoreCase, out T outValue) where T : struct
        {
            return MyStringToEnum(MyGetValues<T>(), inputValue, ignoreCase, out outValue);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static bool MyStringToEnum<T>(T[] enumValues, string inputValue, bool ignoreCase, out T outValue) where T : struct
        {
            bool outcome = false;
            // On failure the output is the first member, not default(T).
            outValue = enumValues[0];
            try
            {
                // A null or unknown name makes Enum.Parse throw, which becomes false. Numeric text
                // and comma lists parse first, but the Contains check then rejects any value that
                // is not exactly a defined member. So "A, B" fails unless some member equals A|B.
                T v = (T)Enum.Parse(typeof(T), inputValue, ignoreCase);
                if (enumValues.Contains(v))
                {
                    outValue = v;
                    outcome = true;
                }
            }
            catch
            {
            }
            return outcome;
        }

        private static string[] MyGetStringValues<T>() where T : struct
        {
            return MyGetStringValues<T>(MyGetValues<T>());
        }

        private static string[] MyGetStringValues<T>(T[] enumValues) where T : struct
        {
            List<string> strings = new List<string>();
            for (int i = 0; i < enumValues.GetLength(0); i++)
            {
                // Aliased members appear once per entry in the value list, but each shows the name
                // ToString chooses, so names can repeat.
                strings.Add(enumValues[i].ToString());
            }
            return strings.ToArray();
        }

        private static long[] MyGetLongValues<T>() where T : struct
        {
            return MyGetLongValues(MyGetValues<T>());
        }

        private static long[] MyGetLongValues<T>(T[] enumValues) where T : struct
        {
            List<long> longs = new List<long>();
            for (int i = 0; i < enumValues.GetLength(0); i++)
            {
                // We know this is a value type
                longs.Add(Convert.ToInt64(enumValues[i], CultureInfo.InvariantCulture));
            }
            return longs.ToArray();
        }

        private static int[] MyGetIntValues<T>() where T : struct
        {
            return MyGetIntValues(MyGetValues<T>());
        }

        private static int[] MyGetIntValues<T>(T[] enumValues) where T : struct
        {
            List<int> ints = new List<int>();
            for (int i = 0; i < enumValues.GetLength(0); i++)
            {
                // This unboxes as int, so an enum with another underlying type throws
                // InvalidCastException, which is not caught here.
                ints.Add((int)(object)enumValues[i]);
            }
            return ints.ToArray();
        }

        private static T[] MyGetValues<T>() where T : struct
        {
            // Enum.GetValues lists members ordered by value, with one entry for each defined name,
            // so aliases appear more than once.
            return Enum.GetValues(typeof(T)).Cast<T>().ToArray();
        }

        private static void MyCheckEnumType<T>() where T : struct
        {
            if (!typeof(T).IsEnum)
            {
                // The message text comes from the localized resources and is formatted with the
                // type's short name.
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Localizer.Strings.StringXIsNotAnEnumeration, typeof(T).Name) + ".");
            }
        }
    }
}
