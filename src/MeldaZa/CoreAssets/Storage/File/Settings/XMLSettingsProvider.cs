using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Storage.Settings;
using Alphaleonis.Win32.Filesystem;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;

namespace MeldaZa.CoreAssets.Storage.File.Settings
{
    /// <summary>
    /// Defines an <see cref="XMLSettingsProvider"/>
    /// Allows to save and load application settings from an XML file.
    /// </summary>
    public sealed class XMLSettingsProvider : ISettingsProvider, IXmlSettingsProvider
    {
        #region fields

        /// <summary>
        /// Serialized text of the last successful Flush, used to tell whether a flush changed
        /// anything.
        /// </summary>
        private string lastContents = null;
        private const string ConstManifestXsdEmbeddedResourcePath = @"MeldaZa.CoreAssets.Storage.File.Settings._XML_Schemes.SettingsXmlSchema.xsd";
        private const string ConstRootNodeName = "Settings";
        private const string ConstSettingNodeName = "Setting";
        private const string ConstKeyAttributeName = "Key";
        private const string ConstValueNodeName = "Value";

        private readonly ICacheProvider cacheProvider;
        private readonly string fileName;
        private readonly bool readOnly;

        private XDocument xmlData;

        #endregion

        #region properties

        /// <summary>
        /// Indicates whether or not the settings will be flushed to disk when items are saved.
        /// </summary>
        public bool AutoFlush { get; set; } = true;

        #endregion

        #region constructors

