/*
 * A dialog lets a tester choose whether it appears at start-up and which license edition to use.
 * LicenseTesting keeps that choice as one comma-separated string in a per-user registry value. The
 * form's constructor loads the string with LoadLicenseString and sets the check box and one radio
 * button. OK builds a new string with CreateKeyValue and writes it with SaveLicenseString. Because
 * the value name includes CurrentVersion, changing that constant means values saved under the old
 * number are no longer read.
 */
using System;
using System.Windows.Forms;

namespace Maestro.Application
{
	public class LicenseTestingForm : System.Windows.Forms.Form
	{
        #region Designer-generated code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox showAtStartCheckBox;
		private System.Windows.Forms.RadioButton basicRadioButton;
		private System.Windows.Forms.RadioButton professionalRadioButton;
		private System.Windows.Forms.RadioButton enterpriseRadioButton;
		private System.Windows.Forms.RadioButton PrintServerRadioButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton defaultRadioButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
        #endregion

		public LicenseTestingForm()
		{
			InitializeComponent();
            string[] settings;
			// This is false only when the registry key cannot be opened. When the key exists but
			// holds no value, ParseKeyValue supplies defaults and this is still true.
			if (LicenseTesting.LoadLicenseString(out settings))
			{
				// For the stored text "True,2", the check box is checked here. Enum.Parse accepts
				// the digit string and yields professional below.
				this.showAtStartCheckBox.Checked = Boolean.Parse(settings[0]);
                switch((LicenseTesting.LicenseEdition)(Enum.Parse(typeof(LicenseTesting.LicenseEdition), settings[1])))
                {
                    case LicenseTesting.LicenseEdition.basic:
                        this.basicRadioButton.Checked = true;
                        break;
                    case LicenseTesting.LicenseEdition.enterprise:
                        this.enterpriseRadioButton.Checked = true;
                        break;
                    case LicenseTesting.LicenseEdition.printServer:
                        this.PrintServerRadioButton.Checked = true;
                        break;
                    case LicenseTesting.LicenseEdition.professional:
                        this.professionalRadioButton.Checked = true;
                        break;
                    // Reached for defaultLicense (0) and also for any parsed number with no named
                    // member, such as "9", since Enum.Parse keeps undefined numeric values.
                    default:
                        this.defaultRadioButton.Checked = true;
                        break;
                }
			}
			else
			{
				// With no key, the form shows unchecked and the default edition is selected.
				this.showAtStartCheckBox.Checked = false;
				this.defaultRadioButton.Checked = true;
            }
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			bool showAtStart = this.showAtStartCheckBox.Checked;
			// All five radio buttons sit in one group box, so at most one is checked. When
			// defaultRadioButton is the checked one, none of the branches below match and this
			// value stays.
			LicenseTesting.LicenseEdition licenseEdition = LicenseTesting.LicenseEdition.defaultLicense;
			if (basicRadioButton.Checked)
				licenseEdition = LicenseTesting.LicenseEdition.basic;
			else if (enterpriseRadioButton.Checked)
				licenseEdition = LicenseTesting.LicenseEdition.enterprise;
			else if (professionalRadioButton.Checked)
				licenseEdition = LicenseTesting.LicenseEdition.professional;
			else if (PrintServerRadioButton.Checked)
                licenseEdition = LicenseTesting.LicenseEdition.printServer;

			// For example, a checked box with Enterprise selected gives "True,3". The bool text is
			// capitalised and the edition is stored as its number.
			string valueString = LicenseTesting.CreateKeyValue(showAtStart, licenseEdition);

			LicenseTesting.SaveLicenseString(valueString);
			MessageBox.Show("The application will need to be restarted for any changes to take effect",
                "License Testing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Setting DialogResult lets a ShowDialog caller see OK. Cancel returns Cancel through
            // the button's DialogResult set in InitializeComponent.
            DialogResult = DialogResult.OK;
			this.Close();
		}

        #region Designer-generated code
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.showAtStartCheckBox = new System.Windows.Forms.CheckBox();
			this.basicRadioButton = new System.Windows.Forms.RadioButton();
			this.professionalRadioButton = new System.Windows.Forms.RadioButton();
			this.enterpriseRadioButton = new System.Windows.Forms.RadioButton();
			this.PrintServerRadioButton = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.defaultRadioButton = new System.Windows.Forms.RadioButton();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// showAtStartCheckBox
			// 
			this.showAtStartCheckBox.AutoSize = true;
			this.showAtStartCheckBox.Location = new System.Drawing.Point(12, 12);
			this.showAtStartCheckBox.Name = "showAtStartCheckBox";
			this.showAtStartCheckBox.Size = new System.Drawing.Size(153, 17);
			this.showAtStartCheckBox.TabIndex = 0;
			this.showAtStartCheckBox.Text = "Show this dialog at start-up";
			this.showAtStartCheckBox.UseVisualStyleBackColor = true;
			// 
			// basicRadioButton
			// 
			this.basicRadioButton.AutoSize = true;
			this.basicRadioButton.Location = new System.Drawing.Point(6, 42);
			this.basicRadioButton.Name = "basicRadioButton";
			this.basicRadioButton.Size = new System.Drawing.Size(86, 17);
			this.basicRadioButton.TabIndex = 1;
			this.basicRadioButton.Text = "Basic Edition";
			this.basicRadioButton.UseVisualStyleBackColor = true;
			// 
			// professionalRadioButton
			// 
			this.professionalRadioButton.AutoSize = true;
			this.professionalRadioButton.Location = new System.Drawing.Point(6, 66);
			this.professionalRadioButton.Name = "professionalRadioButton";
			this.professionalRadioButton.Size = new System.Drawing.Size(117, 17);
			this.professionalRadioButton.TabIndex = 2;
			this.professionalRadioButton.Text = "Professional Edition";
			this.professionalRadioButton.UseVisualStyleBackColor = true;
			// 
			// enterpriseRadioButton
			// 
			this.enterpriseRadioButton.AutoSize = true;
			this.enterpriseRadioButton.Location = new System.Drawing.Point(6, 90);
			this.enterpriseRadioButton.Name = "enterpriseRadioButton";
			this.enterpriseRadioButton.Size = new System.Drawing.Size(107, 17);
			this.enterpriseRadioButton.TabIndex = 3;
			this.enterpriseRadioButton.Text = "Enterprise Edition";
			this.enterpriseRadioButton.UseVisualStyleBackColor = true;
			// 
			// PrintServerRadioButton
			// 
			this.PrintServerRadioButton.AutoSize = true;
			this.PrintServerRadioButton.Location = new System.Drawing.Point(6, 114);
			this.PrintServerRadioButton.Name = "PrintServerRadioButton";
			this.PrintServerRadioButton.Size = new System.Drawing.Size(165, 17);
			this.PrintServerRadioButton.TabIndex = 4;
			this.PrintServerRadioButton.Text = "Enterprise Print Server Edition";
			this.PrintServerRadioButton.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.defaultRadioButton);
			this.groupBox1.Controls.Add(this.basicRadioButton);
			this.groupBox1.Controls.Add(this.PrintServerRadioButton);
			this.groupBox1.Controls.Add(this.professionalRadioButton);
			this.groupBox1.Controls.Add(this.enterpriseRadioButton);
			this.groupBox1.Location = new System.Drawing.Point(12, 35);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(268, 142);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Choose license for Printer Maestro";
			// 
			// defaultRadioButton
			// 
			this.defaultRadioButton.AutoSize = true;
			this.defaultRadioButton.Checked = true;
			this.defaultRadioButton.Location = new System.Drawing.Point(6, 19);
			this.defaultRadioButton.Name = "defaultRadioButton";
			this.defaultRadioButton.Size = new System.Drawing.Size(193, 17);
			this.defaultRadioButton.TabIndex = 5;
			this.defaultRadioButton.TabStop = true;
			this.defaultRadioButton.Text = "Get License Edition from BarTender";
			this.defaultRadioButton.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(124, 192);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(205, 192);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// LicenseTestingForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(292, 227);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.showAtStartCheckBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseTestingForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "License Testing";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        #endregion
	}


