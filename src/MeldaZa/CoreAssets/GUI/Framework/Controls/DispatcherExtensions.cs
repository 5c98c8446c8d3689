/*
 * Lets callers queue an Action on a WPF dispatcher at a given priority, passing both straight to
 * the dispatcher.
 */
using System;
using System.Windows.Threading;

namespace MeldaZa.CoreAssets.GUI.Framework.Controls
{
    public static class DispatcherExtensions
    {
        public static DispatcherOperation BeginInvoke(this Dispatcher dispatcher, DispatcherPriority prioerity, Action action)
        {
            // Instance methods win over extension methods, so this calls Dispatcher's own
            // BeginInvoke with a Delegate rather than recursing.
            return dispatcher.BeginInvoke(prioerity, action);
        }
    }
}
