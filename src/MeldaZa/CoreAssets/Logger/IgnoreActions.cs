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
        /// logger records it at the ignored-exception level.
        /// </summary>
        public static void Exception<TException>(Action action, ILogger logger = null) where TException : Exception
        {
            try
            {
                action();
            }
            catch (TException exception)
            {
                Exception(exception);
                logger?.Log(LoggerHelperSingleton.IgnoredExceptionLogLevel, exception);
            }
        }

        /// <summary>
        /// Runs the function; when it throws <typeparamref name="TException"/>, the result is
        /// the default and a given logger records the exception.
        /// </summary>
        public static void Exception<TException, TResult>(Func<TResult> func, out TResult result, ILogger logger) where TException : Exception
        {
            TResult value = default(TResult);
            Exception<TException>(() => value = func(), logger);
            result = value;
        }

        private static void TraceWrite(Func<string> messageProvider, LoggingLevel level)
        {
            Trace.WriteLine(level + ": " + messageProvider());
        }
    }
}
