using System;
using System.Diagnostics;

namespace MeldaZa.CoreAssets.Logger
{
    /// <summary>
    /// Runs actions whose failure does not matter, tracing what was ignored.
    /// </summary>
    public static partial class Ignore
    {
        /// <summary>Runs the action and ignores any exception it throws.</summary>
        public static void Exception(Action action)
        {
            Exception<System.Exception>(action);
        }

        /// <summary>
        /// Runs the action and ignores a <typeparamref name="TException"/> it throws; a given
        /// <paramref name="onException"/> is told of it.
        /// </summary>
        public static void Exception<TException>(Action action, Action<TException> onException = null) where TException : Exception
        {
            try
            {
                action();
            }
            catch (TException exception)
            {
                Exception(exception);
                onException?.Invoke(exception);
            }
        }

        private static void TraceWrite(Func<string> messageProvider, LoggingLevel level)
        {
            Trace.WriteLine(level + ": " + messageProvider());
        }
    }
}
