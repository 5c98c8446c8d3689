/*
 * Entry point of the desktop application. It refuses command-line use, meaning more than one
 * argument or a help request, by showing a message box. Otherwise it creates and initializes the
 * WPF App, initializes the software activator and runs the message loop. The activator is released
 * on every exit, including that early return.
 */
using System;
using System.Windows;

using MeldaZa.CoreAssets;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.Application.Commandline;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal static class ApplicationStartupHandler
    {
        /// <summary>
        /// WPF needs the entry thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                if (args.Length > 1 || CommandlineParametersParser.IsCallingHelp(args))
                {
                    _ = MessageBox.Show(Strings.StringCommandlineIsNotSupportedPleaseUseTelveVoCLIExe.Dot(), MatsGlobalInfo.ShortName, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                App app = new App();
                app.InitializeComponent();

                SoftwareActivatorProxy.Initialize(false);

                app.Run();
            }
            finally
            {
                SoftwareActivatorProxy.Release();
            }
        }
    }
}
