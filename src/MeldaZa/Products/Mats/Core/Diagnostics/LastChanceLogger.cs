/*
 * Passes each message through the installed extensions in the order they were added, then writes
 * one trace line unless an extension stops it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using MeldaZa.CoreAssets.Logger;

namespace MeldaZa.Products.Mats.Core.Diagnostics
{
    /// <summary>
    /// The logger used before the configured one exists: it writes every message to the trace
    /// listeners, after the installed extensions have seen it.
    /// </summary>
    public sealed class LastChanceLogger : ILogger
    {
        /// <summary>
        /// A plain list, so an extension added twice runs twice and uninstalling removes only its
        /// first entry.
        /// </summary>
        private readonly List<ILoggerExtension> extensions = new List<ILoggerExtension>();

        public static LastChanceLogger Instance { get; } = new LastChanceLogger();

        public void Log(LoggingLevel level, Func<string> messageProvider, Exception exception)
        {
            var message = messageProvider?.Invoke();
            // Iterating a copy lets an extension install or uninstall extensions while it runs;
            // such changes take effect from the next message.
            foreach (var extension in this.extensions.ToArray())
            {
                // Break ends both the remaining extensions and the trace write.
                if (extension.Process(level, ref message, exception) == ExtensionResult.Break)
                {
                    return;
                }
            }

            // Level L with text x writes "L: x"; with an exception, its text follows after a
            // space.
            Trace.WriteLine(exception == null ? $"{level}: {message}" : $"{level}: {message} {exception}");
        }

        public void Log(LoggingLevel level, Func<string> messageProvider) => this.Log(level, messageProvider, null);

        public void Log(LoggingLevel level, Exception exception) => this.Log(level, () => exception?.Message, exception);

        /// <summary>
        /// Every level counts as enabled, so nothing is filtered before the extensions see it.
        /// </summary>
        public bool IsLoggingLevelEnabled(LoggingLevel level) => true;

        public void InstallExtension(ILoggerExtension extension) => this.extensions.Add(extension);

        public void UninstallExtension(ILoggerExtension extension) => this.extensions.Remove(extension);
    }
}
