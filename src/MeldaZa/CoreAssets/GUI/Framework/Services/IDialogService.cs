/*
 * Declares message boxes and window access for the application. Most Show overloads mirror the WPF
 * MessageBox parameters (text, caption, buttons, icon, default result and options) in forms with
 * and without an owner Window. Error, Warning, Info, Ask and WarningAsk are shorter forms, and the
 * timeout overloads add a TimeSpan.
 */
using System;
using System.Windows;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface IDialogService
    {
        bool Enabled { get; set; }

        bool IsAnyMessageBoxOpen { get; }

        Window MainWindow { get; }

        Window ActiveWindow { get; }

        /// <summary>
        /// nint is the native-sized integer, the same width as the IntPtr handles that
        /// NativeMethods posts to.
        /// </summary>
        nint GetMainWindowHandle();

        void InvalidateActiveWindow();

        void InvalidateWindow(Window window);

        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options);

        /// <summary>
        /// The optional icon, default result and options all default to None, so owner, text,
        /// caption and button are enough.
        /// </summary>
        MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None);

        MessageBoxResult Show(string messageBoxText, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options);

        MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options);

        MessageBoxResult Show(string messageBoxText, MessageBoxButton button, MessageBoxImage icon);

        MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxButton button, MessageBoxImage icon);

        /// <summary>
        /// Here the two strings are description then instruction, not text then caption as in the
        /// six-argument overload.
        /// </summary>
        MessageBoxResult Show(string description, string instruction, MessageBoxButton button, MessageBoxImage icon);

        void Error(string messageBoxText);

        void Error(Window owner, string messageBoxText);

        /// <summary>
        /// With a parent window the last two arguments are optional; the overload without a parent
        /// requires them.
        /// </summary>
        MessageBoxResult Show(TimeSpan timeout, Window parent, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None);

        MessageBoxResult Show(TimeSpan timeout, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options);

        void Warning(string messageBoxText);

        void Warning(Window owner, string messageBoxText);

        MessageBoxResult WarningAsk(Window parent, string message);

        MessageBoxResult ShowExt(Window parent, string caption, string message, MessageBoxButton buttons, MessageBoxImage image);

        MessageBoxResult ShowExt(Window parent, string caption, string message, MessageBoxButton buttons, MessageBoxImage image, MessageBoxResult defaultResult);

        /// <summary>
        /// Returns void, so unlike ShowExt it gives the caller no MessageBoxResult.
        /// </summary>
        void ShowExtAsync(Window parent, string caption, string message, MessageBoxButton buttons, MessageBoxImage image);

        /// <summary>
        /// Takes a Func&lt;Window&gt; instead of a Window, which leaves the choice of owner to
        /// whenever the service invokes it.
        /// </summary>
        void ShowExtAsync(Func<Window> parent, string caption, string message, MessageBoxButton buttons, MessageBoxImage image);

        void Info(Window parent, string caption, string message);

        void Info(Window parent, string text);

        void Info(string messageBoxText);

        MessageBoxResult Ask(string messageBoxText, MessageBoxButton messageBoxButton, MessageBoxResult defaultResult);

        MessageBoxResult Ask(Window owner, string messageBoxText, MessageBoxButton messageBoxButton, MessageBoxResult defaultResult);

        string PrepareMessage(string overallStatus, string content);
    }
}
