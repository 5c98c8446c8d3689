/*
 * Static logging facade: every call forwards to one shared ILogger, which starts as a
 * LastChanceLogger until Configure replaces it. Messages travel as Func<string>, so the logger
 * decides when to build the text; the string overloads wrap their text in a lambda. Info logs at
 * the ExtendedMessage level, not at a separate info level.
 */
using System;
using MeldaZa.CoreAssets.Logger;

namespace MeldaZa.Products.Mats.Core.Diagnostics
{
    public static class Logger
    {
        public static ILogger Instance { get; private set; } = new LastChanceLogger();

        public static void Configure(ILogger logProvider)
        {
            // A null provider throws and leaves the current instance in place.
            Instance = logProvider ?? throw new ArgumentNullException(nameof(logProvider));
        }

        /// <summary>
        /// Installs the extension on the current logger; a later Configure does not carry it over.
        /// </summary>
        public static void InstallExtension(ILoggerExtension extension) => Instance.InstallExtension(extension);

        public static void Warning(string message, Exception exception)
        {
            Instance.Log(LoggingLevel.Warning, () => message, exception);
        }

        public static void Error(Func<string> message)
        {
            Instance.Log(LoggingLevel.Error, message, null);
        }

        public static void Error(string message, Exception exception)
        {
            Instance.Log(LoggingLevel.Error, () => message, exception);
        }

        public static void Info(Func<string> message)
        {
            Instance.Log(LoggingLevel.ExtendedMessage, message, null);
        }

        public static void Error(Exception exception)
        {
            // This overload hands the exception to the logger with no message delegate.
            Instance.Log(LoggingLevel.Error, exception);
        }

        public static void Warning(Func<string> message)
        {
            Instance.Log(LoggingLevel.Warning, message, null);
        }

        public static void Debug(Func<string> message)
        {
            Instance.Log(LoggingLevel.Debug, message, null);
        }

        public static void Debug(Func<string> message, Exception exception)
        {
            Instance.Log(LoggingLevel.Debug, message, exception);
        }
    }
}
