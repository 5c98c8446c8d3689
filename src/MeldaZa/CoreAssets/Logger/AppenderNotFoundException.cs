/*
 * An exception for a logger appender that cannot be found. It passes a tracking id, the throwing
 * component, an error type and an error number to BaseException; the shorter constructor supplies
 * ErrorNumber.InvalidLayoutData as the number.
 */
using MeldaZa.CoreAssets.Infrastructure.Exceptions;


namespace MeldaZa.CoreAssets.Logger
{
    public sealed class AppenderNotFoundException : BaseException
    {
        public AppenderNotFoundException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType) : this(message, trackingGuid, throwingComponent, errorType, ErrorNumber.InvalidLayoutData)
        {}

        public AppenderNotFoundException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(message, trackingGuid, throwingComponent, errorType, errorNumber)
        {}
    }
}
