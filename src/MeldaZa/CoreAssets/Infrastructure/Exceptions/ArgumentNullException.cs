/*
 * Supplies the null-argument exception for this exception family on top of the local
 * ArgumentException base. Overloads without an error number fill in ErrorNumber.ArgumentIsNull.
 * Overloads without a message use the localized StringValueShouldNotBeNull text. The overloads
 * chain through this one or through the six-argument constructor.
 */
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    public sealed class ArgumentNullException : ArgumentException
    {
        /// <summary>
        /// Without a message, this chains to the overload that supplies the localized default text
        /// and adds the ArgumentIsNull number.
        /// </summary>
        public ArgumentNullException(string parameter, string trackingGuid, Component throwingComponent, ErrorType errorType) : this(parameter, trackingGuid, throwingComponent, errorType, ErrorNumber.ArgumentIsNull)
        {
        }

        public ArgumentNullException(string parameter, string message, string trackingGuid, Component throwingComponent, ErrorType errorType) : this(parameter, message, trackingGuid, throwingComponent, errorType, ErrorNumber.ArgumentIsNull)
        {
        }

        /// <summary>
        /// The default message is Strings.StringValueShouldNotBeNull run through Dot(true).
        /// </summary>
        public ArgumentNullException(string parameter, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(parameter, Strings.StringValueShouldNotBeNull.Dot(true), trackingGuid, throwingComponent, errorType, errorNumber)
        {
        }

        public ArgumentNullException(string parameter, string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(parameter, message, trackingGuid, throwingComponent, errorType, errorNumber)
        {
        }
    }
}
