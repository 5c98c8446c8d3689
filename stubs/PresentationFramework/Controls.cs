// Stand-in for WPF types under Mono (see PresentationFramework.csproj): the types that signatures and
// base classes on the tested paths name, with the members those paths call. Nothing is shown on a
// screen, so no window is ever open.
namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        public event RoutedEventHandler Loaded;

        /// <summary>The logical parent; no element is placed in a tree here.</summary>
        public DependencyObject Parent => null;

        // Nothing is laid out: an element's actual size is the size it is given (none: zero).
        public double Width { get; set; } = double.NaN;

        public double Height { get; set; } = double.NaN;

        public double ActualWidth => double.IsNaN(Width) ? 0 : Width;

        public double ActualHeight => double.IsNaN(Height) ? 0 : Height;

        public Input.Cursor Cursor { get; set; }

        public Controls.ContextMenu ContextMenu { get; set; }
    }

    public static class LogicalTreeHelper
    {
        public static DependencyObject GetParent(DependencyObject current) => null;
    }

    public class FrameworkContentElement : ContentElement
    {
    }

    /// <summary>A template is set on a control here, but never applied: nothing is laid out.</summary>
    public class FrameworkTemplate
    {
        public FrameworkElementFactory VisualTree { get; set; }
    }

    public class FrameworkElementFactory
    {
        public FrameworkElementFactory(Type type, string name)
        {
        }
    }

    public class Style
    {
    }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        public static bool operator ==(Thickness left, Thickness right) => left.Equals(right);

        public static bool operator !=(Thickness left, Thickness right) => !left.Equals(right);
    }

    public class Window : Controls.ContentControl
    {
        public WindowState WindowState { get; set; }
    }

    public enum WindowState { Normal = 0, Minimized = 1, Maximized = 2 }

    public sealed class WindowCollection : Collections.Generic.List<Window>
    {
    }

    public class Application : Threading.DispatcherObject
    {
        public Application() => Current = this;

        public static Application Current { get; private set; }

        public Window MainWindow { get; set; }

        public WindowCollection Windows { get; } = new WindowCollection();
    }

    public enum MessageBoxButton { OK = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }

    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public enum MessageBoxImage { None = 0, Hand = 16, Question = 32, Exclamation = 48, Asterisk = 64, Stop = 16, Error = 16, Warning = 48, Information = 64 }

    public enum MessageBoxOptions { None = 0, ServiceNotification = 2097152, DefaultDesktopOnly = 131072, RightAlign = 524288, RtlReading = 1048576 }
}

namespace System.Windows.Interop
{
    /// <summary>No native window stands behind a window of this stand-in: its handle is zero.</summary>
    public sealed class WindowInteropHelper
    {
        public WindowInteropHelper(Window window)
        {
        }

        public IntPtr Handle => IntPtr.Zero;

        public IntPtr EnsureHandle() => IntPtr.Zero;
    }
}

namespace System.Windows.Controls
{
    /// <summary>The argument of a binding's validation error event.</summary>
    public class ValidationErrorEventArgs : RoutedEventArgs
    {
    }

    public class ValidationError
    {
    }

    /// <summary>No binding is validated here, so no element holds a validation error.</summary>
    public static class Validation
    {
        public static bool GetHasError(DependencyObject element) => false;
    }

    public class Control : FrameworkElement
    {
        public ControlTemplate Template { get; set; }
    }

    public class ControlTemplate : FrameworkTemplate
    {
        public ControlTemplate(Type targetType)
        {
        }
    }

    public class ItemsControl : Control
    {
        public ItemCollection Items { get; } = new ItemCollection();
    }

    /// <summary>The items of an items control, in the order they were added.</summary>
    public sealed class ItemCollection : System.Collections.ObjectModel.Collection<object>
    {
        public new int Add(object newItem)
        {
            base.Add(newItem);
            return Count - 1;
        }
    }

    public class HeaderedItemsControl : ItemsControl
    {
        public object Header { get; set; }
    }

    /// <summary>
    /// As the real item of a context menu (or of an open submenu), it asks its command whether it can
    /// execute when another command is set and when the command raises CanExecuteChanged, and is
    /// enabled as the command answers.
    /// </summary>
    public class MenuItem : HeaderedItemsControl
    {
        private Input.ICommand command;
        private bool canExecute = true;

        public Input.ICommand Command
        {
            get => command;
            set
            {
                if (command == value)
                {
                    return;
                }

                if (command != null)
                {
                    command.CanExecuteChanged -= OnCanExecuteChanged;
                }

                command = value;
                if (command != null)
                {
                    command.CanExecuteChanged += OnCanExecuteChanged;
                }

                OnCanExecuteChanged(this, EventArgs.Empty);
            }
        }

        protected override bool IsEnabledCore => base.IsEnabledCore && canExecute;

        private void OnCanExecuteChanged(object sender, EventArgs e) => canExecute = command == null || command.CanExecute(null);
    }

    /// <summary>Nothing is shown here: opening the menu only raises Opened.</summary>
    public class ContextMenu : Primitives.MenuBase
    {
        private bool isOpen;

        public event RoutedEventHandler Opened;

        public bool IsOpen
        {
            get => isOpen;
            set
            {
                if (isOpen != value)
                {
                    isOpen = value;
                    if (value)
                    {
                        Opened?.Invoke(this, new RoutedEventArgs());
                    }
                }
            }
        }
    }

    public class ContentControl : Control
    {
    }

    public class HeaderedContentControl : ContentControl
    {
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    /// <summary>Nothing is laid out, so the content never scrolls: offsets and sizes stay zero.</summary>
    public class ScrollViewer : ContentControl
    {
        public double VerticalOffset => 0;

        public double ViewportHeight => 0;

        public void ScrollToVerticalOffset(double offset)
        {
        }
    }

    /// <summary>The body of a grid view's template, which is never applied here.</summary>
    public class DataGrid : Primitives.MultiSelector
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public abstract class Selector : ItemsControl
    {
    }

    public abstract class MultiSelector : Selector
    {
    }

    public abstract class MenuBase : ItemsControl
    {
    }
}
