using System;
using Seagull.BtSystem.Client;

namespace Seagull.BtSystem.Setup
{
    partial class DatabaseControl
    {
        /// <summary>
        /// The helper whose settings the page shows; a new helper (after the wizard ran) is read again.
        /// </summary>
        ServiceClientHelper m_shownHelper = null;

        /// <summary>
        /// Shows the service's connection string, cache and message settings, once per helper so
        /// edits survive switching tabs, and the connection status.
        /// </summary>
        private void RefreshPageInfo()
        {
            if (m_ClientHelper != null && m_ClientHelper != m_shownHelper)
            {
                m_shownHelper = m_ClientHelper;
                m_sConnection = m_ClientHelper.GetConnectionString();
                m_CacheLog.Checked = m_ClientHelper.CacheEnabled;
                m_MinFreeSpace.Value = Math.Min(Math.Max(m_ClientHelper.CacheMinSize, m_MinFreeSpace.Minimum), m_MinFreeSpace.Maximum);
                m_MessagesType = m_ClientHelper.DatabaseMessagesSettings;
            }
            if (m_parentForm != null)
            {
                m_parentForm.GetConnectionInfo(m_connInfo);
            }
            RefreshStatusInfo();
        }
    }
}
