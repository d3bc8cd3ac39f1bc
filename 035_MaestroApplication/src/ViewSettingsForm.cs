/*
 * Shows a modal settings dialog for the jobs count, the events limit, the local-printers filter
 * and the interface language, and can clear stored message answers. The constructor builds the
 * language list, keeping a language only when an installed culture and a resource assembly for it
 * are found. On load, LoadSettings reads the registry into private fields, which are then copied
 * into the controls. OK writes them back, refreshes the printer and job panes if the printer
 * filter changed, and asks for a restart when the language differs from the value loaded earlier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Maestro.Application.Events;
using Maestro.Application.Properties;
using Microsoft.Win32;

namespace Maestro.Application
{
	/// <summary>
	/// Provides a form for setting various runtime behaviors.
	/// </summary>
	public class ViewSettingsForm : Form
	{
		#region LanguageSelection Class

		/// <summary>
		/// The combo box binds to these properties by name (DisplayMember "Name", ValueMember
		/// "CultureSelector"), so renaming either property breaks the binding.
		/// </summary>
		private class LanguageSelection
		{
			// Fields
			private string _name;
			private string _cultureSelector;

			// Constructors
			public LanguageSelection(string name, string cultureSelector)
			{
				_name = name;
				_cultureSelector = cultureSelector;
			}

			// Properties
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

		#endregion

		// System Components
		private IContainer components;

		// Controls
		private TabControl tabControlViewSettings;
		private TabPage tabRegionalSettings;
		private Button buttonOK;
		private Button buttonCancel;
		private ComboBox comboBoxRegionalLanguage;
		private Label labelLanguage;
		private TabPage tabGeneral;
		private GroupBox jobsPaneGroupBox;
		private Label labelMaximumEvents;
		private GroupBox printersPaneGroupBox;
		private CheckBox checkBoxLocalPrintersOnly;
		private TableLayoutPanel tableLayoutPanel1;
		private TableLayoutPanel tableLayoutPanel3;
		private TableLayoutPanel tableLayoutPanel2;
		private TableLayoutPanel tableLayoutPanel4;
		private NumericUpDown numericRecentJobs;
		private NumericUpDown numericMaximumEvents;
		private Label labelRecentJobs;
		private FlowLayoutPanel layoutButtons;
		private Button buttonHelp;
		private TableLayoutPanel layoutDialog;
		private Button buttonResetConfirmationDialogs;
		private GroupBox eventsPaneGroupBox;
		private TableLayoutPanel tableLayoutPanel5;
		private Button eventsPaneMessagesButton;

		// Public Fields
		public static readonly string SeagullCommonArea = @"Software\Seagull Scientific\Common\Preferences";

		// Private fields
		private string _currentCulture;
		/// <summary>
		/// These hold the registry values read by LoadSettings until ViewSettingsForm_Load copies
		/// them into the numeric controls.
		/// </summary>
		private int _recentJobs;
		private int _eventMaximum;
		/// <summary>
		/// Entry 0 is always the Windows-setting item; ViewSettingsForm_Load falls back to that
		/// index when the stored culture has no entry.
		/// </summary>
		private List<LanguageSelection> _languages = new List<LanguageSelection>();

		// Constructors
		public ViewSettingsForm()
		{
			InitializeComponent();

			string systemItem = Resources.useWindowsSetting;
			// Its empty selector matches the String.Empty default in LoadSettings, so a missing
			// Language value selects this item.
			_languages.Add(new LanguageSelection(systemItem, String.Empty));

			// The order of these calls is the order shown in the list; each call may add nothing.
			AddLanguage("Česky", "cs-CZ");                 // Language, Culture Name
			AddLanguage("Dansk", "da-DK");                 // Language, Culture Name
			AddLanguage("Deutsch", "de-DE");               // Language, Culture Name
			AddLanguage("English", "en-US");               // Language, Culture Name
			AddLanguage("Español", "es-ES");               // Language, Culture Name
			AddLanguage("Français", "fr-FR");              // Language, Culture Name
			AddLanguage("Italiano", "it-IT");              // Language, Culture Name
			AddLanguage("Magyar", "hu-HU");                // Language, Culture Name
			AddLanguage("Nederlands", "nl-NL");            // Language, Culture Name
			AddLanguage("Norsk", "nb-NO");                 // Language, Culture Name
			AddLanguage("Polski", "pl-PL");                // Language, Culture Name
			AddLanguage("Português (Brasil)", "pt-BR");    // Language, Culture Name
			AddLanguage("Português (Portugal)", "pt-PT");  // Language, Culture Name
			AddLanguage("Suomi", "fi-FI");                 // Language, Culture Name
			AddLanguage("Svenska", "sv-SE");               // Language, Culture Name
			AddLanguage("Türkçe", "tr-TR");                // Language, Culture Name
			AddLanguage("Ελληνικά", "el-GR");              // Language, Culture Name
			AddLanguage("Русский", "ru-RU");               // Language, Culture Name
			AddLanguage("ภาษาไทย", "th-TH");               // Language, Culture Name
			AddLanguage("한글", "ko-KR");                   // Language, Culture Name
			AddLanguage("日本語", "ja-JP");                 // Language, Culture Name
			AddLanguage("简体中文", "zh-CN");               // Language, Culture Name
			AddLanguage("繁體中文", "zh-TW");               // Language, Culture Name

			// The list is complete before binding, so the combo box shows exactly the languages
			// that passed AddLanguage.
			comboBoxRegionalLanguage.DataSource = _languages;
			comboBoxRegionalLanguage.DisplayMember = "Name";
			comboBoxRegionalLanguage.ValueMember = "CultureSelector";
		}
		/// <summary>
		/// Adds a language only if both checks pass: an installed culture shares its two-letter
		/// code, and a resource assembly is found. For "nb-NO" it tries the folders nb-NO, nb and
		/// no in turn, and stops at the first that holds the file.
		/// </summary>
		private void AddLanguage(string languageName, string languageSelector)
		{
			// Some cultural names do not map directly on to the culture and directory name:
			bool bShowLanguage = false;
			bool bCultureExists = false;

			// Assumes at least two characters; every selector passed in has five.
			string twoLetter = languageSelector.Substring(0, 2);
			string folderName = languageSelector;

			switch (languageSelector)
			{
				case "zh-CN":
					// The Chinese folder names differ from their culture names, so zh-CN is looked
					// for under zh-CHS first and then under zh.
					folderName = "zh-CHS";
					break;
				case "zh-TW":
					folderName = "zh-CHT";
					break;
			}

			// Only show those languages for which we have a culture installed:
			CultureInfo[] InstalledCultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
			foreach (CultureInfo ci in InstalledCultures)
			{
				// Any installed culture of the same language counts, so de-AT would satisfy de-DE.
				if (ci.TwoLetterISOLanguageName == twoLetter)
				{
					bCultureExists = true;
					break;
				}
			}

			// Only show those languages with actual RESX resource support in Maestro:
			if (twoLetter == "en")
			{
				// English skips the file lookup and depends only on the culture check.
				bShowLanguage = true;
			}
			else
			{
				string dir = Path.GetDirectoryName(Identity.Component.ApplicationPath);
				string culture = Path.Combine(dir, folderName);
				string resource = Path.Combine(culture, "Maestro.resources.dll");
				if (File.Exists(resource))
				{
					bShowLanguage = true;
				}
				else
				{
					culture = Path.Combine(dir, twoLetter);
					resource = Path.Combine(culture, "Maestro.resources.dll");
					if (File.Exists(resource))
					{
						bShowLanguage = true;
					}
					else
					{
						// Check for a resource for the framework culture... there are two Norwegians...
						String frameworkLanguageName = null;
						// Both Norwegian codes share the last fallback folder, no.
						switch (twoLetter)
						{
							case "nb":
							case "nn":
								frameworkLanguageName = "no";
								break;
							default:
								break;
						}

						if (!String.IsNullOrEmpty(frameworkLanguageName))
						{
							culture = Path.Combine(dir, frameworkLanguageName);
							resource = Path.Combine(culture, "Maestro.resources.dll");
							if (File.Exists(resource))
							{
								bShowLanguage = true;
							}
						}
					}
				}
			}

			// Add the language if appropriate:
			if (bShowLanguage)
			{
				// A resource assembly without a matching installed culture still leaves the
				// language out.
				if (bCultureExists)
				{
					_languages.Add(new LanguageSelection(languageName, languageSelector));
				}
			}
		}

		// Properties
		public string SelectedCulture
		{
			get
			{
				// Null when nothing is selected, and an empty string for the Windows-setting item.
				return comboBoxRegionalLanguage.SelectedValue as string;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewSettingsForm));
			this.tabControlViewSettings = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.jobsPaneGroupBox = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.numericRecentJobs = new System.Windows.Forms.NumericUpDown();
			this.labelRecentJobs = new System.Windows.Forms.Label();
			this.printersPaneGroupBox = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.checkBoxLocalPrintersOnly = new System.Windows.Forms.CheckBox();
			this.buttonResetConfirmationDialogs = new System.Windows.Forms.Button();
			this.eventsPaneGroupBox = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.labelMaximumEvents = new System.Windows.Forms.Label();
			this.numericMaximumEvents = new System.Windows.Forms.NumericUpDown();
			this.eventsPaneMessagesButton = new System.Windows.Forms.Button();
			this.tabRegionalSettings = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.labelLanguage = new System.Windows.Forms.Label();
			this.comboBoxRegionalLanguage = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.layoutButtons = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.layoutDialog = new System.Windows.Forms.TableLayoutPanel();
			this.tabControlViewSettings.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.jobsPaneGroupBox.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericRecentJobs)).BeginInit();
			this.printersPaneGroupBox.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.eventsPaneGroupBox.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericMaximumEvents)).BeginInit();
			this.tabRegionalSettings.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.layoutButtons.SuspendLayout();
			this.layoutDialog.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlViewSettings
			// 
			this.tabControlViewSettings.Controls.Add(this.tabGeneral);
			this.tabControlViewSettings.Controls.Add(this.tabRegionalSettings);
			resources.ApplyResources(this.tabControlViewSettings, "tabControlViewSettings");
			this.tabControlViewSettings.Name = "tabControlViewSettings";
			this.tabControlViewSettings.SelectedIndex = 0;
			// 
			// tabGeneral
			// 
			this.tabGeneral.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.tabGeneral, "tabGeneral");
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.jobsPaneGroupBox, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.printersPaneGroupBox, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonResetConfirmationDialogs, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.eventsPaneGroupBox, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// jobsPaneGroupBox
			// 
			resources.ApplyResources(this.jobsPaneGroupBox, "jobsPaneGroupBox");
			this.jobsPaneGroupBox.Controls.Add(this.tableLayoutPanel3);
			this.jobsPaneGroupBox.Name = "jobsPaneGroupBox";
			this.jobsPaneGroupBox.TabStop = false;
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.numericRecentJobs, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.labelRecentJobs, 0, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// numericRecentJobs
			// 
			resources.ApplyResources(this.numericRecentJobs, "numericRecentJobs");
			this.numericRecentJobs.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.numericRecentJobs.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericRecentJobs.Name = "numericRecentJobs";
			this.numericRecentJobs.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			// 
			// labelRecentJobs
			// 
			resources.ApplyResources(this.labelRecentJobs, "labelRecentJobs");
			this.labelRecentJobs.Name = "labelRecentJobs";
			// 
			// printersPaneGroupBox
			// 
			resources.ApplyResources(this.printersPaneGroupBox, "printersPaneGroupBox");
			this.printersPaneGroupBox.Controls.Add(this.tableLayoutPanel2);
			this.printersPaneGroupBox.Name = "printersPaneGroupBox";
			this.printersPaneGroupBox.TabStop = false;
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.checkBoxLocalPrintersOnly, 0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// checkBoxLocalPrintersOnly
			// 
			resources.ApplyResources(this.checkBoxLocalPrintersOnly, "checkBoxLocalPrintersOnly");
			this.tableLayoutPanel2.SetColumnSpan(this.checkBoxLocalPrintersOnly, 2);
			this.checkBoxLocalPrintersOnly.Name = "checkBoxLocalPrintersOnly";
			this.checkBoxLocalPrintersOnly.UseVisualStyleBackColor = true;
			// 
			// buttonResetConfirmationDialogs
			// 
			resources.ApplyResources(this.buttonResetConfirmationDialogs, "buttonResetConfirmationDialogs");
			this.buttonResetConfirmationDialogs.Name = "buttonResetConfirmationDialogs";
			this.buttonResetConfirmationDialogs.UseVisualStyleBackColor = true;
			this.buttonResetConfirmationDialogs.Click += new System.EventHandler(this.buttonResetConfirmationDialogs_Click);
			// 
			// eventsPaneGroupBox
			// 
			resources.ApplyResources(this.eventsPaneGroupBox, "eventsPaneGroupBox");
			this.eventsPaneGroupBox.Controls.Add(this.tableLayoutPanel5);
			this.eventsPaneGroupBox.Name = "eventsPaneGroupBox";
			this.eventsPaneGroupBox.TabStop = false;
			// 
			// tableLayoutPanel5
			// 
			resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
			this.tableLayoutPanel5.Controls.Add(this.labelMaximumEvents, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.numericMaximumEvents, 1, 0);
			this.tableLayoutPanel5.Controls.Add(this.eventsPaneMessagesButton, 0, 1);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			// 
			// labelMaximumEvents
			// 
			resources.ApplyResources(this.labelMaximumEvents, "labelMaximumEvents");
			this.labelMaximumEvents.Name = "labelMaximumEvents";
			// 
			// numericMaximumEvents
			// 
			resources.ApplyResources(this.numericMaximumEvents, "numericMaximumEvents");
			this.numericMaximumEvents.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.numericMaximumEvents.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericMaximumEvents.Name = "numericMaximumEvents";
			this.numericMaximumEvents.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			// 
			// eventsPaneMessagesButton
			// 
			resources.ApplyResources(this.eventsPaneMessagesButton, "eventsPaneMessagesButton");
			this.eventsPaneMessagesButton.Name = "eventsPaneMessagesButton";
			this.eventsPaneMessagesButton.UseVisualStyleBackColor = true;
			this.eventsPaneMessagesButton.Click += new System.EventHandler(this.eventsPaneMessagesButton_Click);
			// 
			// tabRegionalSettings
			// 
			this.tabRegionalSettings.Controls.Add(this.tableLayoutPanel4);
			resources.ApplyResources(this.tabRegionalSettings, "tabRegionalSettings");
			this.tabRegionalSettings.Name = "tabRegionalSettings";
			this.tabRegionalSettings.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel4
			// 
			resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
			this.tableLayoutPanel4.Controls.Add(this.labelLanguage, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.comboBoxRegionalLanguage, 1, 0);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			// 
			// labelLanguage
			// 
			resources.ApplyResources(this.labelLanguage, "labelLanguage");
			this.labelLanguage.Name = "labelLanguage";
			// 
			// comboBoxRegionalLanguage
			// 
			resources.ApplyResources(this.comboBoxRegionalLanguage, "comboBoxRegionalLanguage");
			this.comboBoxRegionalLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRegionalLanguage.FormattingEnabled = true;
			this.comboBoxRegionalLanguage.Name = "comboBoxRegionalLanguage";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// layoutButtons
			// 
			resources.ApplyResources(this.layoutButtons, "layoutButtons");
			this.layoutButtons.Controls.Add(this.buttonHelp);
			this.layoutButtons.Controls.Add(this.buttonCancel);
			this.layoutButtons.Controls.Add(this.buttonOK);
			this.layoutButtons.Name = "layoutButtons";
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// layoutDialog
			// 
			resources.ApplyResources(this.layoutDialog, "layoutDialog");
			this.layoutDialog.Controls.Add(this.layoutButtons, 0, 1);
			this.layoutDialog.Controls.Add(this.tabControlViewSettings, 0, 0);
			this.layoutDialog.Name = "layoutDialog";
			// 
			// ViewSettingsForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.layoutDialog);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ViewSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ViewSettingsForm_Load);
			this.tabControlViewSettings.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.jobsPaneGroupBox.ResumeLayout(false);
			this.jobsPaneGroupBox.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericRecentJobs)).EndInit();
			this.printersPaneGroupBox.ResumeLayout(false);
			this.printersPaneGroupBox.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.eventsPaneGroupBox.ResumeLayout(false);
			this.eventsPaneGroupBox.PerformLayout();
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericMaximumEvents)).EndInit();
			this.tabRegionalSettings.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.layoutButtons.ResumeLayout(false);
			this.layoutDialog.ResumeLayout(false);
			this.layoutDialog.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		// Events
		#region Event Handlers

		private void ViewSettingsForm_Load(object sender, EventArgs e)
		{
			// Only decides below whether the language box is editable.
			bool isAdmin = MainForm.HasPermission(Seagull.Security.SecurityPermission.AccessControlSetupUser);

			// Load the settings from the registry:
			LoadSettings();

			// Handle the feature access for the local printer filter:
			if(Licensing.IsFeatureLicensed(Licensing.MaestroFeature.LocalPort))
			{
				checkBoxLocalPrintersOnly.Checked = ViewFilter.Instance.LocalPrintersOnly;
			}
			else
			{
				// Without the license the box is forced on and locked, so OK will switch the
				// filter to local printers if it was off.
				checkBoxLocalPrintersOnly.Checked = true;
				checkBoxLocalPrintersOnly.Enabled = false;
			}

			comboBoxRegionalLanguage.SelectedValue = _currentCulture;
			// If the stored culture matches no entry, no item is selected and the first item is
			// chosen instead.
			if(comboBoxRegionalLanguage.SelectedIndex < 0)
			{
				comboBoxRegionalLanguage.SelectedIndex = 0;
			}

			// Both controls allow 1 to 9999, so the loaded values need to lie in that range.
			numericRecentJobs.Value = _recentJobs;
			numericMaximumEvents.Value = _eventMaximum;

			// Disable controls as appropriate for non-administrators:
			comboBoxRegionalLanguage.Enabled = isAdmin;
		}
		/// <summary>
		/// The button's DialogResult closes the form after this runs. _currentCulture is not
		/// changed by SaveSettings, so the check below still compares against the value loaded when
		/// the form opened.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
		   // Save the settings to the registry:
		   SaveSettings();

		   // Bring up to date the Printers and Jobs Panes:
		   ViewFilter filter = ViewFilter.Instance;
		   // The panes are refreshed only on a real change, not on every OK.
		   if(filter.LocalPrintersOnly != checkBoxLocalPrintersOnly.Checked)
		   {
			  filter.LocalPrintersOnly = checkBoxLocalPrintersOnly.Checked;
			  filter.UpdatePrinterFilterState();
			  MainForm.Instance.PrintersPane.UpdateViewStates();
			  MainForm.Instance.JobsPane.UpdateViewStates();
		   }

			// Languages require a restart of the application,
			// and that any authentication be done again...:
		   if(IsCultureChanged())
		   {
			  // The new language is only stored; it takes effect after a restart.
			  MessageUtility.Notify(Resources.notifyChangeRequiresRestart, MessageID.RequiresRestart);
		   }
		}
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			HelpUtility.ShowTopic("ViewSettingsForm.html");
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Uses ordinal string comparison, so "" against "" is unchanged, while "" against "de-DE"
		/// is a change.
		/// </summary>
		private bool IsCultureChanged()
		{
			string selectedCulture = comboBoxRegionalLanguage.SelectedValue as string;
			if(selectedCulture != _currentCulture)
				return true;
			return false;
		}
		/// <summary>
		/// Recent Jobs defaults to 100 and Maximum Events to 1000 when the values are absent. The
		/// language is read from the machine-wide key, not the user's key.
		/// </summary>
		private void LoadSettings()
		{
			// Find the user's settings:
			using(RegistryKey key = RegistryUtility.OpenKey("UserRoot:Settings"))
			{
				_recentJobs = RegistryUtility.GetInt(key, "Recent Jobs", 100);
				_eventMaximum = RegistryUtility.GetInt(key, "Maximum Events", 1000);
			}

			// Find the language settings in HKEY_LOCAL_MACHINE:
			using(RegistryKey key = Registry.LocalMachine.OpenSubKey(SeagullCommonArea))
			{
				_currentCulture = RegistryUtility.GetString(key, "Language", String.Empty);
			}
		}
		/// <summary>
		/// The recent-jobs limit goes to the live pane first, so it takes effect even if the
		/// registry writes below fail. Any exception is only traced, and the dialog still closes.
		/// </summary>
		private void SaveSettings()
		{
			// Save to a static so that subsequent uses of the control will have this value...:
			MainForm.Instance.RecentJobsPane.RecentJobsLimit = (int)this.numericRecentJobs.Value;

			// Save to the registry:
			try
			{
				// Save to the user's settings key:
				using(RegistryKey key = RegistryUtility.CreateKey("UserRoot:Settings"))
				{
					if(key != null)
					{
						key.SetValue("Recent Jobs", this.numericRecentJobs.Value, RegistryValueKind.DWord);
						key.SetValue("Maximum Events", numericMaximumEvents.Value, RegistryValueKind.DWord);
					}
				}

				// Save to the HKEY_LOCAL_MACHINE key:
				using(RegistryKey key = Registry.LocalMachine.CreateSubKey(SeagullCommonArea))
				{
					// Writes the machine-wide value, so the language choice applies to every user
					// of the machine.
					if(key != null)
						key.SetValue("Language", comboBoxRegionalLanguage.SelectedValue);
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError("ViewSettingsForm.SaveSettings    Exception message: {0}\n", ex.Message);
			}
		}
		#endregion

		private void buttonResetConfirmationDialogs_Click(object sender, EventArgs e)
		{
			// CreateKey opens the key, or creates it if absent. Every value under it is then
			// deleted, whatever its name.
			using(RegistryKey messages = RegistryUtility.CreateKey("UserRoot:Messages"))
			{
				if(messages != null)
				{
					String[] valueNames = messages.GetValueNames();
					foreach(String valueName in valueNames)
					{
						messages.DeleteValue(valueName);
					}
				}
			}
		}
		private void eventsPaneMessagesButton_Click(object sender, EventArgs e)
		{
			// The filter dialog works on its own: its result is applied and saved right away, even
			// if this dialog is later cancelled.
			EventsFilterForm dlg = new EventsFilterForm(DataManager.Instance.MessageResource, DataManager.Instance.GetEventFilterString(true));
			if(dlg.ShowDialog(MainForm.Instance) == DialogResult.OK)
			{
				DataManager.Instance.SetEventFilterString(dlg.FilterString);
				dlg.SaveView();
			}
		}
	}
}
