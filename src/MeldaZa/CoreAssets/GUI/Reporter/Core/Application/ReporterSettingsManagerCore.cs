/*
 * Keeps the reporter's settings as text under fixed keys in the user settings provider, converting
 * to and from bool, enum, int and double. A default is used whenever a key fails to load or its
 * text does not parse. Every write goes through one helper that saves the text and then raises
 * PropertyChanged with the calling member's name, so bindings on a property update after its
 * setter runs. Print options are stored per flag combination as one ';'-separated string of
 * orientation and four margins in invariant culture. Derived classes supply the two abstract
 * defaults and can add integer settings through the protected helpers.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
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
        /// <summary>
        /// Only the user provider is required. The logger may be null, since its use is
        /// null-conditional, and the application provider is stored as given.
        /// </summary>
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

        /// <summary>
        /// Reads every setting once, so missing ones are written with their defaults; false when
        /// a setting could not be read.
        /// </summary>
        public bool InitializeAllSettings()
        {
            var isValid = true;
            // Reflects over the runtime type, so the derived class's public readable non-indexer
            // properties are included. Each getter is called only for its effect.
            foreach (var property in GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                try
                {
                    // The value is discarded. A getter that throws makes the result false, but the
                    // loop goes on to the remaining properties.
                    property.GetValue(this, null);
                }
                catch (Exception exception)
                {
                    isValid = false;
                    Logger?.Log(LoggingLevel.Warning, exception);
                }
            }

            return isValid;
        }

        /// <summary>
        /// Used when ReportFontSize has no readable stored value; through ReportFontSize it also
        /// decides the fonts of GetPrintOptions.
        /// </summary>
        protected abstract ReportFontSizes DefaultReporterFontSize { get; }

        protected abstract bool DefaultKeepReporterExplorerConfiguration { get; }

        public ReportFontSizes ReportFontSize
        {
            get => ReadEnum(UserSettingProvider, DefaultReporterFontSize, "ReportFontSize");
            // Stored as the enum name, which ReadEnum parses back.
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
            // A failed load yields an empty string, never the provider's output.
            get => UserSettingProvider.Load("ReporterExplorerConfiguration", string.Empty, out var v) ? v : string.Empty;
            set => Write(UserSettingProvider, value ?? string.Empty, "ReporterExplorerConfiguration");
        }

        public bool KeepResultsExplorerConfiguration
        {
            // Shares the same abstract default as KeepReporterExplorerConfiguration.
            get => ReadBool(UserSettingProvider, DefaultKeepReporterExplorerConfiguration, "KeepResultsExplorerConfiguration");
            set => Write(UserSettingProvider, value.ToString(), "KeepResultsExplorerConfiguration");
        }

        public bool ResultsExplorerHideInactiveItems
        {
            get => ReadBool(UserSettingProvider, false, "ResultsExplorerHideInactiveItems");
            set => Write(UserSettingProvider, value.ToString(), "ResultsExplorerHideInactiveItems");
        }

        public string ResultsExplorerConfiguration
        {
            get => UserSettingProvider.Load("ResultsExplorerConfiguration", string.Empty, out var v) ? v : string.Empty;
            set => Write(UserSettingProvider, value ?? string.Empty, "ResultsExplorerConfiguration");
        }

        public GraphicalReporterResultActionType GraphicalReporterResultActionType
        {
            get => ReadEnum(UserSettingProvider, GraphicalReporterResultActionType.AddToReport, "GraphicalReporterResultActionType");
            set => Write(UserSettingProvider, value.ToString(), "GraphicalReporterResultActionType");
        }

        /// <summary>
        /// US letter for English units, A4 otherwise; orientation and margins as the user last saved
        /// them for this kind of report.
        /// </summary>
        public PrintOptions GetPrintOptions(ReporterUnitsSystem unitsSystem, PrintOptionsFlag flags)
        {
            // The paper is US letter only for English units. Stored text can override orientation
            // and margins but never the paper size.
            var options = new PrintOptions().SetPrintUSletters(unitsSystem == ReporterUnitsSystem.English);
            // The flag text is part of the key, so each combination is stored separately. For
            // example, Word_Overhang | Graphical gives "PrintOptions.Word_Overhang, Graphical",
            // and None gives "PrintOptions.None".
            var key = "PrintOptions." + flags;
            if (UserSettingProvider.Load(key, string.Empty, out var text) && !string.IsNullOrWhiteSpace(text))
            {
                var parts = text.Split(';');
                // The text must have exactly five parts and a parseable orientation, or the
                // default orientation and margins stay. For example, an orientation name followed
                // by ";10;20;10;20" gives left 10, top 20, right 10, bottom 20.
                if (parts.Length == 5 && Enum.TryParse(parts[0], out PaperOrientation orientation))
                {
                    options.Orientation = orientation;
                    var m = options.Margins;
                    // A valid stored entry always switches the margins to Custom, even when a
                    // margin part fails to parse and keeps its current value.
                    m.MarginType = PageMarginType.Custom;
                    m.Left = Parse(parts[1], m.Left);
                    m.Top = Parse(parts[2], m.Top);
                    m.Right = Parse(parts[3], m.Right);
                    m.Bottom = Parse(parts[4], m.Bottom);
                }
            }

            // Font sizes come from the ReportFontSize setting, read again on every call.
            options.FontInfo = ReportFontSizeInfoProvider.Instance.Get(ReportFontSize);
            return options;
        }

        public void SaveUserPrintSettings(PrintOptions printOptions, PrintOptionsFlag flags)
        {
            var m = printOptions.Margins;
            // Invariant culture makes text written under one locale parse the same way under
            // another when GetPrintOptions reads it back.
            var text = string.Join(";", printOptions.Orientation.ToString(), F(m.Left), F(m.Top), F(m.Right), F(m.Bottom));
            // CallerMemberName takes this method's name, so PropertyChanged reports
            // "SaveUserPrintSettings".
            Write(UserSettingProvider, text, "PrintOptions." + flags);
        }

        /// <summary>
        /// Delegates, so the change notification still names SaveUserPrintSettings rather than this
        /// method.
        /// </summary>
        public void SetPrinterOptions(PrintOptions printOptions, PrintOptionsFlag flags) => SaveUserPrintSettings(printOptions, flags);

        private static string F(double value) => value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Accepts decimal and exponent forms; text that does not parse keeps the fallback value.
        /// </summary>
        private static double Parse(string text, double fallback) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : fallback;

        protected int ReadInt(ISettingsProvider provider, int defaultValue, string key)
        {
            // The default goes to Load as text too. The default wins when Load reports failure or
            // the text is not an invariant integer.
            return provider.Load(key, defaultValue.ToString(CultureInfo.InvariantCulture), out var text)
                   && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
                ? value
                : defaultValue;
        }

        /// <summary>
        /// The property name defaults to the caller, so a derived setter calling this raises
        /// PropertyChanged for its own property.
        /// </summary>
        protected void WriteInt(ISettingsProvider provider, int value, string key, [CallerMemberName] string propertyName = null)
        {
            Write(provider, value.ToString(CultureInfo.InvariantCulture), key, propertyName);
        }

        protected int ReadUserInt(int defaultValue, string key) => ReadInt(UserSettingProvider, defaultValue, key);

        protected void WriteUserInt(int value, string key, [CallerMemberName] string propertyName = null) => WriteInt(UserSettingProvider, value, key, propertyName);

        private bool ReadBool(ISettingsProvider provider, bool defaultValue, string key)
        {
            // bool.TryParse ignores case, so "True" and "false" both read back; anything else
            // gives the default.
            return provider.Load(key, defaultValue.ToString(), out var text) && bool.TryParse(text, out var value) ? value : defaultValue;
        }

        private T ReadEnum<T>(ISettingsProvider provider, T defaultValue, string key) where T : struct
        {
            // Numeric text also parses here, even to a value that no member has.
            return provider.Load(key, defaultValue.ToString(), out var text) && Enum.TryParse(text, out T value) ? value : defaultValue;
        }

        private void Write(ISettingsProvider provider, string value, string key, [CallerMemberName] string propertyName = null)
        {
            // Saves before notifying, so a handler that reads the property back gets it from the
            // provider after the save.
            provider.Save(key, value);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