	/// <summary>
	/// This class is meant for testing products. It allows testing of the applications under
	/// different edition licensing. 
	/// </summary>
	public sealed class LicenseTesting
	{
        private static readonly LicenseTesting instance;

        // Explicit static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static LicenseTesting()
        {
            instance = new LicenseTesting();
        }

		// LicenseTesting is a singleton class
		public static LicenseTesting Instance
		{
			get
			{
				return instance;
			}
		}

		// We sometimes want to test different versions of the license settings.
		private const int CurrentVersion = 1;
		/// <summary>
		/// Combined with CurrentVersion, this gives the registry value name "LicenseTest.1".
		/// </summary>
		private const string keyName = "LicenseTest";

		// Not a constructor per se but a way of getting the data from the registry into an
		// array of strings for the caller. The first element is true or false as a string, the second
		// is a number that corresponds to the enum LicenseEdition with numbers offset by one
		public static bool LoadLicenseString(out string[] value)
		{
			using (Microsoft.Win32.RegistryKey key = RegistryUtility.OpenKey( "UserRoot:LicenseTesting\\{testLicense}" ))
			{
				if (key != null)
				{
                    string keyValueName = keyName + "." + LicenseTesting.CurrentVersion;
					// The "as string" cast turns a missing or non-string value into null, and
					// ParseKeyValue then returns the defaults.
					value = ParseKeyValue(key.GetValue(keyValueName) as string);
					if (value != null && value.Length > 0)
						return true;
				}
				value = null;
				return false;
			}
		}

		public static void SaveLicenseString(string value)
		{
			using (Microsoft.Win32.RegistryKey key = RegistryUtility.CreateKey( "UserRoot:LicenseTesting\\{testLicense}" ))
			{
                string keyValueName = keyName + "." + LicenseTesting.CurrentVersion;
				// This replaces any earlier value under the same versioned name.
				key.SetValue(keyValueName, value);
			}
		}

		public static string CreateKeyValue(bool showAtStart, LicenseEdition licenseEdition)
		{
			string retVal = showAtStart.ToString() + "," + ((int)licenseEdition).ToString();
			return retVal;
		}

		private static string[] ParseKeyValue(string keyValue)
		{
			if (keyValue != null && keyValue != "")
			{
				// The caller reads only the first two elements; anything after a second comma is
				// ignored.
				string[] retVal = keyValue.Split(new char[]{','});
				return retVal;
			}
			else
			{
				// The defaults are "false" and "0", which is defaultLicense, matching the
				// unchecked, default-radio state.
				string[] retVal = new string[2];
				retVal[0] = "false";
				retVal[1] = ((int)LicenseEdition.defaultLicense).ToString();
				return retVal;
			}
		}

        #region Testing Enum

        // This enum allows us to offset a variable of this type by 1 from the numbers currently in
        // use in the bt.dll. 
		public enum LicenseEdition
		{
			/// <summary>
			/// CreateKeyValue saves these as integers, so renumbering a member changes what
			/// existing saved strings mean.
			/// </summary>
			defaultLicense = 0,
			basic = 1,
			professional = 2,
			enterprise = 3,
            printServer = 4
		}

        #endregion
	}
}
