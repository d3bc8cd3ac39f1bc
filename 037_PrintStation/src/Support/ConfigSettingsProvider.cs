using System;
using System.IO;
using System.Collections.Specialized;
using System.Configuration;
using System.Xml;

namespace PrintStation.Support
{
    //Implements a provider to read and write configuration files of the form:
    //  %ProgramData%\<ApplicationName>\Settings.config
    //  %AppData%\<ApplicationName>\Settings.config
    class ConfigSettingsProvider : SettingsProvider
    {
        #region Constants

        /// <summary>
        /// Both the all-users and per-user files share this name and root element; only the folder
        /// differs.
        /// </summary>
        private const string FileName = "Settings.config";
        private const string RootNode = "Settings";

        #endregion

        #region XML Support

        XmlDocument _applicationSettings;
        XmlDocument _userSettings;

        #endregion

        #region Local Variables

        private string _allUsersAppDataPath;
        private string _thisUserAppDataPath;
        /// <summary>
        /// This default is read by the constructor before anything can assign ApplicationName, so
        /// the file paths always use it even if ApplicationName is changed later.
        /// </summary>
        private string _applicationName = @"Seagull\Print Station";

        #endregion

        #region Construction

        /// <summary>
        /// Both documents are loaded once here; later reads come from memory, so changes made to
        /// the files by other processes are not seen until a new provider is created.
        /// </summary>
        public ConfigSettingsProvider()
        {
            //Determine folder names
            _allUsersAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ApplicationName + @"\" + FileName);
            _thisUserAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ApplicationName + @"\" + FileName);

            //Load all users
            _applicationSettings = LoadOrCreateSettingsDocument(_allUsersAppDataPath);

            //Load this user
            _userSettings = LoadOrCreateSettingsDocument(_thisUserAppDataPath);
        }

        #endregion

        #region SettingsProvider

        public override void Initialize(string name, NameValueCollection config)
        {
            // The name argument is ignored and ApplicationName is used instead as the provider
            // name.
            base.Initialize(this.ApplicationName, config);
        }

        public override string ApplicationName
        {
            get
            {
                return _applicationName;
            }
            set
            {
                _applicationName = value;
            }
        }

        //Loads or creates the XML document
        private XmlDocument LoadOrCreateSettingsDocument(string location)
        {
            //Setup
            var doc = new XmlDocument();
            // With no resolver, external DTDs and entities in the settings files are not fetched
            // while loading.
            doc.XmlResolver = null;

            //Load the file
            if (File.Exists(location))
            {
                //Load the document from disk
                doc.Load(location);
            }
            else
            {
                //Create folder
                try
                {
                    //Create folder
                    var folder = Path.GetDirectoryName(location);
                    // A failure to create the folder or file is swallowed, and the in-memory
                    // document is returned anyway, always with a root node.
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    //Write the file header
                    XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", String.Empty);
                    _ = doc.AppendChild(dec);

                    //Now create the root node
                    XmlNode root = doc.CreateNode(XmlNodeType.Element, RootNode, "");
                    // The root node must exist, since SetPropertyValues appends new settings under
                    // it.
                    _ = doc.AppendChild(root);

                    //Write to disk
                    doc.Save(location);
                }
                catch
                {
                    //Keep a usable in-memory document
                    if (doc.DocumentElement == null)
                    {
                        _ = doc.AppendChild(doc.CreateElement(RootNode));
                    }
                }
            }

            //Exit
            return doc;
        }

        //Gets the values of the specified group.
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection settingsCollection)
        {
            //Init
            var values = new SettingsPropertyValueCollection();

            //Read from field or from disk
            foreach (SettingsProperty setting in settingsCollection)
            {
                //Init
                SettingsPropertyValue value = new SettingsPropertyValue(setting);
                // Values read from disk start clean, so they are not written back unless changed.
                value.IsDirty = false;

                //Load from XML
                XmlNode configNode = null;
                // The setting name is used directly in an XPath query, so names must be valid XML
                // element names.
                if (IsUserSetting(setting))
                {
                    //User scope
                    configNode = _userSettings.SelectSingleNode(RootNode + "/" + setting.Name);
                }
                else
                {
                    //All users
                    configNode = _applicationSettings.SelectSingleNode(RootNode + "/" + setting.Name);
                }

                //Apply value
                if (configNode != null)
                {
                    //Use previously saved setting
                    value.SerializedValue = configNode.InnerText;
                }
                else
                {
                    //Use default value
                    value.SerializedValue = setting.DefaultValue;
                }

                //Add to collection
                values.Add(value);
            }

            //Exit
            return values;
        }

        //Determines if a property is a user or applications setting
        private bool IsUserSetting(SettingsProperty setting)
        {
            //Init
            bool isUserSetting = setting.Attributes[typeof(UserScopedSettingAttribute)] is UserScopedSettingAttribute;
            // Exactly one scope attribute is required; having both or neither throws
            // ConfigurationErrorsException, on both reads and writes.
            bool isApplicationSetting = setting.Attributes[typeof(ApplicationScopedSettingAttribute)] is ApplicationScopedSettingAttribute;

            if (isUserSetting == true)
            {
                if (isApplicationSetting == true)
                {
                    throw new ConfigurationErrorsException("Both Scope Attributes");
                }
            }

            if ((isUserSetting == false) && (isApplicationSetting == false))
            {
                throw new ConfigurationErrorsException("No Scope Attributes");
            }

            return isUserSetting;
        }

        //Sets the values of the specified group of property settings.
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection settingsCollection)
        {
            //Init
            bool isUserDirty = false;
            bool isApplicationDirty = false;
            // Only dirty values are written, and each is routed to the file that matches its
            // scope.
            XmlDocument settingsFile = null;

            //Update XML
            foreach (SettingsPropertyValue value in settingsCollection)
            {
                if (value.IsDirty == true)
                {
                    //Init
                    XmlNode settingNode = null;
                    if (IsUserSetting(value.Property))
                    {
                        //Load user file
                        settingsFile = _userSettings;
                        isUserDirty = true;
                    }
                    else
                    {
                        //Load all users file
                        settingsFile = _applicationSettings;
                        isApplicationDirty = true;
                    }

                    //Load the setting from XML (or create it)
                    settingNode = settingsFile.SelectSingleNode(RootNode + "/" + value.Name);
                    if (settingNode == null)
                    {
                        //Create a new node
                        settingNode = settingsFile.CreateElement(value.Name);
                        // New nodes go under the root element, which a created document always
                        // has.
                        settingsFile.SelectSingleNode(RootNode).AppendChild(settingNode);
                    }

                    //Update setting
                    settingNode.InnerText = Convert.ToString(value.SerializedValue);
                }
            }

            //Write to disk
            Exception saveError = null;
            try
            {
                //Update current user properties
                if (isUserDirty)
                {
                    //Save
                    _userSettings.Save(_thisUserAppDataPath);
                }
            }
            catch (Exception ex)
            {
                saveError = ex;
            }

            // The two files are saved independently, so a failed per-user save still lets the
            // all-users save run; the first save error is then thrown to Save's caller, and the
            // in-memory values stay changed.
            try
            {
                //Update all users properties
                if (isApplicationDirty)
                {
                    //Save
                    _applicationSettings.Save(_allUsersAppDataPath);
                }
            }
            catch (Exception ex)
            {
                if (saveError == null)
                    saveError = ex;
            }
            if (saveError != null)
                throw new ConfigurationErrorsException(saveError.Message, saveError);
        }

        #endregion
    }
}
