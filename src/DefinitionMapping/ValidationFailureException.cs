/*
 * An exception type that forwards a message, tracking GUID, component, error type and error number
 * to BaseException, with an optional inner exception. It can also carry a flag, which callers read
 * back through ValidationException.
 */
using System;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;

namespace DefinitionMapping
{
    internal sealed class ValidationFailureException : BaseException
    {
        private readonly bool _IsValidationException;

        public ValidationFailureException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(message, trackingGuid, throwingComponent, errorType, errorNumber)
        { }

        public ValidationFailureException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber, Exception innerException) : base(message, trackingGuid, throwingComponent, errorType, errorNumber, innerException)
        { }

        /// <summary>
        /// Only this overload sets the flag. The other two constructors leave it at false, the
        /// default for bool.
        /// </summary>
        public ValidationFailureException(string message, string trackingGuid, bool isValidationException, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(message, trackingGuid, throwingComponent, errorType, errorNumber)
        {
            _IsValidationException = isValidationException;
        }

        public bool ValidationException { get { return _IsValidationException; } }
    }
}
