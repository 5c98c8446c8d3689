using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Storage.Settings;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Application
{
    /// <summary>
    /// Reads and writes the reporter's settings through the application and user settings providers;
    /// a value that is missing or unreadable gives its default.
    /// </summary>
    public abstract class ReporterSettingsManagerCore : INotifyPropertyChanged
    {
        protected ReporterSettingsManagerCore(ILogger logger, ISettingsProvider applicationSettingsProvider, ISettingsProvider userSettingsProvider)
        {
            Logger = logger;
            ApplicationSettingProvider = applicationSettingsProvider;
            UserSettingProvider = userSettingsProvider ?? throw new ArgumentNullException(nameof(userSettingsProvider));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected ILogger Logger { get; }

        protected ISettingsProvider ApplicationSettingProvider { get; }

        protected ISettingsProvider UserSettingProvider { get; }

        protected abstract ReportFontSizes DefaultReporterFontSize { get; }

        protected abstract bool DefaultKeepReporterExplorerConfiguration { get; }

        public ReportFontSizes ReportFontSize
        {
            get => ReadEnum(UserSettingProvider, DefaultReporterFontSize, "ReportFontSize");
            set => Write(UserSettingProvider, value.ToString(), "ReportFontSize");
        }

        public bool ReporterSplitLongTables
        {
            get => ReadBool(UserSettingProvider, true, "ReporterSplitLongTables");
            set => Write(UserSettingProvider, value.ToString(), "ReporterSplitLongTables");
        }

        public bool KeepReporterExplorerConfiguration
        {
            get => ReadBool(UserSettingProvider, DefaultKeepReporterExplorerConfiguration, "KeepReporterExplorerConfiguration");
            set => Write(UserSettingProvider, value.ToString(), "KeepReporterExplorerConfiguration");
        }

        public bool ReporterExplorerHideInactiveItems
        {
            get => ReadBool(UserSettingProvider, false, "ReporterExplorerHideInactiveItems");
            set => Write(UserSettingProvider, value.ToString(), "ReporterExplorerHideInactiveItems");
        }

        public string ReporterExplorerConfiguration
        {
            get => UserSettingProvider.Load("ReporterExplorerConfiguration", string.Empty, out var v) ? v : string.Empty;
            set => Write(UserSettingProvider, value ?? string.Empty, "ReporterExplorerConfiguration");
        }

        /// <summary>US letter for English units; the other options keep their defaults.</summary>
        public PrintOptions GetPrintOptions(ReporterUnitsSystem unitsSystem, PrintOptionsFlag flags)
        {
            return new PrintOptions().SetPrintUSletters(unitsSystem == ReporterUnitsSystem.English);
        }

        protected int ReadInt(ISettingsProvider provider, int defaultValue, string key)
        {
            return provider.Load(key, defaultValue.ToString(CultureInfo.InvariantCulture), out var text)
                   && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
                ? value
                : defaultValue;
        }

        protected void WriteInt(ISettingsProvider provider, int value, string key, [CallerMemberName] string propertyName = null)
        {
            Write(provider, value.ToString(CultureInfo.InvariantCulture), key, propertyName);
        }

        protected int ReadUserInt(int defaultValue, string key) => ReadInt(UserSettingProvider, defaultValue, key);

        protected void WriteUserInt(int value, string key, [CallerMemberName] string propertyName = null) => WriteInt(UserSettingProvider, value, key, propertyName);

        private bool ReadBool(ISettingsProvider provider, bool defaultValue, string key)
        {
            return provider.Load(key, defaultValue.ToString(), out var text) && bool.TryParse(text, out var value) ? value : defaultValue;
        }

        private T ReadEnum<T>(ISettingsProvider provider, T defaultValue, string key) where T : struct
        {
            return provider.Load(key, defaultValue.ToString(), out var text) && Enum.TryParse(text, out T value) ? value : defaultValue;
        }

        private void Write(ISettingsProvider provider, string value, string key, [CallerMemberName] string propertyName = null)
        {
            provider.Save(key, value);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
