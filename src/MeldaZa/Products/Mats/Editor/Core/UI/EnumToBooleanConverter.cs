using System;
using System.Globalization;
using System.Windows.Data;

namespace MeldaZa.Products.Mats.Editor.Core.UI
{
    /// <summary>
    /// Binds a radio button to one value of an enum property: checked while the property has the
    /// value named by the converter parameter, and checking it sets that value.
    /// </summary>
    public sealed class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value != null && string.Equals(value.ToString(), parameter as string, StringComparison.Ordinal);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is true ? Enum.Parse(targetType, (string)parameter) : Binding.DoNothing;
    }
}
