/*
 * Holds the service details that the page displays, starting as empty strings and Stopped.
 * UpdateValues replaces all four values at once, and CopyVitals copies another instance through
 * it.
 */
using System;

using Seagull.Security;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// Holds information about the current Service to update the UI quickly
    /// </summary>
    public class ServiceInformation
    {
        public string ServiceNameId
        {
            get { return m_sServiceNameId; }
        }
        public string Version
        {
            get { return m_sVersion; }
        }
        public ServiceStatus Status
        {
            get { return m_status; }
        }

        public string LogOnAs
        {
            get { return m_sLogOnAs; }
        }

        /// <summary>
        /// Defaults shown until the first update.
        /// </summary>
        string m_sServiceNameId = String.Empty;
        string m_sVersion = String.Empty;
        ServiceStatus m_status = ServiceStatus.Stopped;
        string m_sLogOnAs = String.Empty;

        public ServiceInformation()
        {
        }
        public ServiceInformation(string nameId, string ver, ServiceStatus svcstatus, string account)
        {
            UpdateValues(nameId, ver, svcstatus, account);
        }

        public void CopyVitals(ServiceInformation rhs)
        {
            // A null source leaves the current values untouched.
            if (rhs == null)
                return;
            UpdateValues(rhs.ServiceNameId, rhs.Version, rhs.Status, rhs.LogOnAs);
        }

        public void UpdateValues(string nameId, string ver, ServiceStatus svcstatus, string account)
        {
            // Values are stored as given, with no null checks, so a null argument reaches the
            // properties.
            m_sServiceNameId = nameId;
            m_sVersion = ver;
            m_status = svcstatus;
            m_sLogOnAs = account;
        }
    }
}
