/*
 * Size3D holds a three-dimensional size made of non-negative doubles, plus a special Empty value
 * that has negative infinity in every field. The constructor and the setters reject negative
 * dimensions, and the setters also refuse to change an Empty instance. The internal fields let
 * code in the same assembly skip those checks. Equality, hashing and formatting each handle Empty
 * as a case of its own, and every string form goes through ConvertToString.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.Infrastructure.Data
{
    public struct Size3D : IFormattable
    {
        /// <summary>
        /// Built once by the static constructor. A default(Size3D) is all zeros, so it is a valid
        /// size and is not empty.
        /// </summary>
        private static readonly Size3D EmptySize;
        internal double XField;
        internal double YField;
        internal double ZField;
        public static Size3D Empty => EmptySize;

        /// <summary>
        /// Only X is tested, because the constructor and the setters never store a negative value.
        /// A negative XField can only come from Empty or from a direct write to the internal
        /// fields.
        /// </summary>
        public bool IsEmpty => XField < 0.0;

        public double X
        {
            get => XField;
            set
            {
                // An empty size has to be replaced, not edited. Otherwise setting X would make
                // IsEmpty false while Y and Z stayed at negative infinity.
                if (IsEmpty)
                    throw new InvalidOperationException(Strings.StringCannotModifyEmptySize.Dot());
                if (value < 0.0)
                    throw new ArgumentException(Strings.StringDimensionCannotBeNegative.Dot());
                XField = value;
            }
        }

        public double Y
        {
            get => YField;
            set
            {
                if (IsEmpty)
                    throw new InvalidOperationException(Strings.StringCannotModifyEmptySize.Dot());
                if (value < 0.0)
                    throw new ArgumentException(Strings.StringDimensionCannotBeNegative.Dot());
                YField = value;
            }
        }

        public double Z
        {
            get => ZField;
            set
            {
                if (IsEmpty)
                    throw new InvalidOperationException(Strings.StringCannotModifyEmptySize.Dot());
                if (value < 0.0)
                    throw new ArgumentException(Strings.StringDimensionCannotBeNegative.Dot());
                ZField = value;
            }
        }
        /// <summary>
        /// Empty is built with an object initializer on the default struct constructor because its
        /// fields must be negative infinity, which the public constructor rejects.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2207:InitializeValueTypeStaticFieldsInline")]
        static Size3D() => EmptySize = new Size3D { XField = double.NegativeInfinity, YField = double.NegativeInfinity, ZField = double.NegativeInfinity };
	    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "z")]
        public Size3D(double x, double y, double z)
        {
            // Zero is allowed for any dimension, so new Size3D(0, 0, 0) is a valid, non-empty
            // size.
            if (x < 0.0 || y < 0.0 || z < 0.0)
                throw new ArgumentException(Strings.StringDimensionCannotBeNegative.Dot());
            XField = x;
            YField = y;
            ZField = z;
        }

        /// <summary>
        /// Copies the fields directly, so converting Empty gives a vector of three negative
        /// infinities instead of throwing.
        /// </summary>
        public static explicit operator Vector3D(Size3D size)
        {
            return new Vector3D(size.XField, size.YField, size.ZField);
        }

        public static explicit operator Point3D(Size3D size)
        {
            return new Point3D(size.XField, size.YField, size.ZField);
        }

        /// <summary>
        /// Compares the components with ==, so Empty equals Empty because negative infinity equals
        /// itself.
        /// </summary>
        public static bool operator ==(Size3D size1, Size3D size2)
        {
            if (size1.X == size2.X && size1.Y == size2.Y)
                return size1.Z == size2.Z;
            return false;
        }

        public static bool operator !=(Size3D size1, Size3D size2)
        {
            return !(size1 == size2);
        }

        /// <summary>
        /// Uses double.Equals rather than ==, and handles Empty explicitly: when size1 is empty,
        /// the result depends only on size2.IsEmpty.
        /// </summary>
        public static bool Equals(Size3D size1, Size3D size2)
        {
            if (!size1.IsEmpty)
            {
                if (size1.X.Equals(size2.X))
                {
                    if (size1.Y.Equals(size2.Y))
                        return size1.Z.Equals(size2.Z);
                    return false;
                }
                return false;
            }
            return size2.IsEmpty;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Size3D))
                return false;
            return Equals(this, (Size3D)obj);
        }

        public bool Equals(Size3D value)
        {
            return Equals(this, value);
        }

        /// <summary>
        /// Empty returns 0 to stay consistent with Equals, which treats all empty values as equal.
        /// Otherwise the three component hashes are XORed, so (1,2,3) and (3,2,1) get the same
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (IsEmpty)
                return 0;
            return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        }

        public override string ToString()
        {
            return ConvertToString(null, null);
        }

        public string ToString(IFormatProvider provider)
        {
            return ConvertToString(null, provider);
        }

        string IFormattable.ToString(string format, IFormatProvider provider)
        {
            return ConvertToString(format, provider);
        }

        /// <summary>
        /// For format "F2" the pattern becomes "{1:F2}{0}{2:F2}{0}{3:F2}", where index 0 is the
        /// culture's numeric list separator. With a comma separator and a null format, (1,2,3)
        /// prints as "1,2,3".
        /// </summary>
        internal string ConvertToString(string format, IFormatProvider provider)
        {
            if (IsEmpty)
                return "Empty";
            var numericListSeparator = FormattingHelper.GetNumericListSeparator(provider);
            return string.Format(provider, "{1:" + format + "}{0}{2:" + format + "}{0}{3:" + format + "}", numericListSeparator, XField, YField, ZField);
        }
    }
}