        /// <summary>
        /// Creates an instance of the provider using the data located at the specified path.
        /// </summary>
        /// <param name="settingFilePath">The path to the settings file.</param>
        /// <param name="cacheProvider">The <see cref="ICacheProvider"/> instance to use for caching settings.</param>
        public XMLSettingsProvider(string settingFilePath, ICacheProvider cacheProvider)
        {
            ValidationHelper.IsNotNullOrEmptyOrWhiteSpace(settingFilePath, "settingFilePath", Infrastructure.Exceptions.Component.StorageFile, "{41042D19-1639-40EB-B4FB-2699E6DB35D7}");
            ValidationHelper.IsNotNull(cacheProvider, "cacheProvider", Infrastructure.Exceptions.Component.StorageFile, "{70BC975D-78B2-4C53-A08B-3980BC15696B}");

            fileName = settingFilePath;
            readOnly = false;
            this.cacheProvider = cacheProvider;
            try
            {
                // Order matters. The file must load, or be created, before the schema check, and
                // duplicate keys are checked only once the schema has passed.
                MyLoadFile();

                MyValidateXsd(xmlData);

                MyValidateDuplicateSettingsKeys(xmlData);
            }
            catch (XmlException ex)
            {
                // The three catches map parse errors and data errors to InvalidUserData and
                // everything else to Unexpected, all with the same message.
                throw new SettingsException(Localizer.Strings.StringTheSettingsRaisedAnException.Dot(), "{79E1AA0A-51CA-455E-9818-1BC931EC4C67}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ex);
            }
            catch (XmlDataException ex)
            {
                throw new SettingsException(Localizer.Strings.StringTheSettingsRaisedAnException.Dot(), "{849DD0EA-FB4D-4318-A000-7D0B267ECD0B}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ex);
            }
            catch (Exception ex)
            {
                throw new SettingsException(Localizer.Strings.StringTheSettingsRaisedAnException.Dot(), "{4013E925-3789-44D5-928A-6690D7AC29DC}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.Unexpected, ex);
            }
        }

        /// <summary>
        /// Creates an instance of the provider using the data located at the specified xml data.
        /// </summary>
        /// <param name="xmlData">The provided xml data.</param>
        /// <param name="cacheProvider">The <see cref="ICacheProvider"/> instance to use for caching settings.</param>
        public XMLSettingsProvider(XDocument xmlData, ICacheProvider cacheProvider)
        {
            ValidationHelper.IsNotNull(xmlData, "xmlData", Infrastructure.Exceptions.Component.StorageFile, "{4E11A4FE-22E1-4779-AFC1-386A3CE46F6B}");
            ValidationHelper.IsNotNull(cacheProvider, "cacheProvider", Infrastructure.Exceptions.Component.StorageFile, "{C68B0CA4-1BFD-4A63-B092-164DB5E1968F}");

            // Keeps the caller's instance, not a copy. Defaults added by Load and values written
            // by Save change that same document, but Flush never writes it to disk.
            this.xmlData = xmlData;
            readOnly = true;
            this.cacheProvider = cacheProvider;

            try
            {
                MyValidateXsd(this.xmlData);

                MyValidateDuplicateSettingsKeys(this.xmlData);
            }
            catch (XmlException ex)
            {
                throw new SettingsException(Localizer.Strings.StringTheProvidedSettingsFileIsNotAValidXMLFile.Dot(), "{79E1AA0A-51CA-455E-9818-1BC931EC4C67}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ex);
            }
            catch (XmlDataException ex)
            {
                throw new SettingsException(Localizer.Strings.StringTheProvidedSettingsDoesNotContainValidSettingsData.Dot(), "{AFC09F7F-8917-4FC8-AB0A-2AD1ACBDD0BE}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ex);
            }
            catch (SettingsException ex)
            {
                // Catches the duplicate-key failure, which is thrown as a SettingsException rather
                // than an XmlDataException.
                throw new SettingsException(Localizer.Strings.StringTheProvidedSettingsDoesNotContainValidSettingsData.Dot(), "{3A39FF41-193F-49C1-92AE-567F61BB08D0}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ex);
            }
            catch (Exception ex)
            {
                throw new SettingsException(Localizer.Strings.StringAnUnexpectedErrorOccurredWhileReadingTheSettingsFile.Dot(), "{0319AF21-9F39-4F66-9F41-309C4B1C3464}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.Unexpected, ex);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Callback for validation errors while reading the Xsd.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Xml.Schema.ValidationEventArgs"/> instance containing the event data.</param>
        private static void MyXsdValidationErrorEventHandler(object sender, ValidationEventArgs e)
        {
            // Runs while the embedded schema itself is being read, not while a settings document
            // is validated. Throwing here aborts XmlSchema.Read.
            throw new XmlDataException(Localizer.Strings.StringAnErrorOccurredWhileReadingTheSettingsXsdSchema.Dot() + e.Message, "{6D942B95-80D5-4793-8F64-5E56709F8AC8}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidMethodParameter, ErrorNumber.InvalidManifestXsdSchema);
        }

        /// <summary>
        /// Validates duplicates settings keys in the XML document
        /// Will throw an <see cref="SettingsException"/> with the error number <see cref="ErrorNumber.SettingKeysDuplicates"/> if there is a duplicate key
        /// </summary>
        /// <param name="settingsDocument">The XML document containing the settings.</param>
        private static void MyValidateDuplicateSettingsKeys(XDocument settingsDocument)
        {
            if (settingsDocument.Root != null)
            {
                // Searches at every depth, while MyFindXSetting looks only at direct children of
                // the root. Keys are grouped by exact, case-sensitive text, and Setting elements
                // without a Key attribute are ignored. Two Setting elements with Key="A" fail with
                // key A occurring 2 times.
                var keysGroup = from element in settingsDocument.Root.Descendants(ConstSettingNodeName)
                                where element.Attribute(ConstKeyAttributeName) != null
                                group element by element.Attribute(ConstKeyAttributeName).Value into keyGroup
                                select keyGroup;

                foreach (var keyGroup in keysGroup)
                {
                    if ((from setting in keyGroup select setting).Count() > 1)
                    {
                        throw new SettingsException(string.Format(CultureInfo.InvariantCulture, Localizer.Strings.StringDuplicatedSettingKeysFoundId0Occurred1Times.Dot(), keyGroup.Key, (from setting in keyGroup select setting).Count()), "{281BABD0-4D78-49A6-AE04-F20D16F9A8C8}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ErrorNumber.SettingKeysDuplicates);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the setting with <paramref name="key"/> inside the <paramref name="parentSection"/>.
        /// </summary>
        /// <param name="parentSection">The parent section.</param>
        /// <param name="key">The key.</param>
        /// <returns>The XML element containing the setting content.</returns>
        private static XElement MyFindXSetting(XElement parentSection, string key)
        {
            // Only direct children of parentSection are searched. The first match wins, although
            // the duplicate-key check should leave at most one.
            return parentSection.Elements(ConstSettingNodeName).Where(element => element.Attribute(ConstKeyAttributeName) != null && element.Attribute(ConstKeyAttributeName).Value == key).FirstOrDefault();
        }

        /// <summary>
        /// Updates the XML element setting.
        /// </summary>
        /// <param name="setting">The XML element setting.</param>
        /// <param name="key">The key.</param>
        /// <param name="settingValue">The setting value.</param>
        private static void MyUpdateXElementSetting(XElement setting, string key, string settingValue)
        {
            // The element was found by this same key, so this sets it to its current value.
            setting.SetAttributeValue(ConstKeyAttributeName, key);

            var value = setting.Element(ConstValueNodeName);

            // With no Value child, only the Key attribute is rewritten and no value is stored in
            // the document.
            if (value != null)
            {
                // Stored as CDATA so markup characters in values are kept without escaping. A null
                // settingValue makes XCData throw, which Save reports as a SettingsException.
                value.ReplaceNodes(new XCData(settingValue));
            }
        }

        /// <summary>
        /// Gets a setting from XML element
        /// Setting value is empty when not found.
        /// </summary>
        /// <param name="setting">XML element containing setting content.</param>
        /// <param name="value">The xml element content.</param>
        /// <returns>True if successful, False otherwise.</returns>
        private static bool GetSettingsValue(XElement setting, out string value)
        {
            value = string.Empty;
            var v = setting.Element(ConstValueNodeName);
            if (v != null)
            {
                // XElement.Value joins all descendant text, CDATA included, so an empty Value
                // element yields an empty string and true.
                value = v.Value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a setting from XElement.
        /// Setting value will get <paramref name="defaultValue"/> when not found.
        /// </summary>
        /// <param name="setting">The XML document containing setting content.</param>
        /// <param name="defaultValue">A default value to return if the setting was not found.</param>
        /// <param name="value">The setting.</param>
        /// <returns>True if the setting was found and loaded successfully, False otherwise.</returns>
        private static bool MyGetSettingFromXElement(XElement setting, string defaultValue, out string value)
        {
            value = string.Empty;
            var v = setting.Element(ConstValueNodeName);

            if (v != null)
            {
                value = v.Value;
                return true;
            }

            // The default goes back to the caller only. It is not written into the document.
            value = defaultValue;
            return false;
        }

        #endregion

        /// <summary>
        /// Retrieves a setting that was stored with the specified key.
        /// </summary>
        /// <param name="key">The key that was used to store the setting value.</param>
        /// <param name="defaultValue">The default value to return if the setting could not be found.</param>
        /// <param name="value">Will contain setting content returned. Will get the defaultValue if key not found</param>
        /// <returns>True if key exists and value was successfully retrieved, False otherwise.</returns>
        public bool Load(string key, string defaultValue, out string value)
        {
            ValidationHelper.IsNotNullOrEmptyOrWhiteSpace(key, "key", Infrastructure.Exceptions.Component.StorageFile, "{A1F9BAA7-3A2B-419A-A58A-52C78BBCD283}");

            // Null becomes empty because a missing key stores the default inside an XCData node,
            // and XCData does not accept null.
            if (string.IsNullOrEmpty(defaultValue))
            {
                defaultValue = string.Empty;
            }

            value = string.Empty;
            bool valueExists = false;
            try
            {
                // The cache is checked before the document. A cached value wins even when the
                // document holds something else for the key.
                if (cacheProvider.HasKey(key))
                {
                    value = cacheProvider.GetSetting(key);
                    valueExists = true;
                }
                else
                {
                    // On a miss, MyGetSetting appends a Setting holding the default and returns
                    // false. The default is then cached, so every later Load of the same key
                    // returns true with that default.
                    valueExists = MyGetSetting(key, defaultValue, out value);
                    cacheProvider.SetSetting(key, value);
                }
                return valueExists;
            }
            catch (XmlDataException ex)
            {
                throw new SettingsException(Localizer.Strings.StringTheSettingsRaisedAnException.Dot(), "{FEF6F5DA-0373-4FDD-8E2E-68A4FC19C2BC}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ex);
            }
            catch (Exception ex)
            {
                throw new SettingsException(Localizer.Strings.StringTheSettingsRaisedAnException.Dot(), "{558C3894-8BA7-4163-92D3-57BD7E326438}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.Unexpected, ex);
            }
        }

        /// <summary>
        /// Stores the specified value with the specified key.  If the key already exists then it's value is updated to this new value.
        /// </summary>
        /// <param name="key">The setting's key.</param>
        /// <param name="setting">The setting's value.</param>
        public void Save(string key, string setting)
        {
            ValidationHelper.IsNotNullOrEmptyOrWhiteSpace(key, "key", Infrastructure.Exceptions.Component.StorageFile, "{1D1A5E64-AC13-43AB-937E-53D468416F00}");

            try
            {
                var current = MyFindXSetting(xmlData.Root, key);
                if (current == null)
                {
                    // Creating the element already runs the auto-flush, so this branch does not
                    // call RunAutoFlush again.
                    MyCreateXElementSetting(xmlData.Root, key, setting);
                    cacheProvider.SetSetting(key, setting);
                }
                else
                {
                    // Skips the write, the cache update and the flush when the stored text already
                    // equals the new value (ordinal, case-sensitive). A missing Value child always
                    // counts as a change.
                    if (!GetSettingsValue(current, out string settingValue) || (!string.Equals(settingValue, setting)))
                    {
                        MyUpdateXElementSetting(current, key, setting);
                        cacheProvider.SetSetting(key, setting);

                        RunAutoFlush();
                    }
                }
            }
            catch (XmlDataException ex)
            {
                throw new SettingsException(Localizer.Strings.StringTheSettingsRaisedAnException.Dot(), "{69BC5C94-48CC-4D46-853F-781B73A73884}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ex);
            }
            catch (Exception ex)
            {
                throw new SettingsException(Localizer.Strings.StringTheSettingsRaisedAnException.Dot(), "{ED196413-3B7E-4401-93B6-70879177070A}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.Unexpected, ex);
            }
        }

        /// <summary>
        /// Flushes all settings to disk.
        /// </summary>
        /// <returns>
        /// True of settings are changed during flush, False if no changes was applied to settings file.
        /// </returns>
        public bool Flush()
        {
            if (readOnly)
            {
                // The read-only mode never writes, and edits stay in memory.
                return false;
            }

            try
            {
                var newContents = this.xmlData.ToString();
                this.xmlData.Save(this.fileName);
                // Compares serialized snapshots, not the file on disk. lastContents starts null,
                // so the first Flush always reports a change. A second Flush with nothing edited
                // in between returns false, yet the file is still rewritten.
                var result = lastContents != newContents;
                // Updated only after Save succeeds, so a failed write keeps the previous snapshot
                // and the next successful Flush reports the change.
                this.lastContents = newContents;
                return result;
            }
            catch (Exception ex)
            {
                throw new SettingsException(Localizer.Strings.StringFailedToSaveTheSettingsFIle.Dot(), "{9cfe3a27-f3a1-4994-ba4a-790176f44121}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.Unexpected, ErrorNumber.SettingsFileSaveFail, ex);
            }
        }

        /// <summary>
        /// Initialize the settings.  Will create the settings file if it doesn't exist
        /// </summary>
        private void MyLoadFile()
        {
            if (Alphaleonis.Win32.Filesystem.File.Exists(this.fileName))
            {
                try
                {
                    this.xmlData = XDocument.Load(this.fileName);

                    // A root named other than Settings is rejected here. The catch below rewraps
                    // this exception, so every load failure surfaces as an XmlDataException with
                    // InvalidSettingsFile.
                    if (this.xmlData.Root == null || this.xmlData.Root.Name != ConstRootNodeName)
                    {
                        throw new XmlDataException(Localizer.Strings.StringTheProvidedSettingsFileIsNotAValidXMLFile.Dot(), "{db431a7b-cdd5-402b-a6a4-335804f8357b}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ErrorNumber.InvalidSettingsFile);
                    }
                }
                catch (Exception ex)
                {
                    throw new XmlDataException(Localizer.Strings.StringAnUnexpectedErrorOccurredWhileReadingTheSettingsFile.Dot(), "{4ced4ab2-a5eb-4de9-9451-18adc163749b}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ErrorNumber.InvalidSettingsFile, ex);
                }
            }
            else
            {
                this.xmlData = new XDocument();
                this.xmlData.Add(new XElement(ConstRootNodeName));
                // Called directly rather than through RunAutoFlush, so a missing file is created
                // even when AutoFlush is false. It also seeds lastContents, so a later Flush with
                // no edits returns false.
                this.Flush();
            }
        }

        private bool MyGetSetting(string key, string defaultValue, out string value)
        {
            value = string.Empty;
            bool valueExists = false;

            var setting = MyFindXSetting(this.xmlData.Root, key);
            if (setting != null)
            {
                valueExists = MyGetSettingFromXElement(setting, defaultValue, out value);
            }
            else
            {
                MyCreateXElementSetting(this.xmlData.Root, key, defaultValue);
                value = defaultValue;
                valueExists = false;
            }

            return valueExists;
        }

        /// <summary>
        /// Creates a new XML element setting from parent element.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The setting default value.</param>
        /// <returns>Creates the XML element setting.</returns>
        private XElement MyCreateXElementSetting(XElement parent, string key, string defaultValue)
        {
            XElement setting = new XElement(ConstSettingNodeName);
            setting.Add(new XAttribute(ConstKeyAttributeName, key));
            setting.Add(new XElement(ConstValueNodeName, new XCData(defaultValue)));
            parent.Add(setting);

            // Every new element triggers a flush when AutoFlush is set, including defaults added
            // by Load.
            RunAutoFlush();

            return setting;
        }

        private void RunAutoFlush()
        {
            if (AutoFlush)
            {
                this.Flush();
            }
        }

        private void MyValidateXsd(XDocument settingsDocument)
        {
            var schemaSet = MyGetXmlSchema();

            var validator = new XmlValidator();
            // Validates the serialized text, not the XDocument. Any non-blank ErrorMessage counts
            // as failure.
            validator.Validate(schemaSet, settingsDocument.ToString());
            if (!string.IsNullOrWhiteSpace(validator.ErrorMessage))
            {
                throw new XmlDataException(Localizer.Strings.StringAnErrorOccurredWhileValidatingTheSettings.Dot() + validator.ErrorMessage, "{70141abe-4744-418a-84d0-76134b8c72a7}", Infrastructure.Exceptions.Component.StorageFile, Infrastructure.Exceptions.ErrorType.InvalidUserData, ErrorNumber.InvalidSettingsFile);
            }
        }

        private XmlSchema MyGetXmlSchema()
        {
            Stream schemaStream = null;

            try
            {
                schemaStream = GetType().Assembly.GetManifestResourceStream(ConstManifestXsdEmbeddedResourcePath);

                // Null when the resource name does not match the name embedded in this assembly.
                if (schemaStream == null)
                {
                    throw new InvalidOperationException(Localizer.Strings.StringEmbeddedResourceXCouldNotHaveBeenFound.FormatText(ConstManifestXsdEmbeddedResourcePath).Dot());
                }

                // XmlSchema.Read consumes the whole stream before returning, so closing it in the
                // finally block afterwards is fine.
                return XmlSchema.Read(schemaStream, MyXsdValidationErrorEventHandler);
            }
            finally
            {
                if (schemaStream != null)
                {
                    schemaStream.Close();
                }
            }
        }
    }
}
