using System;
using System.Runtime.CompilerServices;
using MeldaZa.CoreAssets.Geometry.Helpers;

namespace GeometryUtilities
{
	/// <summary>
	/// Shared rounding and tolerance checks, so that every geometry comparison uses the same
	/// thresholds.
	/// </summary>
	internal static class Tolerance
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)] //мы хотим, чтобы наши методы инлайнились
        public static double RoundCoarse(double number)
        {
            return Math.Round(number, CoarseDigits);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)] //мы хотим, чтобы наши методы инлайнились
        public static double RoundFine(double number)
        {
            return Math.Round(number, FineDigits);
        }

        /// <summary>
		/// Сравнивает на совпадение двух дабл значений с FineTolerance=10^-7
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool AreEqualFine(double a, double b)
        {
            return Math.Abs(a - b) <= FineTolerance;
        }

        /// <summary>
        /// Сравнивает на совпадение двух дабл значений с Низкой степенью CoarseTolerance = 10^-5
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool AreEqualCoarse(double a, double b)
        {
            return Math.Abs(a - b) <= CoarseTolerance;
        }

        /// <summary>
        /// Сравнивает переменную a с порогом PointsConverter.InverseScaleFactor
        /// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNearZeroGeometric(double a)
        {
            // Unlike the coarse and fine checks, this uses the scale-dependent geometric threshold
            // with a strict comparison.
            return Math.Abs(a) < PointsConverter.InverseScaleFactor;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNearZeroCoarse(double a)
        {
            return Math.Abs(a) < CoarseTolerance;
        }

		public static bool IsVerticalAngle(double a) {
			// Taking the absolute value makes -90 and -270 count as vertical. Other equivalent
			// angles such as 450 are not matched.
			a = Math.Abs(a);
			return AreEqualCoarse(a, 90) || AreEqualCoarse(a, 270);
		}

		public static bool IsHorizontalAngle(double a) {
			a = Math.Abs(a);
			return AreEqualCoarse(a, 0) || AreEqualCoarse(a, 180);
		}

		/// <summary>
		/// Static initialisers run in textual order, so the digit counts must stay above the
		/// tolerances. Otherwise the tolerances would be computed from 0 and become 1.
		/// </summary>
		public static readonly int FineDigits = 7;
        public static readonly int CoarseDigits = 5;
        public static readonly double FineTolerance = Math.Pow(10.0, -FineDigits);
        public static readonly double CoarseTolerance = Math.Pow(10.0, -CoarseDigits);
    }
}
