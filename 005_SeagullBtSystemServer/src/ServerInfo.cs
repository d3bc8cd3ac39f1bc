using System;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
    using System.Management;
    using System.Net;
    using Seagull.BtSystem.BtStringResources;
    using Seagull.BtSystem.DataAccess;

    /// <summary>
    /// This utility class identifies the server for the purpose of logging print jobs
    /// </summary>
    public static class ServerInfo
    {
        /// <summary>
        /// Clear the cached server information
        /// </summary>
        public static void Clear()
        {
            m_id = 0;
            m_ipAddress = string.Empty;
            m_serverName = string.Empty;
            m_serverDomain = string.Empty;
            m_partOfDomain = false;
        }
        
        public static string Name
        {
            get
            {
                InitializeNames();
                return m_serverName;    
            }
        }

        public static string Domain
        {
            get
            {
                InitializeNames();
                return m_serverDomain;    
            }
        }

        public static bool IsPartOfDomain
        {
            get
            {
                InitializeNames();
                return m_partOfDomain;
            }
        }

        private static void InitializeNames()
        {
            if (string.IsNullOrEmpty(m_serverName))
            {
                using (var o = new ManagementObject(@"Win32_ComputerSystem.Name='" + Environment.MachineName + "'"))
                {
                    m_serverDomain = Utils.ResolveDomainAlias((string)o["domain"]);
                    var domainRole = (ushort)o["DomainRole"];

                    // Get 'local' machine name including clusters if present
                    // This is the same mechanism used by Utils to implement UI 'local' machine name support
                    try
                    {
                        m_serverName = Utils.LocalMachineName;
                        if (string.IsNullOrEmpty(m_serverName))
                        {
                            throw new Exception();
                        }
                    }
                    catch
                    {
                        m_serverName = Environment.MachineName;
                    }

                    // domainRole 0 == standalone workstation, 1 == member workstation
                    // domainRole 2 == standalone server, 3 == member server
                    m_partOfDomain = (domainRole != 0 /* workstation */ && domainRole != 2 /* server */);
                }
            }
        }
         
        public static int GetId(bool bTraceToDb, EntityConnection connection)
        {
            bool dontCare = false;
            try
            {
                InitializeNames();
                if (m_id == 0)
                {
                    var record = EntityFactory.CreateEntity<ServersEntity>(connection);
                    record.Name = m_serverName;

                    if (m_partOfDomain)
                    {
                        record.Domain = m_serverDomain;
                    }
                    else
                    {
                        record.Workgroup = m_serverDomain;
                    }
                    m_id = record.SaveUnique(out dontCare);
                }
            }
            catch(Exception ex)
            {
                throw new EntityException(bTraceToDb, BtStrings.IDS_CANNOT_SELECT_SERVER_ID_RECORD, ex);
            }

            return m_id;
        }

        /// <summary>
        /// Look up the id for a server (given server name, domain, and whether
        /// the server is part of a domain) when the name and domain NEED NOT be
        /// the name and domain of the server running the BarTender LS code.
        /// </summary>
        /// <param name="bTraceToDb">if set to <c>true</c> [b trace to db].</param>
        /// <param name="connection">The connection.</param>
        /// <param name="name">The name.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="partOfDomain">if set to <c>true</c> [part of domain].</param>
        public static int GetId(bool bTraceToDb, EntityConnection connection, string name, string domain, bool partOfDomain)
        {
            try
            {
                InitializeNames();
                if ((partOfDomain != m_partOfDomain) ||
                    (name.EqualInvariantCultureIgnoreCase(m_serverName) == false) ||
                    (m_serverDomain.EqualInvariantCultureIgnoreCase(domain) == false))
                {
                    var record = EntityFactory.CreateEntity<ServersEntity>(connection);
                    record.Name = name;

                    if (partOfDomain)
                    {
                        record.Domain = domain;
                    }
                    else
                    {
                        record.Workgroup = domain;
                    }

                    bool dontCare;
                    return record.SaveUnique(out dontCare);
                }
                return GetId(bTraceToDb, connection);
            }
            catch (Exception ex)
            {
                throw new EntityException(bTraceToDb, BtStrings.IDS_CANNOT_SELECT_SERVER_ID_RECORD, ex);
            }
        }

        /// <summary>
        /// This function looks up a server by name, domain, and workgroup. If Domain is NOT empty,
        /// workgroup is ignored.
        /// </summary>
        /// <param name="bTraceToDb">if set to <c>true</c> [b trace to db].</param>
        /// <param name="connection">The connection.</param>
        /// <param name="name">The name.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="workgroup">The workgroup.</param>
        public static int GetId(bool bTraceToDb, EntityConnection connection, string name, string domain, string workgroup)
        {
            var partOfDomain = !string.IsNullOrEmpty(domain);
            return GetId(bTraceToDb, connection, name, partOfDomain ? domain : workgroup, partOfDomain);
        }

        private static void LookupIP()
        {
            var a = Dns.GetHostAddresses(m_serverName);
            if (a.Length > 0)
            {
                m_ipAddress = a[0].ToString();
            }
        }

        private static int m_id = 0;
        private static string m_ipAddress = string.Empty;
        private static string m_serverName = string.Empty;
        private static string m_serverDomain = string.Empty;
        private static bool m_partOfDomain = false;
    }
}
