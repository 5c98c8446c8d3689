/*
 * Represents failed input validation as a plain System.Exception subclass with the three standard
 * constructors. It carries none of the tracking GUID, component or error codes the other types
 * take.
 */
using System;

namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    public sealed class InputValidationFailedException : Exception
    {
        public InputValidationFailedException()
        {
        }

        public InputValidationFailedException(string message) : base(message)
        {
        }

        public InputValidationFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
