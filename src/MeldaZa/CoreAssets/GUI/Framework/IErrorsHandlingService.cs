using System;
using MeldaZa.CoreAssets.GUI.Framework.Tools;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Reports errors to the log and to the user.
    /// </summary>
    public interface IErrorsHandlingService
    {
        void HandleUnexpectedException(string message, Exception exception, OperationSourceInfo source = null);

        /// <summary>
        /// Reports an exception caught by the code marked with <paramref name="errorIdentifier"/>.
        /// </summary>
        void HandleUnexpectedException(Exception exception, string errorIdentifier, OperationSourceInfo source);

        void HandleUnexpectedException(Exception exception, OperationSourceInfo source);

        /// <summary>
        /// Reports an access denied to a file and returns true; returns false for any other exception.
        /// </summary>
        bool TryHandleUnauthorizedAccessException(string message, Exception exception, OperationSourceInfo source);
    }
}
