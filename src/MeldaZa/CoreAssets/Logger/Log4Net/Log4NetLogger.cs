/*
 * Sends messages to log4net after two gates: a level check, then a pass through the installed
 * extensions, which may rewrite the message or end the call. The two short Log overloads both
 * forward to the three-argument one. Extensions can be installed or removed from other threads
 * while logging is under way.
 */
using System;
using System.Collections.Generic;
using log4net;
using log4net.Core;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;

namespace MeldaZa.CoreAssets.Logger.Log4Net
{
    /// <summary>
    /// Logs through log4net. Installed extensions see each message first and may change it or
    /// stop it.
    /// </summary>
    public sealed class Log4NetLogger : ILogger
    {
        private readonly ILog log = LogManager.GetLogger(typeof(Log4NetLogger));
        /// <summary>
        /// Extensions run in the order they were installed, and the list is only touched while
        /// extensionsLock is held.
        /// </summary>
        private readonly List<ILoggerExtension> extensions = new List<ILoggerExtension>();
        private readonly object extensionsLock = new object();

        public void Log(LoggingLevel level, Func<string> messageProvider, Exception exception)
        {
            // The level is checked first, so a disabled level neither builds the message nor runs
            // any extension.
            if (!IsLoggingLevelEnabled(level))
            {
                return;
            }

            // With no message provider the exception's message is used, and with neither the
            // message is null.
            var message = messageProvider?.Invoke() ?? exception?.Message;
            ILoggerExtension[] installed;
            lock (extensionsLock)
            {
                // The snapshot lets extensions run outside the lock, so an install or uninstall
                // during logging does not alter the list being walked.
                installed = extensions.ToArray();
            }

            foreach (var extension in installed)
            {
                // The message is passed by reference, so later extensions and the event see each
                // rewrite; Break skips the remaining extensions and the event.
                if (extension.Process(level, ref message, exception) == ExtensionResult.Break)
                {
                    return;
                }
            }

            var loggingEvent = new LoggingEvent(typeof(Log4NetLogger), log.Logger.Repository, log.Logger.Name, Log4NetLevelHelperSingleton.Instance.GetLog4NetLevel(level), message, exception);
            // A BaseException adds its tracking guid as an event property under the key the
            // configurator's layout reads.
            var tracked = exception as BaseException;
            if (tracked != null)
            {
                loggingEvent.Properties[LoggingConstants.ConstTrackingGuidKey] = tracked.TrackingGuid;
            }

            log.Logger.Log(loggingEvent);
        }

        public void Log(LoggingLevel level, Func<string> messageProvider)
        {
            Log(level, messageProvider, null);
        }

        public void Log(LoggingLevel level, Exception exception)
        {
            Log(level, null, exception);
        }

        public bool IsLoggingLevelEnabled(LoggingLevel level)
        {
            return log.Logger.IsEnabledFor(Log4NetLevelHelperSingleton.Instance.GetLog4NetLevel(level));
        }

        public void InstallExtension(ILoggerExtension extension)
        {
            lock (extensionsLock)
            {
                extensions.Add(extension);
            }
        }

        public void UninstallExtension(ILoggerExtension extension)
        {
            lock (extensionsLock)
            {
                // Remove drops only the first match, so an extension installed twice stays
                // installed once.
                extensions.Remove(extension);
            }
        }
    }
}
