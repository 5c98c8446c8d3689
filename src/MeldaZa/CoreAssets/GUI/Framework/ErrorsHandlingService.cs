/*
 * Errors are reported in two steps: the message and exception go to the logger, then a dialog
 * shows the message followed by the exception's own message, with an OK button, an error icon and
 * the source's caller info as its caption. The two shorter overloads build the message from the
 * localized unknown-error text and pass it to the first overload. The access-denied variant logs
 * at warning level instead and acts only on an UnauthorizedAccessException.
 */
using System;
using System.Windows;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Logger;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Logs each error with its exception and shows the user the message and the exception's text,
    /// titled by where it happened.
    /// </summary>
    public sealed class ErrorsHandlingService : IErrorsHandlingService
    {
        private readonly ILogger logger;
        private readonly IDialogService dialogService;

        public ErrorsHandlingService(ILogger logger, IDialogService dialogService)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        }

        public void HandleUnexpectedException(string message, Exception exception, OperationSourceInfo source = null)
        {
            // The log text is passed as a lambda, so Describe runs only if the logger invokes it.
            logger.Log(LoggingLevel.Error, () => Describe(message, source), exception);
            // A null exception is allowed here: the ?. yields null, and the text ends with a bare
            // line break after the message.
            Show(message + Environment.NewLine + exception?.Message, source);
        }

        /// <summary>
        /// With identifier "E42" the message becomes the unknown-error text, one space, then E42.
        /// </summary>
        public void HandleUnexpectedException(Exception exception, string errorIdentifier, OperationSourceInfo source) =>
            HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued + " " + errorIdentifier, exception, source);

        public void HandleUnexpectedException(Exception exception, OperationSourceInfo source) =>
            HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued, exception, source);

        public bool TryHandleUnauthorizedAccessException(string message, Exception exception, OperationSourceInfo source)
        {
            // A null exception or any other exception type returns false, with nothing logged or
            // shown, so the caller must report it another way.
            if (!(exception is UnauthorizedAccessException))
            {
                return false;
            }

            logger.Log(LoggingLevel.Warning, () => Describe(message, source), exception);
            Show(message + Environment.NewLine + exception.Message, source);
            return true;
        }

        /// <summary>
        /// With no source the message is used as it is. With CallerInfo "Save" and an empty
        /// FilePath, "Save failed" becomes "Save failed [Save]", because TrimEnd drops the trailing
        /// space.
        /// </summary>
        private static string Describe(string message, OperationSourceInfo source) =>
            source == null ? message : $"{message} [{source.CallerInfo}] {source.FilePath}".TrimEnd();

        /// <summary>
        /// With no source the caption is an empty string, not null.
        /// </summary>
        private void Show(string text, OperationSourceInfo source) =>
            dialogService.Show(text, source?.CallerInfo ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
    }
}
