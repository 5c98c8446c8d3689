/*
 * Represents a missing file, with the message built from localized text and the path. The error
 * number defaults to FileNotFound unless one is given.
 */
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    public sealed class FileNotFoundException : BaseException
    {
        public FileNotFoundException(string path, string trackingGuid, Component throwingComponent, ErrorType errorType) : this(path, trackingGuid, throwingComponent, errorType, ErrorNumber.FileNotFound)
        {
        }

        /// <summary>
        /// The message is the localized file-not-found text with Colon(true), followed by the path
        /// with Dot().
        /// </summary>
        public FileNotFoundException(string path, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(Strings.StringFileWithTheSpecifiedPathWasNotFound.Colon(true) + path.Dot(), trackingGuid, throwingComponent, errorType, errorNumber)
        {
        }
    }
}
