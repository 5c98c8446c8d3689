using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    /// <summary>
    /// Window messages the dialog service posts (Windows only).
    /// </summary>
    internal static class NativeMethods
    {
        private const int WmSize = 0x0005;

        /// <summary>
        /// Posts WM_SIZE for the window's state, so the window lays itself out again.
        /// </summary>
        internal static void PostSizeChanged(IntPtr windowHandle, WindowState state)
        {
            var sizeType = state == WindowState.Maximized ? 2 : state == WindowState.Minimized ? 1 : 0;
            PostMessage(windowHandle, WmSize, (IntPtr)sizeType, IntPtr.Zero);
        }

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
