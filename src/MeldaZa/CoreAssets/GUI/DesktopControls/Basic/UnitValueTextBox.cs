using System.Windows;
using System.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    /// <summary>
    /// A text box for a value in the current unit; the value is bound through <see cref="UnitValueProperty"/>.
    /// </summary>
    public class UnitValueTextBox : TextBox
    {
        public static readonly DependencyProperty UnitValueProperty =
            DependencyProperty.Register(nameof(UnitValue), typeof(object), typeof(UnitValueTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object UnitValue
        {
            get => GetValue(UnitValueProperty);
            set => SetValue(UnitValueProperty, value);
        }
    }
}
