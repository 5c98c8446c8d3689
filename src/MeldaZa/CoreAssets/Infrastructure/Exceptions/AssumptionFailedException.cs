/*
 * Represents a broken internal assumption, such as the one Assume.AssumeNotNull checks.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public sealed class AssumptionFailedException : BaseException
    {
        /// <summary>
        /// Always ErrorType.Unexpected and ErrorNumber.GenericError, so callers supply only the
        /// text, tracking GUID and component.
        /// </summary>
        public AssumptionFailedException(string message, string trackingGuid, Component throwingComponent) : base(message, trackingGuid, throwingComponent, ErrorType.Unexpected, ErrorNumber.GenericError)
        {
        }
    }
}
