/*
 * Exception for settings failures that passes a message, tracking guid, component, error type and
 * error number on to BaseException.
 */
using System;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;

namespace MeldaZa.CoreAssets.Storage
{
    /// <summary>
    /// The settings could not be read, validated or saved.
    /// </summary>
    [Serializable]
    public sealed class SettingsException : BaseException
    {
        /// <summary>
        /// With no error number given, ErrorNumber.GenericError is used.
        /// </summary>
        public SettingsException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, Exception innerException)
            : base(message, trackingGuid, throwingComponent, errorType, ErrorNumber.GenericError, innerException)
        {
        }

        /// <summary>
        /// For failures with no inner exception to wrap.
        /// </summary>
        public SettingsException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber)
            : base(message, trackingGuid, throwingComponent, errorType, errorNumber)
        {
        }

        /// <summary>
        /// When logged, the tracking guid given here is attached to the log event by Log4NetLogger.
        /// </summary>
        public SettingsException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber, Exception innerException)
            : base(message, trackingGuid, throwingComponent, errorType, errorNumber, innerException)
        {
        }
    }
}
