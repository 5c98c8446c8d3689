using System;

namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    /// <summary>
    /// The base of the program's tracked exceptions: each carries the guid of the place that
    /// threw it, the component it came from, its type and the error number shown to the user.
    /// </summary>
    [Serializable]
    public abstract class BaseException : Exception
    {
        protected BaseException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber)
            : this(message, trackingGuid, throwingComponent, errorType, errorNumber, null)
        {
        }

        protected BaseException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber, Exception innerException)
            : base(message, innerException)
        {
            TrackingGuid = trackingGuid;
            ThrowingComponent = throwingComponent;
            ErrorType = errorType;
            ErrorNumber = errorNumber;
        }

        public string TrackingGuid { get; }

        public Component ThrowingComponent { get; }

        public ErrorType ErrorType { get; }

        public ErrorNumber ErrorNumber { get; }
    }
}
