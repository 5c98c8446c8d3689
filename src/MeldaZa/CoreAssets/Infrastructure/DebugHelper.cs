namespace MeldaZa.CoreAssets.Infrastructure
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// This class wrappes the DebugHelper facility methods and provides
    /// C# extension methods that can be called on any C# object.
    /// </summary>
    public static class DebugHelper
    {
        /// <summary>
        /// StackTrace info provider object to be used in debugging helper
        /// methods.
        /// </summary>
        public static IStackTraceInfoProvider StackTraceInfoProvider { get; set; }

        /// <summary>
        /// (Extension method) Write the entry debug string for
        /// the caller [method] of the given C# object.
        /// </summary>
        /// <typeparam name="T">The type of the C# object the extension
        /// methode was called on.</typeparam>
        /// <param name="theObject">The C# object that called this
        /// extension method.</param>
        /// <remarks>
        /// This method must be defined as public so that it can be called from
        /// other assemblies.
        /// This method must be defined as public generic to be able to get the
        /// type of C# object correctly.
        /// This method needs to have a return type of void in order to be
        /// compiled out in releave mode.
        /// The code must be compiled with DEBUG directive.
        /// </remarks>
        [Conditional("DEBUG")]
        public static void WriteCurrentMethodEntry<T>(this T theObject)
        {
        }

        /// <summary>
        /// (Extension method) Write the exit debug string for
        /// the caller [method] of the given C# object.
        /// </summary>
        /// <typeparam name="T">The type of the C# object the extension
        /// methode was called on.</typeparam>
        /// <param name="theObject">The C# object that called this
        /// extension method.</param>
        /// <remarks>
        /// This method must be defined as public so that it can be called from
        /// other assemblies.
        /// This method must be defined as public generic to be able to get the
        /// type of C# object correctly.
        /// This method needs to have a return type of void in order to be
        /// compiled out in releave mode.
        /// The code must be compiled with DEBUG directive.
        /// </remarks>
        [Conditional("DEBUG")]
        public static void WriteCurrentMethodExit<T>(this T theObject)
        {
        }

        /// <summary>
        /// (Extension method) Write debug message for
        /// the caller [method] of the given C# object.
        /// </summary>
        /// <typeparam name="T">The type of the C# object the extension
        /// methode was called on.</typeparam>
        /// <param name="theObject">The C# object that called this
        /// extension method.</param>
        /// <param name="message">The message string to be written.</param>
        /// <remarks>
        /// This method must be defined as public so that it can be called from
        /// other assemblies.
        /// This method must be defined as public generic to be able to get the
        /// type of C# object correctly.
        /// This method needs to have a return type of void in order to be
        /// compiled out in releave mode.
        /// The code must be compiled with DEBUG directive.
        /// </remarks>
        [Conditional("DEBUG")]
        public static void WriteCurrentMethod<T>(this T theObject, string message)
        {
        }

        /// <summary>
        /// (Extension method) Write debug message for
        /// the caller [method] of the given C# object.
        /// </summary>
        /// <typeparam name="T">The type of the C# object the extension
        /// methode was called on.</typeparam>
        /// <param name="theObject">The C# object that called this
        /// extension method.</param>
        /// <param name="message">The message string to be written.</param>
        /// <remarks>
        /// This method must be defined as public so that it can be called from
        /// other assemblies.
        /// This method must be defined as public generic to be able to get the
        /// type of C# object correctly.
        /// This method needs to have a return type of void in order to be
        /// compiled out in releave mode.
        /// The code must be compiled with DEBUG directive.
        /// </remarks>
        [Conditional("DEBUG")]
        public static void WriteCurrentMethod<T>(this T theObject, string message, bool levelUp)
        {
        }

        /// <summary>
        /// (Extension method) Write debug message for
        /// the caller [method] of the given C# type.
        /// </summary>
        /// <param name="type">The C# type(class) that called this
        /// extension method.</param>
        /// <param name="message">The message string to be written.</param>
        /// <remarks>
        /// This method must be defined as public so that it can be called from
        /// other assemblies.
        /// This method needs to have a return type of void in order to be
        /// compiled out in releave mode.
        /// The code must be compiled with DEBUG directive.
        /// </remarks>
        [Conditional("DEBUG")]
        public static void WriteCurrentMethod(Type type, string message)
        {
        }

        /// <summary>
        /// (Extension method) Write debug message for
        /// the caller [method] of the given C# type.
        /// </summary>
        /// <param name="type">The C# type(class) that called this
        /// extension method.</param>
        /// <param name="message">The message string to be written.</param>
        /// <remarks>
        /// This method must be defined as public so that it can be called from
        /// other assemblies.
        /// This method needs to have a return type of void in order to be
        /// compiled out in releave mode.
        /// The code must be compiled with DEBUG directive.
        /// </remarks>
        [Conditional("DEBUG")]
        public static void WriteCurrentMethod(Type type, string message, bool levelUp)
        {
        }

        /// <summary>
        /// Placeholder for writing a stack trace of the caller [method];
        /// it currently has no visible effect.
        /// </summary>
        /// <remarks>
        /// This method must be defined as public so that it can be called from
        /// other assemblies.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void WriteStackTrace()
        {
            // Unlike the other helpers this method has no Conditional attribute, so calls to it
            // stay in release builds. The try/catch keeps any exception from the provider away
            // from the caller.
            try
            {
                // StackTraceInfoProvider is optional and static, so it is shared by every caller
                // in the process; null means no provider has been set.
                if (DebugHelper.StackTraceInfoProvider != null)
                {
                }
            }

            // Supress all exceptions to allow seamless debugging.
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Helper method for writing debug message with mehtod info header.
        /// </summary>
        /// <param name="type">The C# type(class) this is called on.</param>
        /// <param name="suffix">The user message string to write.</param>
        /// <param name="levelUp">True if the caller is up one more level.</param>
        [Conditional("DEBUG")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void MyWriteDebug(Type type, string suffix, bool levelUp = false)
        {
            // MyWriteDebug is Conditional, so calls to it vanish unless DEBUG is defined where
            // they are compiled, which is this assembly. Every exception in the body is swallowed
            // so that tracing never changes the behaviour of the traced code.
            try
            {
                // Explanation of indexes:
                // 0 = current method (i.e. MyWriteDebug)
                // 1 = preceding method (i.e. WriteCurrentMethodEntry (or Exit))
                // 2 = up one level from 'preceding method' (i.e. Sub1 of MyWriteDebug)
                int index = 3;
                // The starting index assumes a fixed depth of calls between the traced method and
                // this one. Adding or removing a wrapper layer shifts which frame gets named.
                if (levelUp)
                {
                    // levelUp skips one more frame, for callers that come through an extra helper:
                    // index 3 becomes 4.
                    index++;
                }

                // Stays null when no provider is set, and then falls to the default below.
                string methodName = null;
                if (DebugHelper.StackTraceInfoProvider != null)
                {
                    // The index is a frame depth counted from this method. If the provider throws
                    // for a depth beyond the stack, the catch below absorbs it.
                    methodName = DebugHelper.StackTraceInfoProvider.GetMethodName(index);
                }

                // Null, empty or whitespace-only names are replaced by "UnknownMethodName".
                methodName = string.IsNullOrWhiteSpace(methodName) ? "UnknownMethodName" : methodName;
            }

            // Supress all exceptions to allow seamless debugging.
            catch (Exception)
            {
            }
        }
    }
}
