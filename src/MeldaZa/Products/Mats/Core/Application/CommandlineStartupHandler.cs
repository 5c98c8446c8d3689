/*
 * Runs the command-line entry path. It turns on console feedback, sets up logging and culture,
 * initializes the console app and checks the license. It then loads the native SQL Server types,
 * prints the header, parses the arguments and hands them to the executor resolved from the
 * dependency resolver. The exit code given to ExitAppFast is 2 when no license is found, and 1 on
 * an exception or a parse failure that was not a help request. Otherwise it is 0.
 */
using System;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.Application.Commandline;
using MeldaZa.Products.Mats.Core.Diagnostics;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal static class CommandlineStartupHandler
    {
        public static void Run(string[] args)
        {
            ConsoleFeedback.Active = true;
            // Console output goes through ConsoleFeedback, activated just above, and logging is
            // configured not to write to the console.
            GuiStartupHandler.ConfigureLogging(logToConsole: false);
            CultureHelper.SetDefaultCulture();

            var exitCode = 0;

            try
            {
                var app = new ConsoleApp();
                app.InitializeComponent();

                // Activation echoes to the console. If it fails, the license error is printed and
                // exit code 2 is requested before any native library loading or argument parsing.
                SoftwareActivatorProxy.Initialize(echoConsole: true);
                if (!SoftwareActivatorProxy.DoActivate())
                {
                    ConsoleFeedback.Error(Strings.StringNoLicenseFound.Dot());
                    SoftwareActivatorProxy.ExitAppFast(2);
                    return;
                }

                NativeLibrariesHelper.LoadNativeSqlServerTypesAssemblies(AppDomain.CurrentDomain.BaseDirectory);

                CommandlineParametersParser.WriteApplicationHeader();
                ConsoleFeedback.Info();

                // When parsing fails nothing runs, and the finally block exits with a failure code,
                // unless only help was asked for.
                if (CommandlineParametersParser.Parse(args, out var commandlineParameters))
                {
                    // The resolver is built and registered only after a successful parse, so help
                    // requests and bad arguments never resolve the executor.
                    var resolver = new MatsDependencyResolver(true);
                    resolver.RegisterAll();
                    var executor = resolver.Resolve<ICommandlineExecutor>();
                    executor.Execute(commandlineParameters);
                }
                else if (!CommandlineParametersParser.IsCallingHelp(args))
                {
                    exitCode = 1;
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and echoed to the console, and the finally block exits
                // with a failure code.
                Logger.Error(exception);
                ConsoleFeedback.Error(Strings.StringFailedToExecuteProject.Dot() + ExceptionHelper.GetExceptionMessage(exception));
                exitCode = 1;
            }
            finally
            {
                // Every path that reaches this block exits through ExitAppFast, including after an
                // exception, using the code set above.
                SoftwareActivatorProxy.ExitAppFast(exitCode);
            }
        }
    }
}
