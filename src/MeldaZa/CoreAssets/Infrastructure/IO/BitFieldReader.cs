/*
 * Unpacks an integer into the BitField-marked properties of a new T by reflection. Each overload
 * turns its value into bytes with BitConverter, in machine byte order, and BitArray numbers bits
 * from the lowest bit of the first byte. On little-endian machines, a bit index therefore equals
 * the bit position in the value. It is not CLS-compliant because public overloads take unsigned
 * types.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace MeldaZa.CoreAssets.Infrastructure.IO
{
    [CLSCompliant(false)]
    public static class BitFieldReader
    {
        public static T Read<T>(uint value) where T : new()
        {
            return MyRead<T>(BitConverter.GetBytes(value));
        }

        public static T Read<T>(int value) where T : new()
        {
            return MyRead<T>(BitConverter.GetBytes(value));
        }

        public static T Read<T>(long value) where T : new()
        {
            return MyRead<T>(BitConverter.GetBytes(value));
        }

        public static T Read<T>(short value) where T : new()
        {
            return MyRead<T>(BitConverter.GetBytes(value));
        }

        public static T Read<T>(ulong value) where T : new()
        {
            return MyRead<T>(BitConverter.GetBytes(value));
        }

        public static T Read<T>(ushort value) where T : new()
        {
            return MyRead<T>(BitConverter.GetBytes(value));
        }

        public static T Read<T>(byte value) where T : new()
        {
            return MyRead<T>(new[] { value });
        }

        private static T MyRead<T>(byte[] bytes) where T : new()
        {
            // Bit i of the array is bit i % 8 of byte i / 8.
            var bitArray = new BitArray(bytes);
            var item = new T();

            // Only properties with a positive Size and a non-negative offset are read, in offset
            // order. An offset plus size beyond the input's bit count makes BitArray.Get throw.
            foreach (var tuple in typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public)
                                           .Select(property => new { property, attribute = property.GetCustomAttributes(typeof(BitFieldAttribute), false).OfType<BitFieldAttribute>().FirstOrDefault() })
                                           .Where(a => a.attribute != null && a.attribute.Size > 0 && !(a.attribute.FieldOffset < 0))
                                           .OrderBy(a => a.attribute.FieldOffset)
                                           .Select(a => new { a.property, a.attribute })
                                           .ToList())
            {
                var value = MyGetValue(bitArray, tuple.attribute.FieldOffset, tuple.attribute.Size);
                MySetValue(item, tuple.property, value);
            }

            return item;
        }

        private static void MySetValue<T>(T item, PropertyInfo propertyInfo, ulong value)
        {
            var propertyType = propertyInfo.PropertyType;
            // The property type must be one Convert.ChangeType accepts from ulong. A value too
            // large for that type throws.
            var convertedValue = Convert.ChangeType(value, propertyType, CultureInfo.InvariantCulture);
            propertyInfo.SetValue(item, convertedValue, null);
        }

        private static ulong MyGetValue(BitArray bitArray, int start, int count)
        {
            var value = 0ul;

            // Reading starts at the field's highest bit so that bits come out most significant
            // first.
            start += count - 1;

            // Scroll through bits from left to right
            do
            {
                // Each step shifts the result left and ORs in the next lower bit. For 0xB4 with
                // offset 2 and size 3, bits 4, 3 and 2 read as 1, 0, 1, giving 5. The do-while
                // needs count ≥ 1, which the Size > 0 filter guarantees.
                value <<= 1;
                var shiftValue = bitArray.Get(start) ? 1ul : 0ul;
                value |= shiftValue;
                start--;
            }
            while (--count > 0);

            return value;
        }
    }
}
