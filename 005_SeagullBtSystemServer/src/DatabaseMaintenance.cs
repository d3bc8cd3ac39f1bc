/*
 * Exposes database maintenance (backup, restore, purge and maintenance-plan queries) through the
 * IMaintainDb interface, and deriving from MarshalByRefObject lets remoting callers reach it by
 * reference across application domains. It keeps no state of its own. Every member forwards its
 * arguments to the shared DbMaintenanceManager and returns the manager's result unchanged, so any
 * queuing, locking or validation happens in that manager.
 */
using System;

using Seagull.BtSystem;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Interfaces;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Summary description for DatabaseMaintenance.
	/// </summary>
	class DatabaseMaintenance : MarshalByRefObject, IMaintainDb
	{
		#region IMaintainDb Members
		public int Backup(string sConnectionString, string sBackupFile, bool bIsDifferential)
		{
			DbMaintenanceManager	mgr = DbMaintenanceManager.Instance;
			// The int returned by the manager is passed straight back without being interpreted
			// here, so callers must read it by the manager's conventions.
			return mgr.RunBackup (sConnectionString, sBackupFile, bIsDifferential);
		}

		public string GetBackupPath(string sConnectionString)
		{
			DbMaintenanceManager   mgr = DbMaintenanceManager.Instance;
			
			return mgr.GetBackupPath(sConnectionString);
		}

		public int Restore (string sBackupFile)
		{
			DbMaintenanceManager	mgr = DbMaintenanceManager.Instance;
			return mgr.RunRestore(sBackupFile);
		}

		public int Purge ()
		{
			DbMaintenanceManager	mgr = DbMaintenanceManager.Instance;
			return mgr.RunPurge();
		}

		public bool IsValidPlanId (int ID)
		{
			// Unlike the other members, this uses the manager's static check rather than the
			// shared instance.
			return DbMaintenanceManager.IsValidPlanId (ID);
		}

		public bool IsPlanComplete (int planID)
		{
			DbMaintenanceManager mgr = DbMaintenanceManager.Instance;
			return mgr.IsPlanComplete (planID);
		}

		public bool IsMaintenanceRunning ()
		{
			DbMaintenanceManager mgr = DbMaintenanceManager.Instance;
			return mgr.IsMaintenanceRunning();
		}

		public EPlanRunStatus GetPlanRunStatus (int planID)
		{
			DbMaintenanceManager mgr = DbMaintenanceManager.Instance;
			return mgr.GetPlanRunStatus (planID);
		}

		public DbMaintenanceInfo GetQueuedPlanInfo (int planID)
		{
			DbMaintenanceManager mgr = DbMaintenanceManager.Instance;
			return mgr.GetQueuedPlanInfo (planID);
		}

		public DbMaintenanceInfo GetScheduledPlanInfo (int planID, int timeout)
		{
			DbMaintenanceManager mgr = DbMaintenanceManager.Instance;
			return mgr.GetScheduledPlanInfo (planID, timeout);
		}

		public int RunMaintenanceImmediate ()
		{
			DbMaintenanceManager mgr = DbMaintenanceManager.Instance;
			// Starts plans through the same shared manager that IsMaintenanceRunning and
			// GetPlanRunStatus query, so those calls see its effect.
			return mgr.RunImmediately();
		}

		public void RefreshMaintenancePlans ()
		{
			DbMaintenanceManager mgr = DbMaintenanceManager.Instance;
			mgr.RefreshPlans();
		}
		#endregion
	}
}
