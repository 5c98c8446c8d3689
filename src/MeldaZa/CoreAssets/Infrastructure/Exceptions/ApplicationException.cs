namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    using System;

    /// <summary>
    /// Represents an application exception.
    /// </summary>
    public sealed class ApplicationException : BaseException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationException" /> class with the given message and error number.
        /// </summary>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        /// <param name="trackingGuid">
        /// An non empty guid that can be used to identifiy the error when debugging.
        /// </param>
        /// <param name="throwingComponent">
        /// The source of the error.
        /// </param>
        /// <param name="errorType">
        /// The type of the error.
        /// </param>
        /// <param name="errorNumber">
        /// The error number which will be displayed to the user.
        /// </param>
        public ApplicationException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : this(message, trackingGuid, throwingComponent, errorType, errorNumber, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationException" /> class with the given message, error number and inner exception.
        /// </summary>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        /// <param name="trackingGuid">
        /// An non empty guid that can be used to identifiy the error when debugging.
        /// </param>
        /// <param name="throwingComponent">
        /// The source of the error.
        /// </param>
        /// <param name="errorType">
        /// The type of the error.
        /// </param>
        /// <param name="errorNumber">
        /// The error number which will be displayed to the user.
        /// </param>
        /// <param name="innerException">
        /// The exception object to be rethrown.
        /// </param>
        public ApplicationException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber, Exception innerException) : base(message, trackingGuid, throwingComponent, errorType, errorNumber, innerException)
        {
        }

        #endregion Constructors
    }
}
