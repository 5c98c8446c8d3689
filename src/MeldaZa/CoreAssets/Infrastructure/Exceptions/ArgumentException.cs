namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    using System;
    using Extensions;
    using Localizer;

    /// <summary>
    /// Represents the exception when an invalid parameter is comming from client.
    /// </summary>
    #pragma warning disable CA1715
    public class ArgumentException : BaseException
    #pragma warning restore CA1715
    {
        #region Properties

        /// <summary>
        /// The five-argument constructor reaches the six-argument one with
        /// ErrorNumber.ArgumentIsInvalid. The two constructors take message and trackingGuid in
        /// opposite order after parameter, so check the order when calling.
        /// </summary>
        public string MessageWithoutParameterInfo { get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Constructs an argument exception.
        /// </summary>
        /// <param name="parameter"> The 'name' of the function parameter. </param>
        /// <param name="trackingGuid"> A guid that can be used to identify the occurrence of exception. </param>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        /// <param name="throwingComponent">
        /// The source of the error.
        /// </param>
        /// <param name="errorType">
        /// The type of the error.
        /// </param>
        public ArgumentException(string parameter, string trackingGuid, string message, Component throwingComponent, ErrorType errorType)
            : this(parameter, message, trackingGuid, throwingComponent, errorType,MeldaZa.CoreAssets.Infrastructure.Exceptions.ErrorNumber.ArgumentIsInvalid)
        {
        }

        /// <summary>
        /// Constructs an argument exception.
        /// </summary>
        /// <param name="parameter"> The 'name' of the function parameter. </param>
        /// <param name="message"> The message that describes the error. </param>
        /// <param name="trackingGuid"> A guid that can be used to identify the occurrence of exception. </param>
        /// <param name="throwingComponent">
        /// The source of the error.
        /// </param>
        /// <param name="errorType">
        /// The type of the error.
        /// </param>
        /// <param name="errorNumber">
        /// The error number which will be displayed to the user.
        /// </param>
        public ArgumentException(string parameter, string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber)
            : base(message + Strings.StringInvalidParameter.FormatText(parameter).Dot(true), trackingGuid, throwingComponent, errorType, errorNumber)
        {
            // The base Message gets message followed by the localized invalid-parameter text built
            // from the parameter name; this property keeps the bare message. A null message adds
            // nothing to that concatenation.
            MessageWithoutParameterInfo = message;
        }

        #endregion Constructors
    }
}
