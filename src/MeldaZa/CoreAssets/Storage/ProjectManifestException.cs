using System;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;

namespace MeldaZa.CoreAssets.Storage
{
    /// <summary>
    /// The manifest of a stored project is missing, malformed or does not match its entries.
    /// </summary>
    [Serializable]
    public sealed class ProjectManifestException : BaseException
    {
        public ProjectManifestException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber)
            : base(message, trackingGuid, throwingComponent, errorType, errorNumber)
        {
        }

        public ProjectManifestException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber, Exception innerException)
            : base(message, trackingGuid, throwingComponent, errorType, errorNumber, innerException)
        {
        }
    }
}
