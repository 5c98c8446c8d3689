/*
 * Represents any error without a dedicated type. The message and codes are fully supplied by the
 * caller, with optional inner-exception wrapping.
 */
using System;

namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    public sealed class GenericException : BaseException
    {
        /// <summary>
        /// With no inner exception argument, null is passed to the base explicitly.
        /// </summary>
        public GenericException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(message, trackingGuid, throwingComponent, errorType, errorNumber, null)
        {
        }

        /// <summary>
        /// When wrapping an inner exception without a number, ErrorNumber.GenericError is used.
        /// </summary>
        public GenericException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, Exception innerException) : base(message, trackingGuid, throwingComponent, errorType, ErrorNumber.GenericError, innerException)
        {
        }

        public GenericException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber, Exception innerException) : base(message, trackingGuid, throwingComponent, errorType, errorNumber, innerException)
        {
        }
    }
}
