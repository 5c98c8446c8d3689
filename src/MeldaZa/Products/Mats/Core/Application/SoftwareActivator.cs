using System;
using System.Diagnostics;
using System.Windows;
using Licensing.Models;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Licensing;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;

namespace MeldaZa.Products.Mats.Core.Application
{
    /// <summary>
    /// Takes a licence through the <see cref="LicenseProvider"/> and shows its data in the
    /// reports.
    /// </summary>
    internal sealed class SoftwareActivator : IFeedback, IDisposable
    {
        private readonly bool echoConsole;
        private LicenseProvider provider;
        private LicenseInfo license;

        public SoftwareActivator(bool echoConsole)
        {
            this.echoConsole = echoConsole;
        }

        /// <summary>
        /// Asks the licensing client for a licence of this product and version; false when none
        /// is found or the client cannot be reached.
        /// </summary>
        public bool Activate()
        {
            bool activated;
            try
            {
                provider = new LicenseProvider(MatsGlobalInfo.ShortName, typeof(SoftwareActivator).Assembly.GetName().Version.ToString(2), this);
                provider.Initialize();
                license = provider.AcquireLicense();
            }
            catch (Exception exception)
            {
                OnWarning(exception.Message);
                license = null;
            }

            activated = license != null;
            if (!activated && !echoConsole)
            {
                ShowNoLicenseAndShutdown();
            }

            return activated;
        }

        /// <summary>
        /// The windowed program has nothing to show without a licence: it says so and ends. Kept
        /// apart from <see cref="Activate"/> so the command-line program never loads WPF.
        /// </summary>
        private static void ShowNoLicenseAndShutdown()
        {
            MessageBox.Show(Strings.StringNoLicenseFound.Dot(), MatsGlobalInfo.ShortName, MessageBoxButton.OK, MessageBoxImage.Hand);
            System.Windows.Application.Current?.Shutdown(2);
        }

        /// <summary>
        /// Shows the licence's holder, key, type and expiry in the reports' application data.
        /// </summary>
        public void AssignInfo(IMatsReportingApplicationContext context)
        {
            if (license == null)
            {
                return;
            }

            var data = context.ApplicationData;
            data.LicensedTo = license.GetOwner();
            data.LicenseId = license.GetLicenseKey();
            data.LockingCode = license.LockingCode;
            data.LicenseType = license.GetDescription();
            data.LicenseServer = license.GetVersion();
            data.LicenseExpiration = license.GetExpiresAt()?.ToString() ?? "Never";
            data.IsTrial = license.LicenseType == LicenseType.Trial;
        }

        public void OnWarning(string message)
        {
            Trace.WriteLine(message);
            if (echoConsole)
            {
                ConsoleFeedback.Warn(message);
            }
        }

        public void OnDebug(string message)
        {
            Trace.WriteLine(message);
        }

        public void Dispose()
        {
            try
            {
                provider?.Dispose();
            }
            catch (Exception exception)
            {
                OnDebug(exception.Message);
            }

            provider = null;
        }
    }
}
