using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Framework.ContextualHelp;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    /// <summary>
    /// Opens the manual at the topic of a focused control, trying a local PDF viewer, then a web
    /// browser, then the shell, and shows an error dialog only when every enabled route fails.
    /// </summary>
    public sealed class ContextualHelpService : IContextualHelpService
    {
        #region Fields

        private readonly IContextualHelpUrlBuilder contextualHelpUrlBuilder;
        private readonly IFileSystemService fileSystemService;
        private readonly IDialogService dialogService;
        private readonly IApplicationInfoProvider applicationInfoProvider;

        private bool isRegistered;

        /// <summary>
        /// All three routes start enabled, so a service that is never initialized, or is
        /// initialized with a null configuration, still tries every route.
        /// </summary>
        private bool allowLocalHelp = true;
        private bool allowHelpInWebBrowser = true;
        private bool fallbackToShellExecute = true;

        #endregion

        #region Constructor

        public ContextualHelpService(IContextualHelpUrlBuilder contextualHelpUrlBuilder, IFileSystemService fileSystemService, 
            IDialogService dialogService, IApplicationInfoProvider applicationInfoProvider)
        {
            // Only the URL builder is checked here; the file system, dialog and application info
            // services are stored as given, and a null one fails later when a help request first
            // uses it.
            ValidationHelper.IsNotNull(contextualHelpUrlBuilder, nameof(contextualHelpUrlBuilder), Component.GUIFramework, "{0B833329-7C98-4BFD-B19D-2501DE578535}");

            this.contextualHelpUrlBuilder = contextualHelpUrlBuilder;
            this.fileSystemService = fileSystemService;
            this.dialogService = dialogService;
            this.applicationInfoProvider = applicationInfoProvider;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the command for displaying help.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// will be displayed.
        /// </param>
        /// <param name="executedRoutedEventArgs">
        /// An object that contains information about the event.
        /// </param>
        private void MyExecuteShowHelpCommand(object sender, ExecutedRoutedEventArgs executedRoutedEventArgs)
        {
            // Handlers are registered on UIElement, so the sender can be a plain UIElement without
            // FrameworkElement help data; such requests are ignored quietly.
            var associatedObject = sender as FrameworkElement;
            if (associatedObject == null)
            {
                return;
            }

            var helpInfo = DocumentationHelper.GetHelpInfo(associatedObject);
            if (helpInfo == null)
            {
                return;
            }

            // A control without its own help ID falls back to its parent's topic; with neither,
            // nothing is shown and no error dialog appears.
            var helpId = helpInfo.HelpID ?? helpInfo.ParentHelpID;
            if (helpId is null)
            {
                return;
            }

            ShowHelp(helpId);
        }

        #region Interface members

        public void ShowHelp(HelpID helpId)
        {
            ValidationHelper.IsNotNull(helpId, nameof(helpId), Component.GUIFramework, "{6D4EF768-B2D9-4946-9146-58BCF586861B}");

            // Short-circuit evaluation keeps the order: a route runs only if it is enabled and
            // every earlier route returned false, so at most one process is started. Reordering
            // these terms changes which viewer the user sees.
            if (allowLocalHelp && MyShowLocalHelp(helpId) ||
                allowHelpInWebBrowser && MyShowHelpInWebBrowser(helpId) ||
                fallbackToShellExecute && MyFallBackToShellExecute())
            {
                return;
            }

            // Reached when every enabled route failed, or when all three are disabled in the
            // configuration.
            dialogService.Show(Strings.StringCouldNotLoadManualFile.Dot(), MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Initializes the service. Should be called in an application startup.
        /// </summary>
        public void Initialize(ContextualHelpServiceConfiguration configuration)
        {
            // A null configuration keeps the current flags; any non-null one replaces all three,
            // so properties left unset turn their routes off.
            if (configuration != null)
            {
                allowLocalHelp = configuration.AllowLocalHelp;
                allowHelpInWebBrowser = configuration.AllowWebBrowserHelp;
                fallbackToShellExecute = configuration.FallbackToShellExecute;
            }

            // A class command binding is added globally and cannot be removed, so registering
            // twice would run the handler twice per Help command. Later calls still update the
            // flags above.
            if (isRegistered) return;
            isRegistered = true;

            // Commands need to be registered so they can fired
            CommandManager.RegisterClassCommandBinding(typeof(UIElement), new CommandBinding(ApplicationCommands.Help, MyExecuteShowHelpCommand));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns false only when the manual file is missing; otherwise the shell opens it with
        /// whatever is registered for its type, at the start of the document rather than at the
        /// topic.
        /// </summary>
        private bool MyFallBackToShellExecute()
        {
            // could not find associated local or web manual - so we fall back to shell execute

            string localManualFilePath = contextualHelpUrlBuilder.GetLocalFilePath();
            if (!fileSystemService.FileExists(localManualFilePath))
            {
                // If we can't find it locally we can't open it
                return false;
            }

            // UseShellExecute is required for the "open" verb to resolve the file association; an
            // exception thrown by Process.Start is not caught here and reaches the command
            // handler.
            Process.Start(new ProcessStartInfo
            {
                FileName = localManualFilePath,
                UseShellExecute = true,
                Verb = "open"
            });

            return true;
        }

        /// <summary>
        /// As a first option try to show the manual locally with the associated system application.
        /// For this to work we need:
        /// a) pdf is associated with some application
        /// b) manual file is associated with same rev tag as this assembly
        /// </summary>
        /// <param name="helpId">
        /// The identifier of the <see cref="FrameworkElement"/>.
        /// </param>
        /// <returns>True if manual is shown, false otherwise</returns>
        private bool MyShowLocalHelp(HelpID helpId)
        {
            // Requires both an associated PDF application on disk and the manual file; if either
            // is missing, the browser route is tried next.
            string defaultAssociatedApplicationPath = fileSystemService.GetDefaultAssociatedApplicationPath(".pdf");
            if (!fileSystemService.FileExists(defaultAssociatedApplicationPath))
            {
                // If we can't find the application we can't start it
                return false;
            }

            string localManualFilePath = contextualHelpUrlBuilder.GetLocalFilePath();
            if (!fileSystemService.FileExists(localManualFilePath))
            {
                // If we can't find it locally we can't open it
                return false;
            }

            // Adobe acrobat reader has different syntax then other applications
            string arguments;
            // The argument syntax depends on the viewer that was found, and a viewer it cannot
            // build arguments for counts as a failure so the next route can run.
            if (!PdfViewerHelper.CreateArguments(defaultAssociatedApplicationPath, helpId, localManualFilePath, out arguments))
            {
                // If we don't manage to create the arguments we can't open it to specific page
                return false;
            }

            // always force file path when using named destination
            Process.Start(new ProcessStartInfo
            {
                FileName = defaultAssociatedApplicationPath,
                Arguments = arguments
            });

            return true;
        }

        /// <summary>
        /// Secondly we go to web PDF viewer - still locally hosted but accessed via web browser as an html
        /// It is always hosted on localhost so we do not require an internet connection.
        /// </summary>
        /// <param name="helpId">
        /// The identifier of the <see cref="FrameworkElement"/>.
        /// </param>
        private bool MyShowHelpInWebBrowser(HelpID helpId)
        {
            // Only the browser executable has to exist; the URL builder chooses between the local
            // file and the web address itself, so this route succeeds even without a local manual.
            string webBrowserPathString = fileSystemService.GetDefaultWebBrowserExePath();
            if (!fileSystemService.FileExists(webBrowserPathString))
            {
                // If we can't find the application we can't start it
                return false;
            }

            var arguments = contextualHelpUrlBuilder.CreateWebBrowserUrl(helpId);

            Process.Start(new ProcessStartInfo
            {
                FileName = webBrowserPathString,
                Arguments = arguments
            });

            return true;
        }

        #endregion

        #endregion
    }
}
