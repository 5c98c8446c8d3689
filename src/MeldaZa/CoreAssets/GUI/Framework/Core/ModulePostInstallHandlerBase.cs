using System;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using System.Globalization;
using Alphaleonis.Win32.Filesystem;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.GUI.Framework.Core
{
    /// <summary>
    /// Tests to see if there has been a module upgrade and performs any additional tasks based on that.
    /// </summary>
    public abstract class ModulePostInstallHandlerBase : IModulePostInstallHandler
    {
        private const int DefaultVersion = 0;
        /// <summary>
        /// Registry.GetValue and SetValue take full key names starting with a root hive name.
        /// </summary>
        private const string CurrentUserRoot = "HKEY_CURRENT_USER";
        private readonly string registryPathBase;
        private readonly string versionSettingKey;
        private readonly object locker = new object();



        /// <summary>
        /// Initializes a new instance of the <see cref="ModulePostInstallHandlerBase"/> class.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="currentVersion">The current version so tell the new module we are upgrading to.</param>
        /// <param name="registryPathBase">The module's registry location.</param>

        protected ModulePostInstallHandlerBase(string moduleName, int currentVersion, string registryPathBase)
        {
            this.registryPathBase = registryPathBase;
            versionSettingKey = "Module{0}Version".FormatText(moduleName);
            CurrentVersion = currentVersion;
        }

        /// <summary>
        /// Gets the current version.
        /// </summary>
        protected int CurrentVersion { get; }

        /// <summary>
        /// Gets the registry path.
        /// </summary>
        protected string RegistryPath => Path.Combine(CurrentUserRoot, registryPathBase);

        /// <summary>
        /// Gets a value indicating whether this <see cref="ModulePostInstallHandlerBase"/> is the version upgrade already been handled.
        /// </summary>
        /// <value><c>true</c> if handled; otherwise, <c>false</c>.</value>
        protected bool Handled { get; private set; }


        /// <summary>
        /// Runs this instance application migration.
        /// </summary>
        public void Run()
        {
            if (Handled) return;
            lock (locker)
            {
                // Checked again inside the lock, so concurrent callers run the steps only once.
                if (Handled) return;

                int installedVersion = ReadInstalledVersion();

                // A missing, zero or unreadable version counts as a first run. On a fresh install
                // the upgrade below runs as well.
                if (installedVersion <= 0)
                {
                    HandleFirstRun(installedVersion);
                }

                if (installedVersion < CurrentVersion)
                {
                    HandleUpgrade(installedVersion);
                    // The version is written only after HandleUpgrade returns. If it throws,
                    // nothing is stored and Handled stays false, so the next Run retries.
                    WriteInstalledVersion();
                }
                // Handled is set last, so a failure in either step never marks the work done.
                Handled = true;
            }
        }


        /// <summary>
        /// When overridden in a derived class, called to handle the upgrade.
        /// </summary>
        /// <param name="installedVersion">The installed version.</param>
        protected virtual void HandleUpgrade(int installedVersion)
        {
        }

        /// <summary>
        /// When overridden in a derived class, called for the first time execution of the upgrade.
        /// </summary>
        /// <param name="installedVersion">The installed version.</param>
        protected virtual void HandleFirstRun(int installedVersion)
        {
        }

        /// <summary>
        /// Removes all values from the specified registry path.
        /// </summary>
        /// <param name="registryPath">The registry path.</param>
        protected void RemoveAllValues(string registryPath)
        {
            // The path is relative to HKEY_CURRENT_USER, unlike RegistryPath, which includes the
            // root. Only values are removed; subkeys stay.
            var key = Registry.CurrentUser.OpenSubKey(registryPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (key == null) return;
            using (key)
            {
                foreach (var valuesName in key.GetValueNames())
                {
                    // Passing false means a value that has already gone does not throw.
                    key.DeleteValue(valuesName, false);
                }
            }
        }


        private int ReadInstalledVersion()
        {
            object value = Registry.GetValue(RegistryPath, versionSettingKey, DefaultVersion);
            // GetValue returns null when the key itself does not exist.
            if (value == null) return DefaultVersion;
            double convertedValue;

            // The value may be stored as a number or as text, so it is parsed with the invariant
            // culture.
            if (Information.IsNumeric(value) && double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out convertedValue))
            {
                // Fractions are truncated, so "3.7" reads as version 3.
                return (int)convertedValue;
            }
            return DefaultVersion;

        }

        private void WriteInstalledVersion()
        {
            Registry.SetValue(RegistryPath, versionSettingKey, CurrentVersion);
        }
    }
}
