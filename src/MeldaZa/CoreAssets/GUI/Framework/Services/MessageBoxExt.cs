/*
 * Shows a modal WPF message box while keeping the user from interacting with the other windows of
 * the parent's thread. Before showing, it disables each top-level window on that thread that is
 * currently enabled. Afterwards it re-enables only those windows, even if showing the box throws.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Interop;
    using Vanara.PInvoke;

    public static class MessageBoxExt
    {
        public static MessageBoxResult Show(Window parent,
            string caption,
            string message,
            MessageBoxButton buttons,
            MessageBoxImage image)
        {
            // Uses no default button and no options.
            return Show(parent, caption, message, buttons, image, MessageBoxResult.None, MessageBoxOptions.None);
        }

        public static MessageBoxResult Show(Window parent,
            string caption,
            string message,
            MessageBoxButton buttons,
            MessageBoxImage image,
            MessageBoxResult result,
            MessageBoxOptions options)
        {
            List<HWND> children = new List<HWND>();

            try
            {
                uint pid;
                // Finds the thread that owns the parent's window handle and enumerates that
                // thread's top-level windows.
                User32.EnumThreadWindows(User32.GetWindowThreadProcessId((HWND)new WindowInteropHelper(parent).Handle, out pid), (hwnd, param) =>
                {
                    // Windows that are already disabled are not recorded, so the finally block
                    // does not enable them.
                    if (User32.IsWindowEnabled(hwnd))
                    {
                        children.Add(hwnd);
                        User32.EnableWindow(hwnd, false);
                    }

                    // Returning true continues the enumeration to the next window.
                    return true;
                }, IntPtr.Zero);

                return System.Windows.MessageBox.Show(message, caption, buttons, image, result, options);
            }
            finally
            {
                // Runs after the message box closes or fails.
                children.ForEach(child => User32.EnableWindow(child, true));
            }
        }
    }
}
