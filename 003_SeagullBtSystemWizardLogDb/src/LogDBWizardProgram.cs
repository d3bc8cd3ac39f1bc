using System;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Wizard.LogDb.Common;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Starts the wizard: reads the command line, connects to the data service and reads its
    /// settings, then shows the wizard window.
    /// </summary>
    internal class LogDBWizardProgram
    {
        private WizardConfiguration m_config = WizardConfiguration.Instance;
        private WizardEngine m_engine = WizardEngine.Instance;
        private IntPtr m_parentHWND = IntPtr.Zero;
        private bool? m_bEnableMaintenance;
        private DialogResult m_result = DialogResult.None;

        public LogDBWizardProgram()
        {
            m_config.Initialize();
            UiHelper.OnQueryAppName += delegate { return BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME; };
        }

        /// <summary>
        /// How the wizard window closed; Abort when the data service could not be reached.
        /// </summary>
        public DialogResult Result
        {
            get { return m_result; }
        }

        /// <summary>
        /// In passive mode initialization errors are thrown as SeagullMessageException.
        /// </summary>
        public void SetPassive(bool bPassive)
        {
            m_config.PassiveMode = bPassive;
        }

        /// <summary>
        /// Reads the switches /Language=culture, /ParentHWND=handle, /Upgrade and
        /// /EnableMaintenance=true|false; false for any other argument or a bad value.
        /// </summary>
        public bool EvaluateBaseParameters(string[] args)
        {
            string sLanguage = null;
            foreach (string arg in args)
            {
                int pos = arg.IndexOf('=');
                string sName = pos < 0 ? arg : arg.Substring(0, pos);
                string sValue = pos < 0 ? null : arg.Substring(pos + 1);
                if (Utils.EqualInvariantCultureIgnoreCase(sName, "/Language") && sValue != null)
                {
                    sLanguage = sValue;
                }
                else if (Utils.EqualInvariantCultureIgnoreCase(sName, "/ParentHWND") && sValue != null)
                {
                    long handle;
                    if (!long.TryParse(sValue, out handle))
                        return false;
                    m_parentHWND = new IntPtr(handle);
                }
                else if (Utils.EqualInvariantCultureIgnoreCase(sName, "/Upgrade") && sValue == null)
                {
                    m_config.UpgradeOnlyMode = true;
                }
                else if (Utils.EqualInvariantCultureIgnoreCase(sName, "/EnableMaintenance") && sValue != null)
                {
                    bool bEnable;
                    if (!bool.TryParse(sValue, out bEnable))
                        return false;
                    m_bEnableMaintenance = bEnable;
                }
                else
                {
                    return false;
                }
            }
            m_engine.InitializeLanguage(sLanguage);
            return true;
        }

        /// <summary>
        /// Shows the wizard (owned by owner, else by the /ParentHWND window) until it closes.
        /// </summary>
        public void Run(IWin32Window owner)
        {
            m_engine.InitializeLogFileName(null);
            m_config.InitializeSqlServerInstallerPath(null);
            if (m_parentHWND != IntPtr.Zero)
                Logger.ParentWindow = new Win32Handle(m_parentHWND);

            try
            {
                bool bConnected = m_engine.ConnectToBss();
                if (bConnected)
                {
                    m_engine.LoadBssSettings();
                    // The setup dialog passes the service's maintenance switch for the plan offered.
                    if (m_bEnableMaintenance.HasValue)
                        m_config.MaintenanceSettings.Enable = m_bEnableMaintenance.Value;
                }
                else
                {
                    m_engine.InitializationError(SeagullMessage.MsgNum.IDS_DATASERVICE_CONNECT_ERR3,
                        BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME, BtStrings.IDS_DATASERVICE_NAME, m_config.BssHost.GetFullName());
                }

                if (m_config.InitializationErrorMsg.HasValue)
                    SeagullMessage.Show(owner, m_config.InitializationErrorMsg.Value, m_config.InitializationErrors);
                if (!bConnected)
                {
                    m_result = DialogResult.Abort;
                    return;
                }

                using (LogDBWizardForm form = new LogDBWizardForm())
                {
                    m_result = form.ShowDialog(owner ?? (m_parentHWND == IntPtr.Zero ? null : Logger.ParentWindow));
                }
            }
            finally
            {
                m_engine.Shutdown();
            }
        }
    }
}
