/*
 * Starts the desktop application and sets up logging. StartApplication first disables global
 * animations and runs activation. It then shows a splash window, registers all dependencies and
 * hands the splash to the resolved main window view model. Last, it optionally loads a project
 * file given on the command line. ConfigureLogging is static and separate from that path: it
 * builds a file appender and an optional console appender, then installs a Log4Net logger.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Logger.Log4Net;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Resources;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.API;
using System.Windows;
using Path = Alphaleonis.Win32.Filesystem.Path;
using Telerik.Windows.Controls.Animation;

namespace MeldaZa.Products.Mats.Core.Application
{
    public sealed class GuiStartupHandler
    {
        /// <summary>
        /// The resolver is created with the instance, but its registrations only happen inside
        /// StartApplication, so Resolve must not be called before that.
        /// </summary>
        private readonly IMatsDependencyResolver resolver = new MatsDependencyResolver(false);

        /// <summary>
        /// Because the method is async void, the caller gets control back at the first await and
        /// cannot observe when startup finishes.
        /// </summary>
        public async void StartApplication(string filePath)
        {
            AnimationManager.IsGlobalAnimationEnabled = false;

            var activatorResult = SoftwareActivatorProxy.DoActivate();
            // When activation reports false, the method returns before any window is shown, so
            // nothing else starts.
            if (!activatorResult)
            {
                return;
            }

            IGenericLoaderWindow loaderWindow = MatsResources.CreateSplashScreen();
            loaderWindow.Show();

            // Awaiting frees the calling thread for one second while the splash is visible, before
            // dependency registration begins.
            await Task.Delay(TimeSpan.FromSeconds(1));

            // Registration must precede the Resolve calls below.
            resolver.RegisterAll();

            IMainWindowViewModel mainWindow = resolver.Resolve<IMainWindowViewModel>();
            mainWindow.Show(loaderWindow);

            if (!string.IsNullOrWhiteSpace(filePath))
            {
                IMatsInputFileStorageManager manager = resolver.Resolve<IMatsInputFileStorageManager>();
                // The path is made absolute before loading.
                bool? openResult = manager.LoadProject(Path.GetFullPath(filePath), false);

                // Only an explicit false shows the error box; a null result, like true, shows
                // nothing.
                if (openResult.HasValue && !openResult.Value)
                {
                    MessageBox.Show(
                        Strings.StringFileCouldNotBeOpened.Dot(),
                        Strings.StringTelveVo,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
            }
        }

        public static void ConfigureLogging(bool logToConsole = true)
        {
            try
            {
                Log4NetLoggerConfigurator configurationElement = new Log4NetLoggerConfigurator();

                // The file appender receives all five levels, from Fatal down to Debug.
                string logsPath = Configuration.LogsPath;
                var configs = new List<AppenderConfigurationBase>
                    {
                        new FileAppenderConfiguration(
                            Path.Combine(logsPath, "Logs_telveVo.log"),
                            LoggingLevel.Fatal,
                            LoggingLevel.Error,
                            LoggingLevel.Warning,
                            LoggingLevel.Notification,
                            LoggingLevel.Debug)
                    };

                // The console appender is narrower: it takes only Fatal and Error.
                if (logToConsole)
                {
                    configs.Add(
                        new ConsoleAppenderConfiguration(
                            LoggingLevel.Fatal,
                            LoggingLevel.Error));
                }

                configurationElement.ConfigureAppenders(configs);

                var logger = new Log4NetLogger();
                Logger.Configure(logger);
            }
            catch (Exception exception)
            {
                Logger.Error("Failed to configure logging.", exception);
            }
        }
    }
}
