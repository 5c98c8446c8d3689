/*
 * Represents errors in XML data. The caller supplies all codes, and an inner exception is
 * optional.
 */
using System;

namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    public sealed class XmlDataException : BaseException
    {
        /// <summary>
        /// This overload chains with a null inner exception.
        /// </summary>
        public XmlDataException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : this(message, trackingGuid, throwingComponent, errorType, errorNumber, null)
        {
        }

        public XmlDataException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber, Exception innerException) : base(message, trackingGuid, throwingComponent, errorType, errorNumber, innerException)
        {
        }
    }
}
