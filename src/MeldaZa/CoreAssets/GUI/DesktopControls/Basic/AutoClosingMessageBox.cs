using System;
using System.Windows;
using System.Windows.Threading;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    /// <summary>
    /// A message box that closes by itself after a time and then answers the default result. It is
    /// owned by a hidden helper window; closing that window when the time is up closes the box.
    /// </summary>
    public static class AutoClosingMessageBox
    {
        public static MessageBoxResult Show(TimeSpan timeout, Window owner, string messageBoxText, string caption,
            MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            var helper = new Window
            {
                Owner = owner,
                Width = 0,
                Height = 0,
                WindowStyle = WindowStyle.None,
                ShowInTaskbar = false,
                ShowActivated = false,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
            };
            var timedOut = false;
            var timer = new DispatcherTimer { Interval = timeout };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                timedOut = true;
                helper.Close();
            };
            helper.Show();
            timer.Start();
            var result = MessageBox.Show(helper, messageBoxText, caption, button, icon, defaultResult, options);
            timer.Stop();
            if (!timedOut)
            {
                helper.Close();
            }

            return timedOut ? defaultResult : result;
        }
    }
}
