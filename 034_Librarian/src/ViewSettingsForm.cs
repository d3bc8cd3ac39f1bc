/*
 * Lets the user pick how user names are displayed, whether and how often data is polled, and the
 * interface language. The constructor builds the language list before the form is shown, keeping
 * only languages with both an installed Windows culture and a resource dll. On Load the user-name
 * options are filled, the saved language is read from the machine registry into _currentCulture,
 * and the controls are set from GeneralSettings. On OK the general settings are saved; if the
 * chosen language differs from _currentCulture, a restart notice is shown and the new selector is
 * written to the registry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Seagull.Librarian.Core;
using Microsoft.Win32;


namespace Librarian
{
    public partial class ViewSettingsForm : Form
    {
        /// <summary>
        /// Registry subkey under HKEY_LOCAL_MACHINE where the "Language" value is read on Load and
        /// written on OK.
        /// </summary>
        public static readonly string SeagullCommonArea = @"Software\Seagull Scientific\Common\Preferences";

        /// <summary>
        /// Culture selector read from the registry in ViewSettingsForm_Load; IsCultureChanged
        /// compares the combo's selection with it, so Load must run before OK is handled.
        /// </summary>
        string _currentCulture;

        /// <summary>
        /// Item bound to the language combo; the constructor sets DisplayMember and ValueMember to
        /// the property names "Name" and "CultureSelector", so those names must stay in step.
        /// </summary>
        class LanguageSelection
        {
            private string _name;
            private string _cultureSelector;

            public LanguageSelection(string name, string cultureSelector)
            {
                _name = name;
                _cultureSelector = cultureSelector;
            }

            public string Name
            {
                get
                {
                    return _name;
                }
            }

            public string CultureSelector
            {
                get
                {
                    return _cultureSelector;
                }
            }
        }

        /// <summary>
        /// The first entry is always the Windows-default choice with an empty selector; the others
        /// are only languages that AddLanguage accepted.
        /// </summary>
        List<LanguageSelection> _languages = new List<LanguageSelection>();

        public ViewSettingsForm()
        {
            InitializeComponent();
            string systemDefault = Properties.Resources.useWindowsSetting;
            // Added directly instead of through AddLanguage, because Substring(0, 2) on an empty
            // selector would throw.
            _languages.Add(new LanguageSelection(systemDefault, ""));
            AddLanguage("Česky", "cs-CZ");
            AddLanguage("Dansk", "da-DK");
            AddLanguage("Deutsch", "de-DE");
            AddLanguage("English", "en-US");
            AddLanguage("Español", "es-ES");
            AddLanguage("Français", "fr-FR");
            AddLanguage("Italiano", "it-IT");
            AddLanguage("Magyar", "hu-HU");
            AddLanguage("Nederlands", "nl-NL");
            AddLanguage("Norsk", "nb-NO");
            AddLanguage("Polski", "pl-PL");
            AddLanguage("Português (Brasil)", "pt-BR");
            AddLanguage("Português (Portugal)", "pt-PT");
            AddLanguage("Suomi", "fi-FI");
            AddLanguage("Svenska", "sv-SE");
            AddLanguage("Türkçe", "tr-TR");
            AddLanguage("Ελληνικά", "el-GR");
            AddLanguage("Русский", "ru-RU");
            AddLanguage("ภาษาไทย", "th-TH");
            AddLanguage("한글", "ko-KR");
            AddLanguage("日本語", "ja-JP");
            AddLanguage("简体中文", "zh-CN");
            AddLanguage("繁體中文", "zh-TW");

            // Bound only after the list is complete; List<T> raises no change notifications, so
            // later additions would not appear in the combo.
            comboBoxRegionalLanguage.DataSource = _languages;
            comboBoxRegionalLanguage.DisplayMember = "Name";
            comboBoxRegionalLanguage.ValueMember = "CultureSelector";
        }

        /// <summary>
        /// Adds a supported language entry to the supported language list, provided that
        /// a resource dll exists for this language.
        /// 
        /// For example "AddLanguage("日本語", "ja-JP");
        /// The display name for Japanese language is 日本語 and requires a resource dll
        /// named Librarian.resources.dll in the ja-JP or ja subfolder of the installation folder.
        ///
        /// Note: The language is only added if an installed Windows culture shares its
        /// two-character language name.
        /// </summary>
        /// <param name="languageName">Display name.</param>
        /// <param name="languageSelector">Culture language selector (ex: "ja-JP").</param>
        private void AddLanguage(string languageName, string languageSelector)
        {
            // supported means a resource dll was found (or the language is English); exists means
            // an installed culture shares the two-letter name; the entry is added only when both
            // are true.
            bool supported = false;
            bool exists = false;

            //get the two-character language name
            string twoLetterIsoLanguageName = languageSelector.Substring(0, 2);

            //A different culture strings are used to search for installed cultures versus resources
            string resourceSearchCultureSelector = languageSelector;

            // Chinese resources are searched under the zh-CHS and zh-CHT folder names, while the
            // installed-culture check still uses the two-letter "zh".
            switch (languageSelector)
            {
                case "zh-CN":
                    resourceSearchCultureSelector = "zh-CHS";
                    break;
                case "zh-TW":
                    resourceSearchCultureSelector = "zh-CHT";
                    break;
                default:
                    break;
            }

            //check to see if an installed culture uses the two-character name
            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
            // Only the two-letter name is compared, so "pt-BR" and "pt-PT" both pass if any
            // Portuguese culture is installed; the loop stops at the first match.
            foreach (CultureInfo culture in cultures)
            {
                if (culture.TwoLetterISOLanguageName == twoLetterIsoLanguageName)
                {
                    exists = true;
                    break;
                }
            }

            //check to see if the resource dll exists in the installation
            if (twoLetterIsoLanguageName == "en")
                supported = true;
            else
            {
                // Resource folders are resolved relative to the directory of the executing
                // assembly.
                string binPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                
                //check to see if the resource is in the languageSelector directory
                string languageFolder = Path.Combine(binPath, resourceSearchCultureSelector);
                // First try: the full selector folder, e.g. bin\de-DE, or bin\zh-CHS for "zh-CN".
                string resourcePath = Path.Combine(languageFolder, "Librarian.resources.dll");
                if (File.Exists(resourcePath))
                    supported = true;
                else
                {
                    //check to see if the resource is in the twoLetterIsoLanguageName directory
                    languageFolder = Path.Combine(binPath, twoLetterIsoLanguageName);
                    // Second try: the neutral two-letter folder, e.g. bin\de for "de-DE".
                    resourcePath = Path.Combine(languageFolder, "Librarian.resources.dll");
                    if (File.Exists(resourcePath))
                        supported = true;
                    else
                    {
                        //Norwegian uses "no" instead of "nb". Also covers "nn"-Norwegian Nynorsk. 

                        string folderToCheck = null;
                        // Only Norwegian gets a third folder; for "nb-NO" the search order is
                        // bin\nb-NO, then bin\nb, then bin\no.
                        switch (twoLetterIsoLanguageName)
                        {
                            case "nb":
                            case "nn":
                                folderToCheck = "no";
                                break;
                            default:
                                break;
                        }

                        if (!String.IsNullOrEmpty(folderToCheck))
                        {
                            languageFolder = Path.Combine(binPath, folderToCheck);
                            resourcePath = Path.Combine(languageFolder, "Librarian.resources.dll");
                            if (File.Exists(resourcePath))
                                supported = true;
                        }
                    }
                }
            }

            // Languages failing either check are left out without notice, so the combo may hold
            // only the Windows-default entry.
            if (supported)
            {
                if (exists)
                {
                    _languages.Add(new LanguageSelection(languageName, languageSelector));
                }
            }
        }

        /// <summary>
        /// Item in the user-name combo; no DisplayMember is set there, so ToString supplies the
        /// shown text, while Style is the value saved on OK.
        /// </summary>
        class DisplayFormatSelection
        {
            private String _name;
            private GeneralSettings.DisplayStyle _style;

            public DisplayFormatSelection(string name, GeneralSettings.DisplayStyle style)
            {
                _name = name;
                _style = style;
            }

            public String Name
            {
                get { return _name; }
            }

            public GeneralSettings.DisplayStyle Style
            {
                get { return _style; }
            }

            public override string ToString()
            {
                return Name;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            GeneralSettings generalSettings = VaultManagerSettings.GeneralSettings;
            // The cast relies on a selection existing; Load sets SelectedIndex to 0, so
            // SelectedItem is not null here.
            generalSettings.UserNameStyle = ((DisplayFormatSelection)userFieldDisplayComboBox.SelectedItem).Style;

            generalSettings.DataPollingEnabled = refreshDataCheckBox.Checked;
            // The decimal is truncated to int; its range comes from the GeneralSettings limits set
            // in Load.
            generalSettings.DataPollingInterval = (int)refreshIntervalNumericUpDown.Value;

            generalSettings.Save();

            // The new language is only written to the registry, so it takes effect after a
            // restart, which the message tells the user.
            if (IsCultureChanged())
            {
                MessageBox.Show(Properties.Resources.notifyChangeRequiresRestart, Properties.Resources.restartNotifyTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    // CreateSubKey opens or creates the key; any exception from opening or writing
                    // is discarded and the dialog still closes with OK.
                    using (RegistryKey hklm = Registry.LocalMachine.CreateSubKey(SeagullCommonArea))
                    {
                        if (hklm != null)
                        {
                            // Stores the selected CultureSelector, which is "" when the
                            // Windows-default entry is chosen.
                            hklm.SetValue("Language", comboBoxRegionalLanguage.SelectedValue);
                        }
                    }
                }
                catch (System.Exception)
                {
                }

            }
            // Set here because the OK button has no DialogResult of its own in the designer.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ViewSettingsForm_Load(object sender, EventArgs e)
        {
            // Options must exist before SelectedIndex = 0, which raises SelectedIndexChanged and
            // fills the sample box.
            AddUserNameFormatOptions();

            GeneralSettings settings = VaultManagerSettings.GeneralSettings;
            userFieldDisplayComboBox.SelectedIndex = 0;

            // The value read here becomes the baseline that IsCultureChanged compares against.
            using (RegistryKey hklm = Registry.LocalMachine.OpenSubKey(SeagullCommonArea))
            {
                _currentCulture = RegistryUtility.GetString(hklm, "Language", "");
            }
            // If the stored selector matches no listed language, for example one whose dll is no
            // longer present, the index falls back to the Windows-default entry.
            comboBoxRegionalLanguage.SelectedValue = _currentCulture;
            if (comboBoxRegionalLanguage.SelectedIndex<0)
            {
                comboBoxRegionalLanguage.SelectedIndex = 0;
            }
            
            // Replaces the index-0 selection with the saved style; if that style is not listed
            // (UserPrincipalName is only added when its sample is non-empty), the first entry,
            // RealName, stays selected.
            foreach (DisplayFormatSelection selection in userFieldDisplayComboBox.Items)
            {
                if (selection.Style == settings.UserNameStyle)
                {
                    userFieldDisplayComboBox.SelectedItem = selection;
                }
            }

            // Enabled states are set directly as well, since assigning Checked its current value
            // raises no CheckedChanged.
            refreshDataCheckBox.Checked = settings.DataPollingEnabled;
            pollingIntervalLabel.Enabled = settings.DataPollingEnabled;
            refreshIntervalNumericUpDown.Enabled = settings.DataPollingEnabled;
            secondsLabel.Enabled = settings.DataPollingEnabled;

            // Range is set before Value, because NumericUpDown rejects a Value outside Minimum and
            // Maximum with an exception.
            refreshIntervalNumericUpDown.Maximum = GeneralSettings.MaximumDataPollingInterval;
            refreshIntervalNumericUpDown.Minimum = GeneralSettings.MinimumDataPollingInterval;
            refreshIntervalNumericUpDown.Value = settings.DataPollingInterval;
        }

        
        private bool IsCultureChanged()
        {
            // The "as" cast yields null for a non-string value; string inequality compares
            // contents, so re-selecting the stored language gives false.
            string selectedCulture = comboBoxRegionalLanguage.SelectedValue as string;
            if (selectedCulture!=_currentCulture)
            {
                return true;
            }
            return false;
        }
        private void AddUserNameFormatOptions()
        {
            // RealName is added first, so it is the entry index 0 selects in Load.
            userFieldDisplayComboBox.Items.Add(new DisplayFormatSelection(Properties.Resources._DisplayName, GeneralSettings.DisplayStyle.RealName));
            userFieldDisplayComboBox.Items.Add(new DisplayFormatSelection(Properties.Resources._LoginWithDomain, GeneralSettings.DisplayStyle.DomainUsername));
            userFieldDisplayComboBox.Items.Add(new DisplayFormatSelection(Properties.Resources._LoginWithoutDomain, GeneralSettings.DisplayStyle.Username));
            // The principal-name option is offered only when a sample for the current user is
            // non-empty.
            if (!String.IsNullOrEmpty(GetDisplaySample(GeneralSettings.DisplayStyle.UserPrincipalName)))
            {
                userFieldDisplayComboBox.Items.Add(new DisplayFormatSelection(Properties.Resources._UserPrincipalName, GeneralSettings.DisplayStyle.UserPrincipalName));
            }
        }

        private void userFieldDisplayComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisplayFormatSelection selection = (DisplayFormatSelection)userFieldDisplayComboBox.SelectedItem;
            // The sample shows the current user's own name in the chosen format.
            sampleTextBox.Text = GetDisplaySample(selection.Style);
        }
        

        /// <summary>
        /// Styles without a case return String.Empty.
        /// </summary>
        private string GetDisplaySample(GeneralSettings.DisplayStyle style)
        {
            String sample = String.Empty;

            switch (style)
            {
                case GeneralSettings.DisplayStyle.DomainUsername:
                    sample = Utility.GetDomainUserName();
                    break;
                case GeneralSettings.DisplayStyle.Username:
                    sample = Utility.GetUserName();
                    break;
                case GeneralSettings.DisplayStyle.RealName:
                    sample = Utility.GetDisplayName();
                    break;
                case GeneralSettings.DisplayStyle.UserPrincipalName:
                    sample = Utility.GetUserPrincipalName();
                    break;
                default:
                    break;
            }
            return sample;
        }

        /// <summary>
        /// Read live from the controls, so it reflects unsaved edits as well as saved ones.
        /// </summary>
        public bool DataPollingEnabled
        {
            get { return refreshDataCheckBox.Checked; }
        }

        public int DataPollingInterval
        {
            get { return (int)refreshIntervalNumericUpDown.Value; }
        }

        /// <summary>
        /// Keeps the interval label, spinner and seconds label enabled only while polling is
        /// checked.
        /// </summary>
        private void refreshDataCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = refreshDataCheckBox.Checked;
            pollingIntervalLabel.Enabled = enabled;
            refreshIntervalNumericUpDown.Enabled = enabled;
            secondsLabel.Enabled = enabled;
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Opens the general-options help topic, passing the main form instance along with the
            // topic file name.
            HelpUtility.ShowTopic(VaultManagerForm.Instance, "GeneralOptionsDialog.html");
        }
    }
}
