/*
 * Turns reporter failures into error-level log entries. Both Handle overloads end in one logger
 * call, and the message is built by a delegate handed to the logger.
 */
using System;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.Logger;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Application
{
    /// <summary>Reports a reporter failure to the log, with the file it concerns when given.</summary>
    public sealed class LoggingExceptionHandler : IExceptionHandler
    {
        public LoggingExceptionHandler(ILogger logger)
        {
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public ILogger Logger { get; }

        public void Handle(string filePath, Exception exception)
        {
            // The message is the exception's message, prefixed with the path and ": " unless the
            // path is null or whitespace. A null exception gives a null message.
            Logger.Log(LoggingLevel.Error, () => string.IsNullOrWhiteSpace(filePath) ? exception?.Message : filePath + ": " + exception?.Message, exception);
        }

        public void Handle(Exception exception) => Handle(null, exception);
    }
}
