/*
 * Supplies the out-of-range exception for this exception family on top of the local
 * ArgumentException base. Omitted arguments get defaults: ErrorNumber.ArgumentIsOutOfRange,
 * ErrorType.InvalidMethodParameter and the localized StringValueIsOutOfRange message. Each
 * overload ends in one of the two six-argument constructors.
 */
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    public sealed class ArgumentOutOfRangeException : ArgumentException
    {
        public ArgumentOutOfRangeException(string parameter, string trackingGuid, Component throwingComponent, ErrorType errorType) : this(parameter, trackingGuid, throwingComponent, errorType, ErrorNumber.ArgumentIsOutOfRange)
        {
        }

        /// <summary>
        /// This is the shortest form. It fixes the error type to InvalidMethodParameter and the
        /// number to ArgumentIsOutOfRange, then chains to the default-message overload.
        /// </summary>
        public ArgumentOutOfRangeException(string parameter, string trackingGuid, Component throwingComponent) : this(parameter, trackingGuid, throwingComponent, ErrorType.InvalidMethodParameter, ErrorNumber.ArgumentIsOutOfRange)
        {
        }

        public ArgumentOutOfRangeException(string parameter, string message, string trackingGuid, Component throwingComponent, ErrorType errorType) : this(parameter, message, trackingGuid, throwingComponent, errorType, ErrorNumber.ArgumentIsOutOfRange)
        {
        }

        /// <summary>
        /// The default message is Strings.StringValueIsOutOfRange run through Dot(true). The
        /// parameter name is passed to the base separately.
        /// </summary>
        public ArgumentOutOfRangeException(string parameter, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(parameter, Strings.StringValueIsOutOfRange.Dot(true), trackingGuid, throwingComponent, errorType, errorNumber)
        {
        }

        public ArgumentOutOfRangeException(string parameter, string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(parameter, message, trackingGuid, throwingComponent, errorType, errorNumber)
        {
        }
    }
}
