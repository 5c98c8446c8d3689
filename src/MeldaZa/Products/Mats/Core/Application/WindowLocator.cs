/*
 * Finds WPF windows: the application's main window, or the one whose native handle matches the
 * Win32 active window, falling back to the main window when nothing matches.
 */
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using MeldaZa.Products.Mats.Core.API;
using Vanara.PInvoke;

namespace MeldaZa.Products.Mats.Core.Application {
  internal sealed class WindowLocator : IWindowLocator {
    public object FindMainWindow() {
      return System.Windows.Application.Current?.MainWindow;
    }

    public System.Windows.Window GetActiveWindow() {
      var handle = User32.GetActiveWindow().DangerousGetHandle();
      Window window = null;
      // Zero means the calling thread has no active window.
      if (handle != System.IntPtr.Zero) {
        window = System.Windows.Application.Current.Windows
                                           .OfType<Window>()
                                           .FirstOrDefault(w => new WindowInteropHelper(w).Handle == handle);
      }

      return window ?? (FindMainWindow() as Window);
    }
  }
}
