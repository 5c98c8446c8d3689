// Stand-in for the Telerik.Windows.Controls WPF controls: plain WPF controls with the members the code and XAML use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Docking")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Data")]

namespace Telerik.Windows
{
    /// <summary>Routed event arguments of the Telerik controls.</summary>
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs() { }

        public RadRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>Visual tree look-ups: descendants and ancestors of a given type.</summary>
    public static class ChildrenOfTypeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null) yield break;
            int count = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(element) : 0;
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match) yield return match;
                foreach (var descendant in child.ChildrenOfType<T>()) yield return descendant;
            }
        }

        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var parent = GetParent(element); parent != null; parent = GetParent(parent))
            {
                if (parent is T match) return match;
            }

            return null;
        }

        /// <summary>The ancestors of the element, nearest first.</summary>
        public static IEnumerable<DependencyObject> GetParents(this DependencyObject element)
        {
            for (var parent = GetParent(element); parent != null; parent = GetParent(parent))
            {
                yield return parent;
            }
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element == null) return null;
            var parent = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : null;
            return parent ?? (element as FrameworkElement)?.Parent ?? LogicalTreeHelper.GetParent(element);
        }
    }

    /// <summary>The stand-in's control templates, written in XAML.</summary>
    internal static class ControlTemplates
    {
        /// <summary>A control template from its attributes and content, whose "telerik" prefix names this library's controls.</summary>
        public static ControlTemplate Parse(string xaml) => (ControlTemplate)XamlReader.Parse(
            "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' " +
            "xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' " + xaml + "</ControlTemplate>");
    }

    public class RadButton : Button { }

    public class RadToggleButton : ToggleButton { }

    public class RadRadioButton : RadioButton { }

    public class RadComboBox : ComboBox { }

    public class RadListBox : ListBox { }

    public class RadExpander : Expander { }

    public class RadWatermarkTextBox : TextBox { }

    /// <summary>
    /// Telerik's control shows an editable value with up and down buttons; this stub adds no
    /// template, text entry or buttons to RangeBase.
    /// </summary>
    public class RadNumericUpDown : RangeBase { }

    public class RadSlider : Slider { }
}
