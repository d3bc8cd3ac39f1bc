/*
 * A wizard page that lets the user turn database maintenance on or off and edit the maintenance
 * task in a setup dialog. It reads and writes the active maintenance settings held in the shared
 * wizard configuration. On a forward, non-refresh visit, Activate loads the enabled flag into the
 * checkbox and puts the engine's default record age into the label text. Deactivate writes the
 * checkbox state back. The setup button edits a clone of the first task and stores the result only
 * when the dialog returns OK, and the checkbox enables or disables that button.
 */
using System;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// This page asks the user if they want to enable database maintenance
	/// </summary>
	public class MaintenancePage : BaseActionPage
	{
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_btnSetupMaintenance;
        private System.Windows.Forms.Label lblDBMaintenance;
        private System.Windows.Forms.CheckBox m_chkEnableMaintenance;
        private System.Windows.Forms.TableLayoutPanel m_maintTLP;

        public MaintenancePage()
		{
            // Both constructors go through BasicInitialization, so the controls exist and the
            // label has passed through UiHelper.ReplaceIDSString before anything else touches
            // them.
            BasicInitialization();
            Title = BtStrings.IDS_WIZARD_DB_MAINTENANCE;
		}

        internal MaintenancePage(
            string sTitle,
            IWizardController parent,
            WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintenancePage));
            this.m_btnSetupMaintenance = new System.Windows.Forms.Button();
            this.lblDBMaintenance = new System.Windows.Forms.Label();
            this.m_chkEnableMaintenance = new System.Windows.Forms.CheckBox();
            this.m_maintTLP = new System.Windows.Forms.TableLayoutPanel();
            this.m_panelContent.SuspendLayout();
            this.m_maintTLP.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.m_maintTLP);
            this.m_panelContent.Controls.Add(this.lblDBMaintenance);
            // 
            // m_btnSetupMaintenance
            // 
            resources.ApplyResources(this.m_btnSetupMaintenance, "m_btnSetupMaintenance");
            this.m_btnSetupMaintenance.Name = "m_btnSetupMaintenance";
            this.m_btnSetupMaintenance.UseVisualStyleBackColor = true;
            this.m_btnSetupMaintenance.Click += new System.EventHandler(this.m_btnSetupMaintenance_Click);
            // 
            // lblDBMaintenance
            // 
            resources.ApplyResources(this.lblDBMaintenance, "lblDBMaintenance");
            this.lblDBMaintenance.Name = "lblDBMaintenance";
            this.lblDBMaintenance.UseCompatibleTextRendering = true;
            // 
            // m_chkEnableMaintenance
            // 
            resources.ApplyResources(this.m_chkEnableMaintenance, "m_chkEnableMaintenance");
            this.m_chkEnableMaintenance.Checked = true;
            this.m_chkEnableMaintenance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkEnableMaintenance.Name = "m_chkEnableMaintenance";
            this.m_chkEnableMaintenance.UseVisualStyleBackColor = true;
            this.m_chkEnableMaintenance.CheckedChanged += new System.EventHandler(this.m_chkEnableMaintenance_CheckedChanged);
            // 
            // m_maintTLP
            // 
            resources.ApplyResources(this.m_maintTLP, "m_maintTLP");
            this.m_maintTLP.Controls.Add(this.m_chkEnableMaintenance, 0, 0);
            this.m_maintTLP.Controls.Add(this.m_btnSetupMaintenance, 1, 0);
            this.m_maintTLP.Name = "m_maintTLP";
            // 
            // MaintenancePage
            // 
            this.Name = "MaintenancePage";
            this.m_panelContent.ResumeLayout(false);
            this.m_maintTLP.ResumeLayout(false);
            this.m_maintTLP.PerformLayout();
            this.ResumeLayout(false);
        }

        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
                return false;

            // A refresh keeps whatever the user has already set on the page instead of reloading
            // it from the configuration.
            if (bRefresh)
                return true;

            // Defaults are reloaded only on arrival from the previous page; coming back from a
            // later page keeps the value that Deactivate stored.
            if (direction != ENavigation.Forward)
                return true;

            // Make sure we update the default values for this page
            WizardEngine engine = WizardEngine.Instance;
            string sText = lblDBMaintenance.Text;
            int defaultAgeDays = engine.GetDefaultRecordAgeDays();
            // Swaps the literal "30" in the label for the engine's default, so "older than 30
            // days" becomes "older than 90 days" for a default of 90. A later forward visit finds
            // no "30" unless the default was itself 30, so the first replacement stays.
            lblDBMaintenance.Text = sText.Replace("30", defaultAgeDays.ToString());

            // Initialize the checkbox
            DataServiceMaintenance dsm = m_config.GetActiveMaintenance();
            // When this changes the value, CheckedChanged fires and sets the setup button's
            // Enabled state to match.
            m_chkEnableMaintenance.Checked = dsm.Enable;

            return true;
        }

        public override bool Deactivate(ENavigation direction)
        {
            if (!base.Deactivate(direction))
                return false;

            // Update the maintenance state
            DataServiceMaintenance dsm = m_config.GetActiveMaintenance();
            // Runs for every direction, so going Back also keeps the user's choice in the
            // configuration.
            dsm.Enable = m_chkEnableMaintenance.Checked;

            return true;
        }

        private void m_chkEnableMaintenance_CheckedChanged(object sender, EventArgs e)
        {
            m_btnSetupMaintenance.Enabled = m_chkEnableMaintenance.Checked;
        }

        private void m_btnSetupMaintenance_Click(object sender, EventArgs e)
        {
            MaintenanceSetupForm maintForm = new MaintenanceSetupForm(MaintenanceSetupForm.CallingApps.ButtonTalk);
            // The dialog works on a copy, so cancelling it leaves the configured task untouched.
            DataServiceMaintenanceTasksTask task = GetCopyOfActiveTask();
            maintForm.SetValue(task);
            if (maintForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                task = maintForm.GetValue() as DataServiceMaintenanceTasksTask;
                ReplaceActiveTask(task);
            }
        }

        ///////////////////////////////////////////////////////////////
        // Private routines
        //
        private void BasicInitialization()
        {
            InitializeComponent();
            UiHelper.ReplaceIDSString(lblDBMaintenance);
        }

        private DataServiceMaintenanceTasksTask GetCopyOfActiveTask()
        {
            DataServiceMaintenance dsm = m_config.GetActiveMaintenance();
            // Only the first task is edited. A null or empty task array yields a new default task
            // instead.
            if ((dsm.Tasks != null) && (dsm.Tasks.Length > 0))
                return dsm.Tasks[0].Clone() as DataServiceMaintenanceTasksTask;

            return new DataServiceMaintenanceTasksTask();
        }

        private void ReplaceActiveTask(DataServiceMaintenanceTasksTask task)
        {
            DataServiceMaintenance dsm = m_config.GetActiveMaintenance();
            // Only slot 0 is replaced and any further tasks stay. When no array exists, a
            // one-element array is created.
            if ((dsm.Tasks != null) && (dsm.Tasks.Length > 0))
                dsm.Tasks[0] = task;
            else
                dsm.Tasks = new DataServiceMaintenanceTasksTask[1] { task };
        }
    }
}
