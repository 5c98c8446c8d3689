// Stand-in for Vanara.PInvoke.User32 (not served): a machine with no desktop session, so no window is active or enumerated.
using System;

namespace Vanara.PInvoke
{
    public static class User32
    {
        public delegate bool EnumWindowsProc(HWND hwnd, IntPtr lParam);

        public static HWND GetActiveWindow() => HWND.NULL;

        public static uint GetWindowThreadProcessId(HWND hWnd, out uint lpdwProcessId)
        {
            lpdwProcessId = 0;
            return 0;
        }

        public static bool EnumThreadWindows(uint dwThreadId, EnumWindowsProc lpfn, IntPtr lParam) => dwThreadId != 0;

        public static bool IsWindowEnabled(HWND hWnd) => false;

        public static bool EnableWindow(HWND hWnd, bool bEnable) => false;

        /// <summary>No screen: the device context is null.</summary>
        public static HDC GetDC(HWND hWnd) => HDC.NULL;

        public static int ReleaseDC(HWND hWnd, HDC hDC) => hDC.IsNull ? 0 : 1;
    }
}
