/*
 * Exception for load and save failures that passes a message, tracking guid, component, error type
 * and error number on to BaseException.
 */
using System;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;

namespace MeldaZa.CoreAssets.Storage
{
    /// <summary>
    /// A failure to load or save stored data.
    /// </summary>
    [Serializable]
    public sealed class StorageException : BaseException
    {
        /// <summary>
        /// For failures with no inner exception to wrap.
        /// </summary>
        public StorageException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber)
            : base(message, trackingGuid, throwingComponent, errorType, errorNumber)
        {
        }

        /// <summary>
        /// With no error number given, ErrorNumber.StorageError is used, unlike SettingsException,
        /// which falls back to GenericError.
        /// </summary>
        public StorageException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, Exception innerException)
            : base(message, trackingGuid, throwingComponent, errorType, ErrorNumber.StorageError, innerException)
        {
        }

        /// <summary>
        /// When logged, the tracking guid given here is attached to the log event by Log4NetLogger.
        /// </summary>
        public StorageException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber, Exception innerException)
            : base(message, trackingGuid, throwingComponent, errorType, errorNumber, innerException)
        {
        }
    }
}
