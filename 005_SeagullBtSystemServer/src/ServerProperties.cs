/*
 * Remotable endpoint through which a client reads and changes the data service configuration and
 * probes database connectivity, schema version and permissions. Each database call impersonates
 * the current Windows identity, opens its connection in a using block, and undoes the
 * impersonation in finally. Failures become return values rather than exceptions: an empty
 * version, a null schema, an error message, a DbAccess with ErrorMessage set, false, or
 * SetPropertiesResult.Failed.
 */
using System;
using System.Data;
using System.Security.Principal;
using System.Runtime.Remoting.Lifetime;

using Seagull.BtSystem;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
    //=========================================================================================
    /// <summary>Class that exposes methods for remoting the server properties.</summary>
	// -------------------------------------------------------------------------------------
	public class ServerProperties : MarshalByRefObject, IServerProperties
	{
        // -------------------------------------------------------------------------------------
        public override object InitializeLifetimeService()
        {
            // The lease starts at 30 seconds, and each remote call extends it to at least 30
            // seconds. Without a sponsor, an idle instance can be released about 30 seconds after
            // its last call.
            ILease lease = (ILease)base.InitializeLifetimeService();
            lease.InitialLeaseTime = TimeSpan.FromSeconds(30);
            lease.RenewOnCallTime = TimeSpan.FromSeconds(30);
            return lease;
        }

        // -------------------------------------------------------------------------------------
        public ILease GetLease()
        {
            return GetLifetimeService() as ILease;
        }

        // -------------------------------------------------------------------------------------
        public string GetServiceProperties(bool connectToDb, int connectionTimeout, object data)
        {
            WindowsImpersonationContext impersonationContext = null;

            // A value of 0 means the version could not be read. It becomes an empty string at the
            // end of this method.
            int nVersion = 0;
            if (connectToDb)
            {
                try
                {
                    impersonationContext = WindowsIdentity.GetCurrent().Impersonate();

                    // This uses the configured connection string with the caller's timeout. Any
                    // failure here leaves nVersion at 0.
                    using (EntityConnection conn = EntityFactory.CreateConnection(EntityFactory.ConnectionString, connectionTimeout, false, false) as EntityConnection)
                    {
                        conn.Open();
                        nVersion = VersionHelper.TryCheckVersion(conn.Connection);
                        conn.Close();
                    }
                }
                catch
                {
                }
                finally
                {
                    if (impersonationContext != null) impersonationContext.Undo();
                }
            }

            // The version is written into the shared DataServiceOptions before serializing, so the
            // stored options also carry the last version read.
            ServiceProperties.DataServiceOptions.Database.Version = (nVersion != 0) ? nVersion.ToString() : string.Empty;
            return XmlDataService.Serialize(ServiceProperties.DataServiceOptions);
        }

        // -------------------------------------------------------------------------------------
        public SetPropertiesResult SetServiceProperties(string xmlNew, string xmlOld, PropertiesActions action, int connectionTimeout, object data)
        {
            try
            {
                XmlDataService newProperties = XmlDataService.Deserialize(xmlNew);

                // The old settings are diffed in only when UseDiff is requested and the old XML is
                // supplied.
                if (action == PropertiesActions.UseDiff && xmlOld != null)
                {
                    XmlDataService oldProperties = XmlDataService.Deserialize(xmlOld);
                    newProperties.Diff(oldProperties);
                }

                ServiceProperties.DataServiceOptions.Update(newProperties);
                // Settings are saved only when Apply returns true. A false result returns Failed
                // without logging, while an exception is logged and then returns Failed.
                if (ServiceProperties.Apply(true))
                {
                    ServiceProperties.Save();
                    return SetPropertiesResult.Success;
                }
            }
            catch (Exception e)
            {
                DataServiceTrace.TraceErrorNoDb(MsgNum.BT_SERVICE_ERROR_10052,
                                                BtStrings.IDS_AN_ERROR_OCCURRED_WHILE_CHANGING_SERVER_CONFIGURATION,
                                                e);
            }

            return SetPropertiesResult.Failed;
        }

        // -------------------------------------------------------------------------------------
        public DataTable GetDatabaseSchema(object data)
        {
            WindowsImpersonationContext impersonationContext = null;

            try
            {
                impersonationContext = WindowsIdentity.GetCurrent().Impersonate();

                // This reads from the configured database. Any failure returns null, so callers
                // cannot tell which step failed.
                using (EntityConnection conn = EntityFactory.CreateConnection(false) as EntityConnection)
                {
                    conn.Open();
                    DataTable schema = VersionHelper.GetDatabaseSchema(conn.Connection);
                    conn.Close();
                    return schema;
                }
            }
            catch
            {
            }
            finally
            {
                if (impersonationContext != null) impersonationContext.Undo();
            }

            return null;
        }

        // -------------------------------------------------------------------------------------
        public string TestConnection(object data)
        {
            WindowsImpersonationContext impersonationContext = null;

            try
            {
                impersonationContext = WindowsIdentity.GetCurrent().Impersonate();

                using (EntityConnection conn = EntityFactory.CreateConnection(false) as EntityConnection)
                {
                    conn.Open();
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                // This returns the composite exception text on failure. Null means the connection
                // opened and closed successfully.
                return DataServiceTrace.ExceptionCompositeMessage(e);
            }
            finally
            {
                if (impersonationContext != null) impersonationContext.Undo();
            }

            return null;
        }

        // -------------------------------------------------------------------------------------
        public string TestConnection(string connectionString, bool testDbVersion, object data)
        {
            WindowsImpersonationContext impersonationContext = null;

            try
            {
                impersonationContext = WindowsIdentity.GetCurrent().Impersonate();

                using (EntityConnection conn = EntityFactory.CreateConnection(connectionString, testDbVersion) as EntityConnection)
                {
                    conn.Open();
					// Success also requires that the login can switch to the master database.
					conn.ChangeDatabase("master");
					conn.Close();
                }
            }
            catch (Exception e)
            {
                return DataServiceTrace.ExceptionCompositeMessage(e);
            }
            finally
            {
                if (impersonationContext != null) impersonationContext.Undo();
            }

            return null;
        }

        // -------------------------------------------------------------------------------------
        public DbAccess TestDbAccess(string connectionString, bool testDbVersion, object data)
        {
			DbAccess dbAccess = new DbAccess();
            WindowsImpersonationContext impersonationContext = null;

            try
            {
                impersonationContext = WindowsIdentity.GetCurrent().Impersonate();

                using (EntityConnection queryableConn = EntityFactory.CreateConnection(connectionString, testDbVersion) as EntityConnection)
                {
                    queryableConn.Open();

                    // Each capability flag is set only after its step succeeds, and the first
                    // exception stops the sequence. For example, if Insert works but Update
                    // throws, only CanInsert is set and ErrorMessage holds the exception text.
                    TestEntity testEntity = EntityFactory.CreateEntity<TestEntity>(queryableConn);
                    testEntity.Value = 1;
                    // The ID returned by Insert identifies the test row for the later update, find
                    // and delete.
                    testEntity.Id = testEntity.Insert(false);
					dbAccess.CanInsert = true;

                    testEntity.Value = 2;
                    testEntity.Update(false, true);
					dbAccess.CanUpdate = true;

                    testEntity.Find(false, false, ETableLockType.RowShareLock);
					dbAccess.CanSelect = true;

                    testEntity.Delete(false);
					dbAccess.CanDelete = true;

                    queryableConn.Close();
                }
            }
            catch (Exception e)
            {
				dbAccess.ErrorMessage = DataServiceTrace.ExceptionCompositeMessage(e);
            }
            finally
            {
                if (impersonationContext != null) impersonationContext.Undo();
            }

			return dbAccess;
        }

		// -------------------------------------------------------------------------------------
		public bool IsDbUpgradeRequired(string sConnectionString)
		{
			WindowsImpersonationContext impersonationContext = null;

			try
			{
				impersonationContext = WindowsIdentity.GetCurrent().Impersonate();

				// A null or empty argument falls back to the configured connection string.
				string sConn = string.IsNullOrEmpty(sConnectionString) ? EntityFactory.ConnectionString : sConnectionString;
				using (EntityConnection conn = EntityFactory.CreateConnection(sConn, false) as EntityConnection)
				{
					int iDbVersion = 0;
					string sError = string.Empty;

					// If the version cannot be read, or anything throws, the method reports that
					// no upgrade is required.
					if (DbSchemaVersion.GetVersion(conn.Connection, out iDbVersion, out sError))
						return DbSchemaVersion.IsUpgradeRequired(iDbVersion);
				}
			}
			catch
			{
			}
			finally
			{
				if (impersonationContext != null) impersonationContext.Undo();
			}

			return false;
		}

		// -------------------------------------------------------------------------------------
		public int ExpectedSchemaVersion()
		{
			// This is the schema version the server expects, which a client can compare with the
			// value from GetServiceProperties.
			return DbSchemaVersion.ExpectedSchemaVersion;
		}
	}
}
