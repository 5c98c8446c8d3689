/*
 * Records that an exception was deliberately swallowed by writing the fixed text "Ignored
 * exception." at the level given by LoggerHelperSingleton.IgnoredExceptionLogLevel.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.Linq.Expressions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;


namespace MeldaZa.CoreAssets.Logger
{
    public static partial class Ignore
    {
        /// <summary>
        /// ConditionalAttribute removes calls to this overload unless TRACE is defined where the
        /// call is compiled; the define at the top of this file covers calls made from this file
        /// only.
        /// </summary>
        [Conditional("TRACE")]
        public static void Exception<TException>(TException exception) where TException : Exception
        {
            var emptyException = new Func<string>(() => "Ignored exception.");

            TraceWrite(emptyException, LoggerHelperSingleton.IgnoredExceptionLogLevel);
        }

        /// <summary>
        /// This overload has no Conditional attribute, so calls to it are always compiled in.
        /// </summary>
        public static void Exception<TException, TValue>(TException exception, TValue value, Expression<Func<TValue>> valueExpression) where TException : Exception
        {
            var ignoredException = new Func<string>(() => "Ignored exception.");
            TraceWrite(ignoredException, LoggerHelperSingleton.IgnoredExceptionLogLevel);
        }
    }
}
