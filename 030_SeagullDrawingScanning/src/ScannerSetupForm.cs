/*
 * A modal dialog that lists the imaging devices found by a ScanningEngine, preselects one and
 * saves the user's choice to the registry. Load starts a worker thread that enumerates devices,
 * then hands the list view work back to the UI thread through Invoke. FormClosing sets a flag so
 * that a late worker thread does not touch a closed form. DeviceID and PromptForDevice are the
 * values ScanningSession reads after ShowDialog, and LoadSettings and SaveSettings move them to
 * and from the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Seagull.Drawing.Scanning.Properties;
using System.Threading;

namespace Seagull.Drawing.Scanning
{
	internal class ScannerSetupForm : Form
	{
		internal delegate void DelegateDisplayDevices();
		/// <summary>
		/// Key under HKEY_LOCAL_MACHINE used by both LoadSettings and SaveSettings.
		/// </summary>
		const string _scanningSettingRegistryPath = @"SOFTWARE\Seagull Scientific\BarTender\Scanning";

		private string _deviceID;
		private bool _promptForDevice;

		private Thread _enumerationThread;
		private DelegateDisplayDevices _delegateDisplayDevices;
		/// <summary>
		/// Volatile because the UI thread writes it in FormClosing while the enumeration thread
		/// reads it.
		/// </summary>
		private volatile bool _cancelEnumeration;

		private IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private Label label1;
		private ListView listViewDevices;
		private FlowLayoutPanel flowLayoutPanel1;
		private Button buttonHelp;
		private Button buttonCancel;
		private Button buttonOK;
		private GroupBox groupBoxSelection;
		private TableLayoutPanel tableLayoutPanel2;
		private RadioButton radioButtonSelectionRemember;
		private RadioButton radioButtonSelectionPrompt;

		private ScanningEngine _scanningEngine = new ScanningEngine();

		public ScannerSetupForm()
		{
			InitializeComponent();
		}

		public string DeviceID
		{
			get { return _deviceID; }
			set { _deviceID = value; }
		}

		public bool PromptForDevice
		{
			get { return _promptForDevice; }
			set { _promptForDevice = value; }
		}

		private void ScannerSetupForm_Load(object sender, EventArgs e)
		{
			listViewDevices.LargeImageList = new ImageList();
			listViewDevices.LargeImageList.ImageSize = new Size(32, 32);
			listViewDevices.LargeImageList.ColorDepth = ColorDepth.Depth32Bit;
			listViewDevices.LargeImageList.Images.Add(Resources.IconScanner);
			listViewDevices.LargeImageList.Images.Add(Resources.IconPhotoCamera);
			listViewDevices.LargeImageList.Images.Add(Resources.IconVideoCamera);
			listViewDevices.LargeImageList.Images.Add(Resources.IconGeneric);

			listViewDevices.SmallImageList = new ImageList();
			listViewDevices.SmallImageList.ImageSize = new Size(16, 16);
			listViewDevices.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
			listViewDevices.SmallImageList.Images.Add(Resources.IconScanner);
			listViewDevices.SmallImageList.Images.Add(Resources.IconPhotoCamera);
			listViewDevices.SmallImageList.Images.Add(Resources.IconVideoCamera);
			listViewDevices.SmallImageList.Images.Add(Resources.IconGeneric);

			// The registry is read only when no device ID is set yet, so a value already held in
			// memory is kept.
			if (string.IsNullOrEmpty(_deviceID))
			{
				LoadSettings();
			}

			radioButtonSelectionRemember.Checked = !_promptForDevice;
			radioButtonSelectionPrompt.Checked = _promptForDevice;

			// OK stays disabled until DisplayDevices selects an item.
			buttonOK.Enabled = false;
			listViewDevices.Items.Clear();
			_cancelEnumeration = false;
			Cursor = Cursors.WaitCursor;
			_delegateDisplayDevices = DisplayDevices;
			// Enumeration can be slow, so it runs off the UI thread while the wait cursor shows.
			_enumerationThread = new Thread(EnumerateDevices);
			_enumerationThread.Start();
		}

		private void ScannerSetupForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			_cancelEnumeration = true;
		}

		private void EnumerateDevices()
		{
			// A throwaway Control created on this thread serves as the IWin32Window the engine
			// needs, and is disposed as soon as enumeration returns.
			using (Control control = new Control())
			{
				_scanningEngine.Enumerate(control);
			}
			
			if (_cancelEnumeration)
				return;

			try
			{
				// Invoke runs DisplayDevices on the UI thread and waits for it, because the list
				// view may only be changed there.
				Invoke(_delegateDisplayDevices);
			}
			catch (InvalidOperationException)
			{
				// The form may have closed after the check above.
				if (!_cancelEnumeration)
					throw;
			}
		}

		/// <summary>
		/// Each item's Tag holds the device's UniqueID, and the item whose UniqueID equals
		/// _deviceID is selected; e.g. a TWAIN source named "S" has the UniqueID "TWAIN:S".
		/// </summary>
		private void DisplayDevices()
		{
			ListViewGroup groupTWAIN = listViewDevices.Groups["TWAIN"];
			ListViewGroup groupWIA1 = listViewDevices.Groups["WIA1"];
			ListViewGroup groupWIA2 = listViewDevices.Groups["WIA2"];
			foreach (ScannerInfo scanner in _scanningEngine.Scanners)
			{
				ListViewItem item = new ListViewItem();
				item.Text = scanner.Name;

				switch (scanner.Interface)
				{
					case ScannerInfo.ScannerInterface.TWAIN:
						item.Group = groupTWAIN;
						break;
					case ScannerInfo.ScannerInterface.WIA1:
						item.Group = groupWIA1;
						break;
					case ScannerInfo.ScannerInterface.WIA2:
						item.Group = groupWIA2;
						break;
				}

				// These image indexes follow the order the icons were added in Load; Unknown and
				// any other type get the generic icon at 3.
				switch (scanner.Type)
				{
					case ScannerInfo.ScannerType.Scanner:
						item.ImageIndex = 0;
						break;
					case ScannerInfo.ScannerType.DigitalCamera:
						item.ImageIndex = 1;
						break;
					case ScannerInfo.ScannerType.VideoCamera:
						item.ImageIndex = 2;
						break;
					default:
						item.ImageIndex = 3;
						break;
				}

				item.Tag = scanner.UniqueID;
				listViewDevices.Items.Add(item);
				if (_deviceID == scanner.UniqueID)
					item.Selected = true;
			}

			Cursor = Cursors.Default;
			// With no saved match, the first WIA2 device is preferred, then WIA1, then TWAIN.
			if (listViewDevices.SelectedItems.Count == 0)
			{
				if (groupWIA2.Items.Count > 0)
					groupWIA2.Items[0].Selected = true;
				else if (groupWIA1.Items.Count > 0)
					groupWIA1.Items[0].Selected = true;
				else if (groupTWAIN.Items.Count > 0)
					groupTWAIN.Items[0].Selected = true;
			}
			// Still nothing selected means no devices at all, so the dialog ends with Abort.
			if (listViewDevices.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, Resources.messageNoDevicesMessage, Resources.messageNoDevicesTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.Abort;
				Close();
			}
			SelectionUpdated();
		}

		private void SelectionUpdated()
		{
			// MultiSelect is off, so the count is only ever 0 or 1.
			if (listViewDevices.SelectedItems.Count == 1)
				buttonOK.Enabled = true;
			else
				buttonOK.Enabled = false;
		}

		private void listViewDevices_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			SelectionUpdated();
		}

		internal void LoadSettings()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(_scanningSettingRegistryPath))
			{
				if (key != null)
				{
					// The current _deviceID is the fallback if the value is missing; a value that
					// is not a string becomes null.
					_deviceID = key.GetValue("Device ID", _deviceID) as string;
					// Only the exact string "Yes" turns prompting on; a missing value counts as
					// "No".
					_promptForDevice = (key.GetValue("Prompt For Device", "No") as string) == "Yes";
				}
			}
		}

		internal void SaveSettings()
		{
			// Needs exactly one selected item; both callers check this before they call.
			_deviceID = listViewDevices.SelectedItems[0].Tag as string;
			_promptForDevice = radioButtonSelectionPrompt.Checked;
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(_scanningSettingRegistryPath))
			{
				if (key != null)
				{
					key.SetValue("Device ID", _deviceID);
					key.SetValue("Prompt For Device", _promptForDevice ? "Yes" : "No");
				}
			}
		}

		private void listViewDevices_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (listViewDevices.SelectedItems.Count == 1)
			{
				DialogResult = DialogResult.OK;
				SaveSettings();
				Close();
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (listViewDevices.SelectedItems.Count == 1)
			{
				DialogResult = DialogResult.OK;
				SaveSettings();
				Close();
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			// Shows nothing unless HelpUtility has been given a help path.
			HelpUtility.ShowTopic(this, "ScannerAndCameraSetup.html");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The three list view groups come from resources, and DisplayDevices looks them up by the
		/// keys "TWAIN", "WIA1" and "WIA2", so those keys must stay in step with it.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ScannerSetupForm));
			tableLayoutPanel1 = new TableLayoutPanel();
			label1 = new Label();
			listViewDevices = new ListView();
			flowLayoutPanel1 = new FlowLayoutPanel();
			buttonHelp = new Button();
			buttonCancel = new Button();
			buttonOK = new Button();
			groupBoxSelection = new GroupBox();
			tableLayoutPanel2 = new TableLayoutPanel();
			radioButtonSelectionRemember = new RadioButton();
			radioButtonSelectionPrompt = new RadioButton();
			tableLayoutPanel1.SuspendLayout();
			flowLayoutPanel1.SuspendLayout();
			groupBoxSelection.SuspendLayout();
			tableLayoutPanel2.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
			tableLayoutPanel1.Controls.Add(label1, 0, 0);
			tableLayoutPanel1.Controls.Add(listViewDevices, 0, 1);
			tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 0, 3);
			tableLayoutPanel1.Controls.Add(groupBoxSelection, 0, 2);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// listViewDevices
			// 
			resources.ApplyResources(listViewDevices, "listViewDevices");
			listViewDevices.FullRowSelect = true;
			listViewDevices.Groups.AddRange(new ListViewGroup[] {
				((ListViewGroup)(resources.GetObject("listViewDevices.Groups"))),
				((ListViewGroup)(resources.GetObject("listViewDevices.Groups1"))),
				((ListViewGroup)(resources.GetObject("listViewDevices.Groups2")))});
			listViewDevices.HideSelection = false;
			listViewDevices.MultiSelect = false;
			listViewDevices.Name = "listViewDevices";
			listViewDevices.UseCompatibleStateImageBehavior = false;
			listViewDevices.MouseDoubleClick += new MouseEventHandler(listViewDevices_MouseDoubleClick);
			listViewDevices.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(listViewDevices_ItemSelectionChanged);
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
			flowLayoutPanel1.Controls.Add(buttonHelp);
			flowLayoutPanel1.Controls.Add(buttonCancel);
			flowLayoutPanel1.Controls.Add(buttonOK);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// buttonHelp
			// 
			resources.ApplyResources(buttonHelp, "buttonHelp");
			buttonHelp.Name = "buttonHelp";
			buttonHelp.UseVisualStyleBackColor = true;
			buttonHelp.Click += new EventHandler(buttonHelp_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Click += new EventHandler(buttonCancel_Click);
			// 
			// buttonOK
			// 
			buttonOK.DialogResult = DialogResult.OK;
			resources.ApplyResources(buttonOK, "buttonOK");
			buttonOK.Name = "buttonOK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += new EventHandler(buttonOK_Click);
			// 
			// groupBoxSelection
			// 
			resources.ApplyResources(groupBoxSelection, "groupBoxSelection");
			groupBoxSelection.Controls.Add(tableLayoutPanel2);
			groupBoxSelection.Name = "groupBoxSelection";
			groupBoxSelection.TabStop = false;
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
			tableLayoutPanel2.Controls.Add(radioButtonSelectionRemember, 0, 0);
			tableLayoutPanel2.Controls.Add(radioButtonSelectionPrompt, 0, 1);
			tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// radioButtonSelectionRemember
			// 
			resources.ApplyResources(radioButtonSelectionRemember, "radioButtonSelectionRemember");
			radioButtonSelectionRemember.Name = "radioButtonSelectionRemember";
			radioButtonSelectionRemember.TabStop = true;
			radioButtonSelectionRemember.UseVisualStyleBackColor = true;
			// 
			// radioButtonSelectionPrompt
			// 
			resources.ApplyResources(radioButtonSelectionPrompt, "radioButtonSelectionPrompt");
			radioButtonSelectionPrompt.Name = "radioButtonSelectionPrompt";
			radioButtonSelectionPrompt.TabStop = true;
			radioButtonSelectionPrompt.UseVisualStyleBackColor = true;
			// 
			// ScannerSetupForm
			// 
			AcceptButton = buttonOK;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			Controls.Add(tableLayoutPanel1);
			Name = "ScannerSetupForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Load += new EventHandler(ScannerSetupForm_Load);
			FormClosing += new FormClosingEventHandler(ScannerSetupForm_FormClosing);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			flowLayoutPanel1.ResumeLayout(false);
			groupBoxSelection.ResumeLayout(false);
			groupBoxSelection.PerformLayout();
			tableLayoutPanel2.ResumeLayout(false);
			tableLayoutPanel2.PerformLayout();
			ResumeLayout(false);
		}
	}
}
