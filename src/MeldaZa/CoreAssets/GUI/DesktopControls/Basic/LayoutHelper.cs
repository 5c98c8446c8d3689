using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    /// <summary>
    /// Runs work on the application (UI) thread and shortens paths for display. Without a WPF
    /// application (command line, tests) the work runs at once on the calling thread.
    /// </summary>
    public static class LayoutHelper
    {
        private static Dispatcher ApplicationDispatcher => Application.Current?.Dispatcher;

        /// <summary>
        /// Queues the action on the application thread and returns at once.
        /// </summary>
        public static void BeginInvokeOnApplicationThread(Action action) =>
            BeginInvokeOnApplicationThread(action, System.Windows.Threading.DispatcherPriority.Normal);

        /// <summary>
        /// Queues the action on the application thread with the priority (runs it at once when there is no application).
        /// </summary>
        public static void BeginInvokeOnApplicationThread(Action action, System.Windows.Threading.DispatcherPriority priority)
        {
            var dispatcher = ApplicationDispatcher;
            if (dispatcher == null)
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action, priority);
            }
        }

        /// <summary>
        /// Runs the action on the application thread and waits for it.
        /// </summary>
        public static void InvokeOnApplicationThread(Action action)
        {
            var dispatcher = ApplicationDispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        public static void DelayOperation(double seconds, Action operation) => DelayOperation(TimeSpan.FromSeconds(seconds), operation);

        /// <summary>
        /// Runs the operation on the application thread once the delay has passed.
        /// </summary>
        public static void DelayOperation(TimeSpan delay, Action operation)
        {
            var dispatcher = ApplicationDispatcher;
            if (dispatcher == null)
            {
                operation();
                return;
            }

            var timer = new DispatcherTimer(DispatcherPriority.Normal, dispatcher) { Interval = delay };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                operation();
            };
            timer.Start();
        }

        /// <summary>
        /// Shortens a path to at most <paramref name="length"/> characters: its start, "...", then
        /// the file name.
        /// </summary>
        public static string CompactPath(string path, int length)
        {
            const string Ellipsis = "...";
            if (string.IsNullOrEmpty(path) || path.Length <= length)
            {
                return path;
            }

            var fileName = Path.GetFileName(path);
            var keep = length - Ellipsis.Length - fileName.Length - 1;
            return keep > 0
                ? path.Substring(0, keep) + Ellipsis + Path.DirectorySeparatorChar + fileName
                : Ellipsis + fileName.Substring(Math.Max(0, fileName.Length - (length - Ellipsis.Length)));
        }
    }
}
