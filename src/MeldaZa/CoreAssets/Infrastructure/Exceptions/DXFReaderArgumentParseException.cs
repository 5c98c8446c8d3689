/*
 * Represents a failed parse of a DXF reader argument. It appends a localized invalid-parameter
 * note naming the parameter to the caller's message and keeps the bare message separately for
 * callers that want it without that note.
 */
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public sealed class DXFReaderArgumentParseException : BaseException
    {
        /// <summary>
        /// This overload takes trackingGuid before message, unlike the six-argument one. It passes
        /// them on in that one's order and uses ErrorNumber.ArgumentIsInvalid.
        /// </summary>
        public DXFReaderArgumentParseException(string parameter, string trackingGuid, string message, Component throwingComponent, ErrorType errorType) : this(parameter, message, trackingGuid, throwingComponent, errorType, ErrorNumber.ArgumentIsInvalid)
        {
        }

        public DXFReaderArgumentParseException(string parameter, string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(message + Strings.StringInvalidParameter.FormatText(parameter).Dot(true), trackingGuid, throwingComponent, errorType, errorNumber)
        {
            // The base receives the message with the parameter note appended. This property keeps
            // the caller's text as given.
            MessageWithoutParameterInfo = message;
        }

        public string MessageWithoutParameterInfo { get; private set; }
    }
}
