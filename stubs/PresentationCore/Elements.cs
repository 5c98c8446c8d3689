// Stand-in for WPF types under Mono (see PresentationCore.csproj): the types that signatures and base
// classes on the tested paths name, with the members those paths call. Nothing is shown on a screen.
namespace System.Windows.Media
{
    public abstract class Visual : DependencyObject
    {
    }

    /// <summary>Nothing is ever laid out by this stand-in, so no element has a visual parent or child.</summary>
    public static class VisualTreeHelper
    {
        public static DependencyObject GetParent(DependencyObject reference) => null;

        public static int GetChildrenCount(DependencyObject reference) => 0;

        public static DependencyObject GetChild(DependencyObject reference, int childIndex) => throw new ArgumentOutOfRangeException(nameof(childIndex));
    }
}

namespace System.Windows.Media.Media3D
{
    public abstract class Visual3D : DependencyObject
    {
    }
}

namespace System.Windows
{
    public class UIElement : Media.Visual
    {
        /// <summary>No element takes the keyboard focus without a window.</summary>
        public bool Focus() => false;
    }

    public class ContentElement : DependencyObject
    {
    }

    public class RoutedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class KeyEventArgs : RoutedEventArgs
    {
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public sealed class CommandBindingCollection
    {
    }

    public sealed class InputBindingCollection
    {
    }
}
