/*
 * Lets the user either create a new database or reuse one listed in the wizard configuration. On
 * forward activation it fills the list box from m_config.DSDatabaseNames and preselects the name
 * used last time, falling back to the first entry. m_sSelection remembers the chosen name while
 * the radio buttons and the list box update each other. Deactivate writes the choice back to
 * m_config, and UpdateButtons enables Next only when a new database is chosen or a list item is
 * selected.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    public class SelectDBPage : BaseActionPage
    {
        private string m_sSelection = string.Empty;

        public SelectDBPage()
        {
            // The base constructor has already built the banner and m_panelContent, so this step
            // can add the page's own controls into that panel.
            BasicInitialization();
            Title = BtStrings.IDS_WIZARD_EXISTING_DB;
        }

        internal SelectDBPage(string sTitle, IWizardController parent, WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
                return false;
            // A refresh leaves the current list and selection as they are.
            if (bRefresh)
                return true;

            // When the page is reached by going back, the earlier list and selection are kept and
            // only the Next button state is recomputed.
            if (direction != ENavigation.Forward)
            {
                UpdateButtons();
                return true;
            }

            // Get the existing available databases
            m_lbxAvailableDB.Items.Clear();
            m_lbxAvailableDB.Items.AddRange(m_config.DSDatabaseNames.ToArray());

            // Select the ones that was available last time, if it's still availible
            m_sSelection = WizardEngine.FindString(m_config.DSDatabaseNames, m_config.ExistingDatabaseName, true);
            if (string.IsNullOrEmpty(m_sSelection))
                m_sSelection = m_config.DSDatabaseNames[0];

            // Setting SelectedItem raises SelectedIndexChanged, which stores the same name in
            // m_sSelection again.
            m_lbxAvailableDB.SelectedItem = m_sSelection;

            return true;
        }

        public override bool Deactivate(ENavigation direction)
        {
            m_config.CreateNewDatabase = m_rbNewDB.Checked;
            // When a new database is chosen, ExistingDatabaseName keeps its old value, so a later
            // forward visit can preselect that name again.
            if (!m_config.CreateNewDatabase)
                m_config.ExistingDatabaseName = m_sSelection;
            return true;
        }

        protected override void UpdateButtons()
        {
            if (m_parent == null)
                return;
            NavigationButtonMessage m = NextButtonMessage;
            NavigationButtonEventArgs args = NavigationEventArgs;
            args.Clear();
            bool bRes = false;
            // For example, with Existing checked and nothing selected (index -1), bRes stays false
            // and Next is disabled.
            if (m_rbNewDB.Checked || (m_lbxAvailableDB.SelectedIndex != -1))
                bRes = true;
            m.Enabled = bRes;
            args.Messages.Add(m);
            m_parent.UpdateNavigationButtons(args);
        }

        private void m_rbExistingDB_CheckedChanged(object sender, EventArgs e)
        {
            if(m_rbExistingDB.Checked)
                m_lbxAvailableDB.SelectedItem = m_sSelection;
        }

        private void m_rbNewDB_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing the list does not clear m_sSelection, because the SelectedIndexChanged
            // handler ignores a null item; this lets m_rbExistingDB_CheckedChanged restore the
            // last name.
            m_lbxAvailableDB.SelectedIndex = -1;
        }

        private void m_btnAvailDB_Click(object sender, EventArgs e)
        {
            m_rbExistingDB.Checked = true;
        }

        private void m_lbxAvailableDB_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sSelection = m_lbxAvailableDB.SelectedItem as string;
            if (!string.IsNullOrEmpty(sSelection))
                m_sSelection = sSelection;
            // Existing is checked only when the selection changes while the list has focus, so
            // selections set from code while the list lacks focus leave the radio buttons alone.
            if (m_lbxAvailableDB.Focused)
                m_rbExistingDB.Checked = true;
        }

        private void BasicInitialization()
        {
            InitializeComponent();

            UiHelper.ReplaceIDSString(lblSelectDB);
            UiHelper.ReplaceIDSString(m_rbExistingDB);
            UiHelper.ReplaceIDSString(m_rbNewDB);
        }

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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDBPage));
            this.m_btnAvailDB = new System.Windows.Forms.Button();
            this.m_rbNewDB = new System.Windows.Forms.RadioButton();
            this.m_lbxAvailableDB = new System.Windows.Forms.ListBox();
            this.m_rbExistingDB = new System.Windows.Forms.RadioButton();
            this.lblSelectDB = new System.Windows.Forms.Label();
            this.m_panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.m_btnAvailDB);
            this.m_panelContent.Controls.Add(this.m_rbNewDB);
            this.m_panelContent.Controls.Add(this.m_lbxAvailableDB);
            this.m_panelContent.Controls.Add(this.m_rbExistingDB);
            this.m_panelContent.Controls.Add(this.lblSelectDB);
            // 
            // m_btnAvailDB
            // 
            this.m_btnAvailDB.FlatAppearance.BorderSize = 0;
            this.m_btnAvailDB.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.m_btnAvailDB.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_btnAvailDB, "m_btnAvailDB");
            this.m_btnAvailDB.Name = "m_btnAvailDB";
            this.m_btnAvailDB.TabStop = false;
            this.m_btnAvailDB.UseVisualStyleBackColor = false;
            this.m_btnAvailDB.Click += new System.EventHandler(this.m_btnAvailDB_Click);
            // 
            // m_rbNewDB
            // 
            resources.ApplyResources(this.m_rbNewDB, "m_rbNewDB");
            this.m_rbNewDB.Name = "m_rbNewDB";
            this.m_rbNewDB.UseVisualStyleBackColor = true;
            this.m_rbNewDB.CheckedChanged += new System.EventHandler(this.m_rbNewDB_CheckedChanged);
            // 
            // m_lbxAvailableDB
            // 
            resources.ApplyResources(this.m_lbxAvailableDB, "m_lbxAvailableDB");
            this.m_lbxAvailableDB.FormattingEnabled = true;
            this.m_lbxAvailableDB.Name = "m_lbxAvailableDB";
            this.m_lbxAvailableDB.SelectedIndexChanged += new System.EventHandler(this.m_lbxAvailableDB_SelectedIndexChanged);
            // 
            // m_rbExistingDB
            // 
            resources.ApplyResources(this.m_rbExistingDB, "m_rbExistingDB");
            this.m_rbExistingDB.Checked = true;
            this.m_rbExistingDB.Name = "m_rbExistingDB";
            this.m_rbExistingDB.TabStop = true;
            this.m_rbExistingDB.UseVisualStyleBackColor = true;
            this.m_rbExistingDB.CheckedChanged += new System.EventHandler(this.m_rbExistingDB_CheckedChanged);
            // 
            // lblSelectDB
            // 
            resources.ApplyResources(this.lblSelectDB, "lblSelectDB");
            this.lblSelectDB.Name = "lblSelectDB";
            // 
            // SelectDBPage
            // 
            this.Name = "SelectDBPage";
            this.m_panelContent.ResumeLayout(false);
            this.m_panelContent.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_btnAvailDB;
        private System.Windows.Forms.RadioButton m_rbNewDB;
        private System.Windows.Forms.ListBox m_lbxAvailableDB;
        private System.Windows.Forms.RadioButton m_rbExistingDB;
        private System.Windows.Forms.Label lblSelectDB;

        #endregion
    }
}
