/*
 * Converts between CoordinateType values and their Int32 form for XAML bindings, where the class
 * is used as a static resource.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
		Justification = "Used in xaml as static resource.")]
	[ValueConversion(typeof(CoordinateType), typeof(Int32))]
	public sealed class CoordinateTypeToIntConverter : IValueConverter
	{
		public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			// Unboxing to Int32 works only when the boxed value is an Int32 or an Int32-based
			// enum; a null value throws.
			return (Int32)value;
		}

		public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			return (CoordinateType)value;
		}
	}
}
