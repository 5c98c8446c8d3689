// Stand-in for WPF types under Mono (see PresentationCore.csproj): the types that signatures and base
// classes on the tested paths name, with the members those paths call. Nothing is shown on a screen.
namespace System.Windows.Media
{
    public abstract class Visual : DependencyObject
    {
    }

    public abstract class ImageSource : Animation.Animatable
    {
    }

    public abstract class Brush : Animation.Animatable
    {
    }

    public struct Color
    {
        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
    }

    public sealed class Colors
    {
        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) => Color = color;

        public Color Color { get; }

        protected override Freezable CreateInstanceCore() => new SolidColorBrush(Color);
    }

    /// <summary>Named in the signature of an element's drawing pass, which never runs here.</summary>
    public abstract class DrawingContext
    {
    }

    public static class Brushes
    {
        public static SolidColorBrush Black => new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
    }

    /// <summary>Nothing is ever laid out by this stand-in, so no element has a visual parent or child.</summary>
    public static class VisualTreeHelper
    {
        public static DependencyObject GetParent(DependencyObject reference) => null;

        public static int GetChildrenCount(DependencyObject reference) => 0;

        public static DependencyObject GetChild(DependencyObject reference, int childIndex) => throw new ArgumentOutOfRangeException(nameof(childIndex));
    }
}

namespace System.Windows.Media.Animation
{
    public abstract class Animatable : Freezable
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public enum BitmapCacheOption { Default = 0, OnDemand = 0, OnLoad = 1, None = 2 }

    public abstract class BitmapSource : ImageSource
    {
    }

    public sealed class BitmapImage : BitmapSource
    {
        public Uri UriSource { get; set; }

        public BitmapCacheOption CacheOption { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>No image is ever decoded here: as WPF does for a resource it cannot locate, loading throws.</summary>
        public void EndInit() => throw new IO.IOException("Cannot locate resource '" + UriSource + "'.");

        protected override Freezable CreateInstanceCore() => new BitmapImage();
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
    public enum Visibility { Visible = 0, Hidden = 1, Collapsed = 2 }

    public class UIElement : Media.Visual
    {
        /// <summary>No element takes the keyboard focus without a window.</summary>
        public bool Focus() => false;

        /// <summary>Nothing is drawn here, so a new pass is never run.</summary>
        public void InvalidateVisual() { }

        public Visibility Visibility { get; set; }

        /// <summary>As the real property: false when the element's own state says so (IsEnabledCore).</summary>
        public bool IsEnabled => IsEnabledCore;

        protected virtual bool IsEnabledCore => true;
    }

    public class ContentElement : DependencyObject
    {
    }

    public class RoutedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    /// <summary>A routed event's identity, as a control registers it (the grid view does in its static constructor).</summary>
    public sealed class RoutedEvent
    {
        internal RoutedEvent()
        {
        }
    }

    public enum RoutingStrategy { Bubble = 1 }

    public static class EventManager
    {
        public static RoutedEvent RegisterRoutedEvent(string name, RoutingStrategy routingStrategy, Type handlerType, Type ownerType) => new RoutedEvent();
    }

    /// <summary>A font's weight, by its OpenType number, as the real struct.</summary>
    public struct FontWeight
    {
        private readonly int weight;

        internal FontWeight(int weight) => this.weight = weight;
    }

    public static class FontWeights
    {
        public static FontWeight Normal => new FontWeight(400);

        public static FontWeight SemiBold => new FontWeight(600);
    }

    public struct FontStyle
    {
        private readonly int style;

        internal FontStyle(int style) => this.style = style;
    }

    public static class FontStyles
    {
        public static FontStyle Normal => new FontStyle(0);

        public static FontStyle Italic => new FontStyle(2);
    }
}

namespace System.Windows.Input
{
    public class InputEventArgs : RoutedEventArgs
    {
        public InputEventArgs(InputDevice inputDevice, int timestamp)
        {
        }
    }

    public class MouseEventArgs : InputEventArgs
    {
        public MouseEventArgs(MouseDevice mouse, int timestamp) : base(mouse, timestamp)
        {
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public MouseButtonEventArgs(MouseDevice mouse, int timestamp, MouseButton button) : base(mouse, timestamp) => ChangedButton = button;

        public MouseButton ChangedButton { get; }
    }

    public enum MouseButton
    {
        Left,
        Middle,
        Right,
        XButton1,
        XButton2
    }

    public abstract class InputDevice : Threading.DispatcherObject
    {
    }

    public abstract class MouseDevice : InputDevice
    {
    }

    /// <summary>The mouse; there is no device here.</summary>
    public static class Mouse
    {
        public static MouseDevice PrimaryDevice => null;
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class KeyEventArgs : RoutedEventArgs
    {
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    /// <summary>The keyboard; no key is held down here.</summary>
    public static class Keyboard
    {
        public static bool IsKeyDown(Key key) => false;
    }

    /// <summary>A cursor read from .cur data; nothing is shown here.</summary>
    public sealed class Cursor
    {
        public Cursor(IO.Stream cursorStream)
        {
        }
    }

    public sealed class CommandBindingCollection
    {
    }

    public sealed class InputBindingCollection
    {
    }
}
