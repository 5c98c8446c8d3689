/*
 * Marks a property for BitFieldReader. FieldOffset is the index of the field's lowest bit, and
 * Size is its width in bits.
 */
using System;

namespace MeldaZa.CoreAssets.Infrastructure.IO
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class BitFieldAttribute : Attribute
    {
        public BitFieldAttribute(int fieldOffset, int size)
        {
            FieldOffset = fieldOffset;
            Size = size;
        }

        public int Size { get; private set; }

        public int FieldOffset { get; private set; }
    }
}
