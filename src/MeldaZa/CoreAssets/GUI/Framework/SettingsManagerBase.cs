#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Xml.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.Settings;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    public class SettingsManagerBase : NotifyPropertyChangedObjectBase
    {
        #region ctor

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsManagerBase"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="applicationSettingsProvider">The application settings provider.</param>
        /// <param name="userSettingsProvider">The user settings provider.</param>
        public SettingsManagerBase(ILogger logger, ISettingsProvider applicationSettingsProvider, ISettingsProvider userSettingsProvider)
        {
            // Only the logger and the user provider are checked here. The application provider is
            // stored as given.
            ValidationHelper.IsNotNull(logger, nameof(logger), Component.GUIFramework, "{F52FB719-A210-40BD-A5E0-362731858835}");
            ValidationHelper.IsNotNull(userSettingsProvider, nameof(userSettingsProvider), Component.GUIFramework, "{49164AB9-47F5-42E9-8A03-5DFECA83413B}");

            Logger = logger;
            this.ApplicationSettingProvider = applicationSettingsProvider;
            this.UserSettingProvider = userSettingsProvider;
        }

        /// <summary>
        /// Initializes all settings.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if all settings are initialized; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool InitializeAllSettings()
        {
            // Every public readable instance property is picked up, including inherited ones such
            // as UserSettingProvider. Indexers also match, and reading one with no index arguments
            // throws. That exception is caught below, which makes the result false.
            var properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(property => property.CanRead).ToList();

            bool isValid = true;
            foreach (var property in properties)
            {
                try
                {
                    // The value is discarded. The getter runs only for its side effects, such as
                    // loading the setting, falling back to defaults and writing inherited values.
                    // A getter that throws is logged as a warning, and the loop carries on with
                    // the remaining properties.
                    property.GetValue(this, null);
                }
                catch (Exception exception)
                {
                    isValid = false;
                    this.Logger.Log(LoggingLevel.Warning, exception);
                }
            }

            // This is true only when no getter threw. Values that fell back to their defaults
            // inside the read helpers still count as valid, because those helpers catch and log
            // their own failures.
            return isValid;
        }

        #endregion // Public Methods

        #endregion // ctor

        #region Properties

        #region Protected Properties

        #region Manual

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        protected ILogger Logger { get; private set; }

        /// <summary>
        /// Gets the color converter.
        /// </summary>
        /// <value>
        /// The color converter.
        /// </value>
        protected ColorConverter ColorConverter => new ColorConverter(); // created on use: no field of a PresentationCore type, so the class loads without WPF (Mono)

        #endregion // Manual

        #endregion // Protected Properties

        #region Public Properties

        #region Manual

        /// <summary>
        /// Gets the user setting provider.
        /// </summary>
        /// <value>
        /// The user setting provider.
        /// </value>
        public ISettingsProvider UserSettingProvider { get; private set; }

        /// <summary>
        /// Gets the application setting provider.
        /// </summary>
        /// <value>
        /// The application setting provider.
        /// </value>
        public ISettingsProvider ApplicationSettingProvider { get; private set; }

        #endregion // Manual

        #endregion // Public Properties

        #endregion // Properties

        #region Methods

        #region Protected Methods

        #region Manual

        #region ReadWrite

        #region Enums

        /// <summary>
        /// Reads the enum and looks in the application setting file if the specific setting is not found in the user setting file.
        /// </summary>
        /// <typeparam name="T">Enum</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="defaultSettingKey">The default setting key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="value">The value.</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        protected void ReadEnumWithInheritance<T>(string key, string defaultSettingKey, T defaultValue, out T value)
        {
            // ReadEnum returns false both when the user file lacks the key and when the stored
            // text fails to parse. In either case the value comes from the application settings
            // under defaultSettingKey.
            if (!this.ReadEnum(key, defaultValue, this.UserSettingProvider, out value))
            {
                this.ReadEnum(defaultSettingKey, defaultValue, this.ApplicationSettingProvider, out value);
                // The resolved value is written back to the user settings under key. The next read
                // then finds it there and skips the application settings.
                this.WriteEnum(key, value, this.UserSettingProvider);
            }
        }

        #endregion // Enums

        #region Bool

        /// <summary>
        /// Reads the bool and looks in the application setting file if the specific setting is not found in the user setting file.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultSettingKey">The default setting key.</param>
        /// <param name="defaultValue">if set to <c>true</c> [default value].</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        protected void ReadBoolWithInheritance(string key, string defaultSettingKey, bool defaultValue, out bool value)
        {
            if (!this.ReadBoolean(key, defaultValue, this.UserSettingProvider, out value))
            {
                this.ReadBoolean(defaultSettingKey, defaultValue, this.ApplicationSettingProvider, out value);
                this.WriteBool(key, value, this.UserSettingProvider);
            }
        }

        #endregion // Bool

        #region Strings

        /// <summary>
        /// Reads the string and looks in the application setting file if the specific setting is not found in the user setting file.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultSettingKey">The default setting key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="value">The value.</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        protected void ReadStringWithInheritance(string key, string defaultSettingKey, string defaultValue, out string value)
        {
            // The user read uses an empty default rather than defaultValue. The found flag alone
            // decides whether to fall back, so a stored empty string counts as present.
            if (!this.ReadString(key, string.Empty, this.UserSettingProvider, out value))
            {
                this.ReadString(defaultSettingKey, defaultValue, this.ApplicationSettingProvider, out value);
                // The value is copied into the user settings, so later reads of key are served
                // from the user file.
                this.WriteString(key, value, this.UserSettingProvider);
            }
        }

        /// <summary>
        /// Reads the string.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="provider">The provider.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the value is in the setting file; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        protected bool ReadString(string key, string defaultValue, ISettingsProvider provider, out string value)
        {
            try
            {
                // This returns the provider's found flag. Only SettingsException is caught here,
                // and other exception types propagate to the caller.
                return provider.Load(key, defaultValue, out value);
            }
            catch (SettingsException settingsException)
            {
                // The provider's exception is kept as the inner exception. The key is formatted
                // into the message for the log.
                var exception = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringCannotReadTheSettingX, key).Dot(true) + Strings.StringUsedTheDefaultValue.Dot(), "{3e90b20c-5109-4956-887c-8f71e71843fc}", Component.GUIFramework, ErrorType.InvalidUserData, settingsException);
                Logger.Log(LoggingLevel.Error, exception);
                value = defaultValue;
                return false;
            }
        }

        /// <summary>
        /// Reads the string.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The string from the settings.</returns>
        protected string ReadString(ISettingsProvider settingsProvider, string defaultValue, [CallerMemberName]string key = null)
        {
            string value;
            this.ReadString(key, defaultValue, settingsProvider, out value);
            return value;
        }

        /// <summary>
        /// Reads an Object from the settings.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>
        /// The Object from the settings.
        /// </returns>
        protected T ReadObject<T>(ISettingsProvider settingsProvider, T defaultValue, [CallerMemberName]string key = null)
        {
            T value;
            this.ReadObject(key, defaultValue, settingsProvider, out value);
            return value;
        }

        /// <summary>
        /// Reads the Object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="provider">The provider.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the value is in the setting file; otherwise, <c>false</c>.
        /// </returns>
        protected bool ReadObject<T>(string key, T defaultValue, ISettingsProvider provider, out T value)
        {
            try
            {
                // Wrapping the default in CDATA lets it be passed through the provider as text
                // with the same shape as a stored value. With a null default the provider gets an
                // empty string instead.
                string stringValue = null;
                //The default value is serialized and wrapped in CDATA to ensure, that the current type of the value is used.
                string serializedDefaultValue = "";
                if (defaultValue != null)
                {
                    // T is passed as a known type, so the serializer handles the declared type of
                    // the setting.
                    serializedDefaultValue = SerializationHelper.Serialize(defaultValue, new List<Type> { typeof(T) });
                    serializedDefaultValue = new XCData(serializedDefaultValue).ToString();
                }
                bool found = provider.Load(key, serializedDefaultValue, out stringValue);
                if (found)
                {
                    // This strips the CDATA markers added on write, both from stored values and
                    // from the serialized default, before deserializing.
                    stringValue = stringValue.Replace("<![CDATA[", null).Replace("]]>", null);
                    // An empty result means the provider returned the empty default used for a
                    // null defaultValue. That case is reported as not found, and defaultValue
                    // (null) is returned.
                    if (stringValue.Equals(""))
                    {
                        value = defaultValue;
                        found = false;
                        return false;
                    }
                    value = SerializationHelper.Deserialize<T>(stringValue, new List<Type> { typeof(T) });
                }
                else
                {
                    value = defaultValue;
                }
                return found;
            }
            catch (Exception exception)
            {
                // Any failure, whether serialization, provider or deserialization, is logged and
                // yields defaultValue with false.
                Logger.Log(LoggingLevel.Error, exception);
                value = defaultValue;
                return false;
            }
        }

        /// <summary>
        /// Writes the string.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteString(ISettingsProvider settingsProvider, string value, [CallerMemberName]string key = null)
        {
            this.WriteString(key, value, settingsProvider);
        }

        /// <summary>
        /// Writes the Object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteObject<T>(ISettingsProvider settingsProvider, T value, [CallerMemberName]string key = null)
        {
            this.WriteObject(key, value, settingsProvider);
        }

        /// <summary>
        /// Writes the string.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="provider">The provider.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        protected void WriteString(string key, string value, ISettingsProvider provider)
        {
            try
            {
                provider.Save(key, value);
            }
            catch (SettingsException settingsException)
            {
                var exception = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringCannotSetTheValueForSettingY.Dot(), key), "{1574b9ac-6a2a-4cfd-b637-f53cef32b50e}", Component.GUIFramework, ErrorType.InvalidUserData, settingsException);
                Logger.Log(LoggingLevel.Error, exception);
            }
        }

        /// <summary>
        /// Writes the Object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="provider">The provider.</param>
        protected void WriteObject<T>(string key, T value, ISettingsProvider provider)
        {
            try
            {
                // The serialized XML is wrapped in CDATA so it is kept as text inside the settings
                // store. ReadObject strips these markers again before deserializing.
                string stringValue = new XCData(SerializationHelper.Serialize(value, new List<Type> { typeof(T) })).ToString();
                this.WriteString(key, stringValue, provider);
            }
            catch (Exception exception)
            {
                Logger.Log(LoggingLevel.Error, exception);
            }
        }

        #endregion // Strings

        #region Bool

        /// <summary>
        /// Writes the bool.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <param name="settingsProvider">The settings provider.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected void WriteBool(string key, bool value, ISettingsProvider settingsProvider)
        {
            try
            {
                // The invariant form is "True" or "False". This is the same form that ReadBoolean
                // parses back with bool.TryParse.
                string stringValue = value.ToString(CultureInfo.InvariantCulture);
                this.WriteString(key, stringValue, settingsProvider);
            }
            catch (Exception exception)
            {
                var settingsException = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringCannotSetTheValueForSettingY.Dot(), key), "{71DF3670-CDBF-449E-9C6F-AA881C921B54}", Component.GUIFramework, ErrorType.InvalidUserData, exception);
                Logger.Log(LoggingLevel.Error, settingsException);
            }
        }

        /// <summary>
        /// Writes the Boolean.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <param name="key">The key.</param>
        protected void WriteBool(ISettingsProvider settingsProvider, bool value, [CallerMemberName]string key = null)
        {
            this.WriteBool(key, value, settingsProvider);
        }

        /// <summary>
        /// Reads the Boolean.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="defaultValue">if set to <c>true</c> [default value].</param>
        /// <param name="key">The key.</param>
        /// <returns>The value from the setting</returns>
        protected bool ReadBoolean(ISettingsProvider settingsProvider, bool defaultValue, [CallerMemberName]string key = null)
        {
            bool value;
            this.ReadBoolean(key, defaultValue, settingsProvider, out value);
            return value;
        }

        /// <summary>
        /// Reads the Boolean.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="resultValue">The result value.</param>
        /// <returns>
        ///   <c>true</c> if the settings file contains the value; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected bool ReadBoolean(string key, bool defaultValue, ISettingsProvider settingsProvider, out bool resultValue)
        {
            try
            {
                string defaultString = defaultValue.ToString(CultureInfo.InvariantCulture);
                string stringResult;
                bool isValueFound = this.ReadString(key, defaultString, settingsProvider, out stringResult);

                // bool.TryParse accepts "True" or "False" in any letter case, with surrounding
                // white space. Any other text gives defaultValue and false.
                if (bool.TryParse(stringResult, out resultValue))
                {
                    return isValueFound;
                }
                resultValue = defaultValue;
                return false;
            }
            catch (Exception parseException)
            {
                var settingsException = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringCannotReadTheSettingX, key).Dot(true) + Strings.StringUsedTheDefaultValue.Dot(), "{EC58A9FE-A308-4EF1-A4F4-1221302CC29B}", Component.GUIFramework, ErrorType.InvalidUserData, parseException);
                Logger.Log(LoggingLevel.Error, settingsException);
                resultValue = defaultValue;
                return false;
            }
        }

        #endregion // Bool

        #region Colors

        /// <summary>
        /// Reads the color.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="color">The color.</param>
        /// <returns>
        ///   <c>true</c> if the value is found in the setting file; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected bool ReadColor(string key, Color defaultValue, ISettingsProvider settingsProvider, out Color color)
        {
            try
            {
                // ColorConverter writes a colour as "#AARRGGBB". For example, opaque red becomes
                // "#FFFF0000", and ReadColor converts that same form back.
                string defaultColorString = this.ColorConverter.ConvertToString(defaultValue);
                string colorString;
                bool isValueFound = this.ReadString(key, defaultColorString, settingsProvider, out colorString);
                // ConvertFromString returns null for a null string, which leads to the default
                // branch. Unparseable text throws, and the catch below returns the default
                // instead.
                object convertFromString = ColorConverter.ConvertFromString(colorString);
                if (convertFromString != null)
                {
                    color = (Color)convertFromString;
                }
                else
                {
                    color = defaultValue;
                    isValueFound = false;
                }

                return isValueFound;
            }
            catch (Exception exception)
            {
                var settingsException = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringCannotReadTheSettingX, key).Dot(true) + Strings.StringUsedTheDefaultValue.Dot(), "{ECC3D719-CF2A-4FD3-9D92-9F7546F47CB6}", Component.GUIFramework, ErrorType.InvalidUserData, exception);
                Logger.Log(LoggingLevel.Error, settingsException);
                color = defaultValue;
                return false;
            }
        }

        /// <summary>
        /// Reads the Color.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The color from the settings.</returns>
        protected Color ReadColor(ISettingsProvider settingsProvider, Color defaultValue, [CallerMemberName]string key = null)
        {
            Color color;
            this.ReadColor(key, defaultValue, settingsProvider, out color);
            return color;
        }

        /// <summary>
        /// Writes the Color.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteColor(ISettingsProvider settingsProvider, Color value, [CallerMemberName]string key = null)
        {
            this.WriteColor(key, value, settingsProvider);
        }

        /// <summary>
        /// Writes the color.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected void WriteColor(string key, Color value, ISettingsProvider settingsProvider)
        {
            try
            {
                // This uses the same converter as ReadColor, so the written text round-trips on
                // read.
                string stringValue = this.ColorConverter.ConvertToString(value);
                this.WriteString(key, stringValue, settingsProvider);
            }
            catch (Exception exception)
            {
                var settingsException = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringCannotSetTheValueForSettingY.Dot(), key), "{6A0666F7-CA8E-41F5-81C8-8C6500183683}", Component.GUIFramework, ErrorType.InvalidUserData, exception);
                Logger.Log(LoggingLevel.Error, settingsException);
            }
        }

        #endregion // Colors

        #region Doubles

        /// <summary>
        /// Reads the double.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the value is found in the settingfile; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        protected bool ReadDouble(string key, double defaultValue, ISettingsProvider settingsProvider, out double value)
        {
            try
            {
                string valueString;
                // Invariant culture is used in both directions, so the decimal point is always
                // '.'. For example, 1.5 is stored as "1.5" under every UI culture, never as "1,5".
                bool loaded = settingsProvider.Load(key, defaultValue.ToString(CultureInfo.InvariantCulture), out valueString);
                // Unparseable text throws and is caught below. The method then returns
                // defaultValue and false even if the key was found.
                value = Double.Parse(valueString, CultureInfo.InvariantCulture);
                return loaded;
            }
            catch (Exception exception)
            {
                var settingsException = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringSetting0HasAnInvalidValue.Dot(), key), "{62DD6F04-4BD2-4A16-BB3A-0D3805AF75F8}", Component.GUIFramework, ErrorType.InvalidUserData, exception);
                Logger.Log(LoggingLevel.Error, settingsException);
                value = defaultValue;
                return false;
            }
        }

        /// <summary>
        /// Reads the double.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The value from the setting</returns>
        protected double ReadDouble(ISettingsProvider settingsProvider, double defaultValue, [CallerMemberName]string key = null)
        {
            double value;
            this.ReadDouble(key, defaultValue, settingsProvider, out value);
            return value;
        }

        /// <summary>
        /// Writes the double.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteDouble(ISettingsProvider settingsProvider, double value, [CallerMemberName]string key = null)
        {
            this.WriteDouble(key, value, settingsProvider);
        }

        /// <summary>
        /// Writes the double.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected void WriteDouble(string key, double value, ISettingsProvider settingsProvider)
        {
            try
            {
                // Invariant text matches what ReadDouble parses. A double's string form reads back
                // to the same value.
                string stringValue = value.ToString(CultureInfo.InvariantCulture);
                this.WriteString(key, stringValue, settingsProvider);
            }
            catch (Exception exception)
            {
                var settingsException = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringCannotSetTheValueForSettingY.Dot(), key), "{5BC64F45-CEB9-4A0E-A3C2-D448A53520A5}", Component.GUIFramework, ErrorType.InvalidUserData, exception);
                Logger.Log(LoggingLevel.Error, settingsException);
            }
        }

        #endregion // Doubles

        #region Integer

        /// <summary>
        /// Reads the Integer.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the value is found in the settingfile; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        protected bool ReadInt(string key, int defaultValue, ISettingsProvider settingsProvider, out int value)
        {
            try
            {
                string valueString;
                // The default is formatted with the invariant culture, so a missing key parses
                // back to exactly defaultValue.
                bool loaded = settingsProvider.Load(key, defaultValue.ToString(CultureInfo.InvariantCulture), out valueString);
                // Int32.Parse throws on text that is not an integer or is out of the Int32 range,
                // for example "3000000000". The catch then returns defaultValue and false.
                value = Int32.Parse(valueString, CultureInfo.InvariantCulture);
                return loaded;
            }
            catch (Exception exception)
            {
                var settingsException = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringSetting0HasAnInvalidValue.Dot(), key), "{5531ee72-76af-4af0-92c7-84a7bdde2d83}", Component.GUIFramework, ErrorType.InvalidUserData, exception);
                Logger.Log(LoggingLevel.Error, settingsException);
                value = defaultValue;
                return false;
            }
        }

        /// <summary>
        /// Reads the Integer.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The integer from the setting.</returns>
        protected int ReadInt(ISettingsProvider settingsProvider, int defaultValue, [CallerMemberName]string key = null)
        {
            int value;
            this.ReadInt(key, defaultValue, settingsProvider, out value);
            return value;
        }

        /// <summary>
        /// Writes the Integer.
        /// </summary>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteInt(ISettingsProvider settingsProvider, int value, [CallerMemberName]string key = null)
        {
            this.WriteInt(key, value, settingsProvider);
        }

        /// <summary>
        /// Writes the int.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected void WriteInt(string key, int value, ISettingsProvider settingsProvider)
        {
            try
            {
                string stringValue = value.ToString(CultureInfo.InvariantCulture);
                this.WriteString(key, stringValue, settingsProvider);
            }
            catch (Exception exception)
            {
                var settingsException = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringCannotSetTheValueForSettingY.Dot(), key), "{9B233054-CDEF-480D-9AE2-BED0D7ABDBD2}", Component.GUIFramework, ErrorType.InvalidUserData, exception);
                Logger.Log(LoggingLevel.Error, settingsException);
            }
        }

        #endregion // Integer

        #region Enum (Generic)

        /// <summary>
        /// Reads the value of a generic Enum from the settings.
        /// </summary>
        /// <typeparam name="T">A enum value</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> if the value is found in the setting file; otherwise, <c>false</c></returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        protected bool ReadEnum<T>(string key, T defaultValue, ISettingsProvider settingsProvider, out T value)
        {
            try
            {
                string valueString;
                // Enums are stored by member name through ToString. Renaming a member makes
                // existing stored values fail Enum.Parse, and reads then fall back to
                // defaultValue.
                bool loaded = settingsProvider.Load(key, defaultValue.ToString(), out valueString);
                // Enum.Parse is case-sensitive here. It also accepts numeric text and
                // comma-separated names for flag enums. A T that is not an enum throws and is
                // handled by the catch.
                value = (T)System.Enum.Parse(typeof(T), valueString);
                return loaded;
            }
            catch (Exception exception)
            {
                var settingsException = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringSetting0HasAnInvalidValue.Dot(), key), "{42C62EC5-0B69-4FE1-BAFE-621E1FCF224F}", Component.GUIFramework, ErrorType.InvalidUserData, exception);
                Logger.Log(LoggingLevel.Error, settingsException);
                value = defaultValue;
                return false;
            }
        }

        /// <summary>
        /// Reads the specified Enum.
        /// </summary>
        /// <typeparam name="T">A Enum object</typeparam>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The value from the setting</returns>
        protected T ReadEnum<T>(ISettingsProvider settingsProvider, T defaultValue, [CallerMemberName]string key = null)
        {
            T value;
            this.ReadEnum(key, defaultValue, settingsProvider, out value);
            return value;
        }

        /// <summary>
        /// Writes the specific Enum to the settings.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteEnum<T>(ISettingsProvider settingsProvider, T value, [CallerMemberName]string key = null)
        {
            this.WriteEnum(key, value, settingsProvider);
        }

        /// <summary>
        /// Writes the enum.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected void WriteEnum<T>(string key, T value, ISettingsProvider settingsProvider)
        {
            try
            {
                // This uses the same name form that ReadEnum parses with Enum.Parse.
                string stringValue = value.ToString();
                this.WriteString(key, stringValue, settingsProvider);
            }
            catch (Exception exception)
            {
                var settingsException = new SettingsException(string.Format(CultureInfo.CurrentCulture, Strings.StringCannotSetTheValueForSettingY.Dot(), key), "{BE3D9A7D-E584-4B0E-B66A-5A09F05FE073}", Component.GUIFramework, ErrorType.InvalidUserData, exception);
                Logger.Log(LoggingLevel.Error, settingsException);
            }
        }

        #endregion // Enum (Generic)

        #endregion // ReadWrite

        #region Helper

        #region User (Shortcut)

        #region Write

        #region Enums

        /// <summary>
        /// Writes the enum to the default user settings.
        /// </summary>
        /// <typeparam name="T">The type of the enum.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteUserEnum<T>(T value, [CallerMemberName]string key = null)
        {
            // Changing is raised before the write and Changed after it. A bound view that rereads
            // the property on Changed then gets the stored value.
            RaisePropertyChanging(key);
            this.WriteEnum(this.UserSettingProvider, value, key);
            RaisePropertyChanged(key);
        }

        #endregion // Enums

        #region Bool

        /// <summary>
        /// Writes the boolean value to the user settings with the given key.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <param name="key">The key.</param>
        protected void WriteUserBool(bool value, [CallerMemberName]string key = null)
        {
            // The notifications bracket the write, so listeners see the new value when they
            // reread.
            this.RaisePropertyChanging(key);
            this.WriteBool(this.UserSettingProvider, value, key);
            this.RaisePropertyChanged(key);
        }

        #endregion // Bool

        #region Integer

        /// <summary>
        /// Writes the int value to the user settings with the given key.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteUserInt(int value, [CallerMemberName]string key = null)
        {
            this.WriteInt(this.UserSettingProvider, value, key);
        }

        #endregion // Integer

        #region Double

        /// <summary>
        /// Writes the double value to the user settings with the given key.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteUserDouble(double value, [CallerMemberName]string key = null)
        {
            this.WriteDouble(this.UserSettingProvider, value, key);
        }

        #endregion // Double

        #region String

        /// <summary>
        /// Writes the string value to the user settings with the given key.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteUserString(string value, [CallerMemberName]string key = null)
        {
            // Same ordering as the other notifying writes: changing, store, then changed.
            this.RaisePropertyChanging(key);
            this.WriteString(this.UserSettingProvider, value, key);
            this.RaisePropertyChanged(key);
        }

        #endregion // String

        #region Object

        /// <summary>
        /// Writes the user object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteUserObject<T>(T value, [CallerMemberName]string key = null)
        {
            // WriteObject logs its own failures, so the change notifications are still raised when
            // serialization fails.
            this.RaisePropertyChanging(key);
            this.WriteObject(this.UserSettingProvider, value, key);
            this.RaisePropertyChanged(key);
        }

        #endregion // Object

        #region Color

        /// <summary>
        /// Writes the color.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteUserColor(Color value, [CallerMemberName]string key = null)
        {
            this.WriteColor(this.UserSettingProvider, value, key);
        }

        #endregion // Color

        /// <summary>
        /// Writes the user list.
        /// </summary>
        /// <typeparam name="TItem">The type of the item.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        protected void WriteUserList<TItem>(List<TItem> value, [CallerMemberName]string key = null)
        {
            // Changing is raised before the try block, and Changed runs even if the write fails,
            // so both notifications are always raised as a pair.
            RaisePropertyChanging(key);

            try
            {
                // Lists are stored as serialized text with no CDATA wrapping and an empty
                // known-type list. ReadUserList deserializes with the same settings, so the two
                // must change together.
                this.WriteString(key, SerializationHelper.Serialize(value, new List<Type>()), this.UserSettingProvider);
            }
            catch (Exception exception)
            {
                this.Logger.Log(LoggingLevel.Error, exception);
            }
            RaisePropertyChanged(key);
        }

        #endregion // Write

        #region Read

        /// <summary>
        /// Reads the user object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The read object.</returns>
        protected T ReadUserObject<T>(T defaultValue, [CallerMemberName]string key = null)
        {
            return this.ReadObject(this.UserSettingProvider, defaultValue, key);
        }

        #region Enums

        /// <summary>
        /// Reads the user enum.
        /// </summary>
        /// <typeparam name="TEnum">The type of the enum.</typeparam>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The enum from the user settings.</returns>
        protected TEnum ReadUserEnum<TEnum>(TEnum defaultValue, [CallerMemberName]string key = null)
        {
            return this.ReadEnum(this.UserSettingProvider, defaultValue, key);
        }

        #endregion // Enums

        #region Bool

        /// <summary>
        /// Reads the boolean value in the user settings with the given key.
        /// </summary>
        /// <param name="defaultValue">if set to <c>true</c> [default value].</param>
        /// <param name="key">The key.</param>
        /// <returns>if set to <c>true</c> [value].</returns>
        protected bool ReadUserBool(bool defaultValue, [CallerMemberName]string key = null)
        {
            return this.ReadBoolean(this.UserSettingProvider, defaultValue, key);
        }

        #endregion // Bool

        #region Integer

        /// <summary>
        /// Reads the int value in the user settings with the given key.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The value from the settings.</returns>
        protected int ReadUserInt(int defaultValue, [CallerMemberName]string key = null)
        {
            return this.ReadInt(this.UserSettingProvider, defaultValue, key);
        }

        #endregion // Integer

        #region Double

        /// <summary>
        /// Reads the double value in the user settings with the given key.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The value from the settings.</returns>
        protected double ReadUserDouble(double defaultValue, [CallerMemberName]string key = null)
        {
            return this.ReadDouble(this.UserSettingProvider, defaultValue, key);
        }

        #endregion // Double

        #region String

        /// <summary>
        /// Reads the string in the user settings with the given key.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The value from the settings.</returns>
        protected string ReadUserString(string defaultValue, [CallerMemberName]string key = null)
        {
            return this.ReadString(this.UserSettingProvider, defaultValue, key);
        }

        #endregion // String

        #region Color

        /// <summary>
        /// Reads the color.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The value from the settings.</returns>
        protected Color ReadUserColor(Color defaultValue, [CallerMemberName]string key = null)
        {
            return this.ReadColor(this.UserSettingProvider, defaultValue, key);
        }

        #endregion // Color

        /// <summary>
        /// Reads the user list.
        /// </summary>
        /// <typeparam name="TItem">The type of the item.</typeparam>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The list from the user settings.</returns>
        protected List<TItem> ReadUserList<TItem>(List<TItem> defaultValue, [CallerMemberName]string key = null)
        {
            try
            {
                string serializedList;
                // An empty default is used so that a missing key shows up as empty text.
                this.ReadString(key, string.Empty, this.UserSettingProvider, out serializedList);
                // A missing or blank value returns defaultValue.
                if (string.IsNullOrWhiteSpace(serializedList))
                {
                    return defaultValue;
                }
                // A null result from deserialization falls back to defaultValue. A deserialization
                // exception is caught below and also returns defaultValue.
                return SerializationHelper.Deserialize<List<TItem>>(serializedList, new List<Type>()) ?? defaultValue;
            }
            catch (Exception exception)
            {
                this.Logger.Log(LoggingLevel.Error, exception);
                return defaultValue;
            }
        }

        #endregion // Read

        #endregion // User (Shortcut)

        #endregion // Helper

        #endregion // Manual

        #endregion // Protected Methods

        #endregion // Methods
    }
}
