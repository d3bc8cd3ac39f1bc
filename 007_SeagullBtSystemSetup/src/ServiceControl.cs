/*
 * Settings page that shows the service's name, version, logon account and running state. While the
 * page is active, these are refreshed once per second. The parent LogDBSetupForm supplies both the
 * client helper and the service details. Init stores the form, and Active(true) reruns Init and
 * starts the timer. On each tick the form refills m_serviceInfo, and RefreshPageInfo then copies
 * it into the labels.
 */
using System;
using System.Windows.Forms;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// Control to express the current state of the Service.
    /// </summary>
    public partial class ServiceControl : UserControl, ILogDBSetupTabPage
    {
        /// <summary>
        /// Set only when Init gets a non-null form; while it is null, timer ticks do nothing.
        /// </summary>
        LogDBSetupForm m_parentForm = null;

        ServiceClientHelper m_ClientHelper;

        /// <summary>
        /// Reused buffer that the parent form fills on each Init and each tick.
        /// </summary>
        ServiceInformation m_serviceInfo = new ServiceInformation();

        private bool m_bReadOnly;
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(false)]
        public bool ReadOnly
        {
            get { return m_bReadOnly; }
            set { m_bReadOnly = value; }
        }

        public ServiceControl()
        {
            InitializeComponent();
            // Might improve animation if the parent control is drawing all subclients, otherwise our own painting
            // may be lost if the window gets dragged/painted over the top of us.
            DoubleBuffered = true;
        }

        /// <summary>
        /// Fires every 1000 ms, as set in the designer.
        /// </summary>
        private void m_updateTimer_Tick(object sender, EventArgs e)
        {
            if (m_parentForm != null)
            {
                m_parentForm.GetServiceInfo(m_serviceInfo);
                RefreshPageInfo();
            }
        }

        /// <summary>
        /// In the designer this returns before touching the timer or parent. Activation calls Init
        /// with the stored form, so Init must already have received a form for the page to fill.
        /// </summary>
        public void Active(bool bOnOff)
        {
            if (DesignMode)
            {
                return;
            }
            if (bOnOff == true)
            {
                Init(m_parentForm);
                m_updateTimer.Start();
            }
            else
            {
                m_updateTimer.Stop();
            }
        }

        public void Save()
        {
            if (m_bReadOnly)
            {
            }
        }

        public void CancelSave()
        {
        }

        public void Init(LogDBSetupForm theForm)
        {
            if (theForm != null)
            {
                m_parentForm = theForm;
                m_ClientHelper = theForm.ClientHelper;
                m_parentForm.GetServiceInfo(m_serviceInfo);
            }
            // Without a client helper no refresh happens here, so the labels keep their previous
            // text.
            if (m_ClientHelper == null)
            {
                return;
            }
            RefreshPageInfo();
        }

        public bool IsValid()
        {
            return true;
        }

        private void RefreshPageInfo()
        {
            // Match the enumeration to a string in the current resource
            if (!String.IsNullOrEmpty(m_serviceInfo.ServiceNameId))
            {
                // ServiceNameId is a resource key; the label shows the string it names in the
                // current BtStrings culture, and an empty key gives an empty label.
                m_Name.Text = BtStrings.ResourceManager.GetString(m_serviceInfo.ServiceNameId,
                    BtStrings.Culture);
            }
            else
            {
                m_Name.Text = String.Empty;
            }
            m_Version.Text = m_serviceInfo.Version;
            m_Logon.Text = m_serviceInfo.LogOnAs;

            string statusText = "";
            // A failed connection test shows Stopped whatever the stored status says; with no
            // helper the test is skipped.
            if (m_ClientHelper != null && m_ClientHelper.TestServiceConnection() == false)
            {
                statusText = BtStrings.IDS_STOPPED;
            }
            else
            {
                // Statuses other than Running and Stopped leave the label empty.
                switch (m_serviceInfo.Status)
                {
                    case ServiceStatus.Running:
                        {
                            statusText = BtStrings.IDS_RUNNING;
                        }
                        break;
                    case ServiceStatus.Stopped:
                        {
                            statusText = BtStrings.IDS_STOPPED;
                        }
                        break;
                }
            }

            m_Status.Text = statusText;
        }
    }
}
