/*
 * Runs model edits inside the undo manager and turns any failure into a user-facing error instead
 * of an exception. Both Edit overloads pass the delegate to UndoAction.Run, catch any exception,
 * hand it to HandleException and return false. On success they run the post-change step on the
 * project model and viewport renderer and return true. HandleException first looks for an
 * InvalidGeometryOperationResultException in the exception or its inner exceptions; if it finds
 * one, it logs it and shows an error dialog, and otherwise it passes the exception to the errors
 * handling service.
 */
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Viewports.API;
using System;
using System.Linq;
using System.Windows;
using ArgumentNullException = System.ArgumentNullException;

namespace MeldaZa.Products.Mats.Core
{
    internal sealed class EditorService : IEditorService
    {
        private readonly IUndoManager undoManager;
        private readonly IErrorsHandlingService errorsHandlingService;
        private readonly ILogger logger;
        private readonly IDialogService dialogService;
        private readonly IApplicationInfoProvider applicationInfo;
        private readonly IProjectContext projectContext;
        private readonly IViewportsManager viewportsManager;

        public EditorService(
            IUndoManager undoManager,
            IErrorsHandlingService errorsHandlingService,
            ILogger logger,
            IDialogService dialogService,
            IApplicationInfoProvider applicationInfo,
            IProjectContext projectContext,
            IViewportsManager viewportsManager)
        {
            this.undoManager = undoManager;
            this.errorsHandlingService = errorsHandlingService;
            this.logger = logger;
            this.dialogService = dialogService;
            this.applicationInfo = applicationInfo;
            this.projectContext = projectContext;
            this.viewportsManager = viewportsManager;
        }

        public bool Edit(Action action, string customErrorMessage = null)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            try
            {
                // The edit runs inside the undo manager, so its changes are recorded as undoable.
                UndoAction.Run(this.undoManager, action);
            }
            catch (Exception exception)
            {
                this.HandleException(exception, customErrorMessage);
                return false;
            }

            // This step runs outside the try block, so an exception here reaches the caller rather
            // than HandleException.
            MatsModelHelper.PostModelChangeAction(projectContext.Model, viewportsManager.Renderer);
            return true;
        }

        public bool Edit(Func<bool> action, string customErrorMessage = null)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            try
            {
                // The delegate's bool is handled by UndoAction.Run; this method returns true
                // whenever Run does not throw.
                UndoAction.Run(this.undoManager, action);
            }
            catch (Exception exception)
            {
                this.HandleException(exception, customErrorMessage);
                return false;
            }

            MatsModelHelper.PostModelChangeAction(projectContext.Model, viewportsManager.Renderer);
            return true;
        }

        public void HandleException(Exception exception, string customErrorMessage = null)
        {
            // Geometry result failures get their own dialog and bypass the generic handler,
            // including any custom message.
            if (this.HandleInvalidGeometryResultException(exception))
            {
                return;
            }

            // A null or whitespace message uses the generic handler with a fixed identifier string
            // and the application name as the source; otherwise the custom message is passed with
            // an empty third argument.
            if (string.IsNullOrWhiteSpace(customErrorMessage))
            {
                this.errorsHandlingService.HandleUnexpectedException(
                    exception,
                    "{7FD197DD-4C58-4FA1-A270-31E30E66B6D8}",
                    new OperationSourceInfo(this.applicationInfo.ApplicationName));
            }
            else
            {
                this.errorsHandlingService.HandleUnexpectedException(customErrorMessage, exception, string.Empty);
            }
        }

        private bool HandleInvalidGeometryResultException(Exception exception)
        {
            // The exception itself is checked first, then the first matching one among those
            // returned by ExceptionHelper.GetInnerExceptions.
            var invalidGeometryOperationResultException =

                (exception as InvalidGeometryOperationResultException)
                ??
                    (from invalidGeometryOperationResult in ExceptionHelper.GetInnerExceptions(exception).OfType<InvalidGeometryOperationResultException>()
                     select invalidGeometryOperationResult)
                    .FirstOrDefault();

            if (invalidGeometryOperationResultException != null)
            {
                // This resolves to the overload that takes the typed exception, which logs the
                // exception and shows the dialog.
                this.HandleInvalidGeometryResultException(invalidGeometryOperationResultException);
                return true;
            }

            return false;
        }

        private void HandleInvalidGeometryResultException(InvalidGeometryOperationResultException invalidGeometryOperationResultException)
        {
            // The error is logged before the modal OK dialog, which is owned by the active window
            // and built from two localized strings.
            this.logger.Log(LoggingLevel.Error, invalidGeometryOperationResultException);

            var dialogMessage = Strings.StringTheGeometryOperationResultIsNotValid.Dot(true) + Strings.StringOperationHasBeenCanceled.Dot();

            this.dialogService.Show(
                this.dialogService.ActiveWindow,
                dialogMessage,
                this.applicationInfo.ApplicationName,
                MessageBoxButton.OK,
                MessageBoxImage.Error,
                MessageBoxResult.OK,
                MessageBoxOptions.None);
        }
    }
}
