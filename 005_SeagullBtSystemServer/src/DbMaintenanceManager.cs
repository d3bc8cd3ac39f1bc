/*
 * Runs database maintenance (backup, restore, purge and configured plans) on background threads,
 * and keeps an in-memory store of Guid-keyed requests that reports when it has stayed empty. The
 * singleton manager is the worker of a monitor thread that waits on a refresh event and a
 * run-immediate event. On each pass it reloads plans when needed, drops finished trackers, queues
 * due plans and hands queued plans to a separate worker thread. Callers get a plan ID from the Run
 * methods and poll status through the tracker list, which a reader-writer lock guards; the
 * configured plan list is guarded by locking the list itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Management;
using System.Threading;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
	class DbMaintenanceManager : IThreadWorker
	{
		#region Private Constants
		private const int        cnMonitorPeriod = 60000;					// 1 minute
		private const int        cnWorkerShutdownPeriod = 1000;				// 1 second
		/// <summary>
		/// Limit on the worker's elapsed run time; once it is exceeded, Execute sets NeedsReset and
		/// returns false.
		/// </summary>
		private static readonly TimeSpan  cnMaxWorkTime = TimeSpan.FromHours( 23 );	// Actually 24, but timeout is ( hours - 1 )
		private const string	cnsDataSource	= "data source";
		private const string	cnsCatalog		= "initial catalog";
		#endregion

		#region Protected Data Members
		protected TemplateThread			m_monitorThread;
		protected TemplateThread			m_workerThread;
		protected DbMaintenanceWorker		m_worker;

		protected List< DbMaintenancePlan >	m_plans;				// List of defined Maintenance Plans
		protected List< PlanTracker >		m_executingPlans;		// List of Plans that are executing or executed / scheduled
		protected ReaderWriterLock			m_rwPlanLock;			// Lock to use for Plans list
		protected AutoResetEvent			m_planRefreshEvent;		// Plans information is refreshed
		protected AutoResetEvent			m_runImmediateEvent;	// Trigger to run immediately

		/// <summary>
		/// Used only while constructing; Start replaces the monitor's timeout with cnMonitorPeriod.
		/// </summary>
		protected TimeSpan					m_synchroTimeout;

		/// <summary>
		/// NextPlanId increments before returning, so the first ID handed out is int.MinValue + 1.
		/// </summary>
		protected int						m_nextPlanId = int.MinValue;
		protected object					m_idLock = new object();

		/// <summary>
		/// Set when the worker has run longer than cnMaxWorkTime, and cleared at the start of
		/// Reset.
		/// </summary>
		protected bool						m_bNeedReset = false;
		/// <summary>
		/// Holds the LoadedFromDb flag of the last plan built by LoadMaintenancePlans; while it is
		/// false and the connection string is usable, Execute reloads the plans on every pass.
		/// </summary>
		protected bool						m_bPlansLoaded = false;
		#endregion
		private static readonly DbMaintenanceManager m_Instance = null;
		public static DbMaintenanceManager Instance { get { return m_Instance; } }
		/// <summary>
		/// The static constructor builds the single instance, so Instance is non-null from the
		/// first access to the type.
		/// </summary>
		static DbMaintenanceManager()
		{
				m_Instance = new DbMaintenanceManager();
		}

		protected DbMaintenanceManager()
		{
			m_monitorThread			= new TemplateThread();
			m_worker						= new DbMaintenanceWorker();
			m_workerThread			= new TemplateThread();
			m_workerThread.Worker	= m_worker;

			m_plans				= new List<DbMaintenancePlan>();
			m_executingPlans  	= new List<PlanTracker>();
			m_rwPlanLock		= new ReaderWriterLock();
			m_planRefreshEvent	= new AutoResetEvent( false );
			m_runImmediateEvent = new AutoResetEvent( false );

			m_synchroTimeout	= TimeSpan.FromSeconds(1);

			// Populate the monitor thread
			m_monitorThread.SyncroTimeout = m_synchroTimeout;
			// Execute compares context.TriggeredHandle with these events to tell a plan refresh
			// from a timed pass.
			m_monitorThread.AddWaitHandle( m_planRefreshEvent, false );
			m_monitorThread.AddWaitHandle( m_runImmediateEvent, false );
		}

		/// <summary>
		/// Any value other than the uninitialized sentinel counts as valid, including int.MaxValue,
		/// which the Run methods return for "busy".
		/// </summary>
		public static bool IsValidPlanId( int id )
		{
			return ( !DbMaintenanceInfo.IsUninitializedId( id ) );
		}

		#region Public Interface

		public bool Start()
		{
			m_monitorThread.SyncroTimeout = TimeSpan.FromMilliseconds( cnMonitorPeriod );
			// This instance becomes the monitor thread's IThreadWorker, so Initialize, Execute,
			// Reset and Shutdown below are its callbacks.
			m_monitorThread.Worker = this;
			return m_monitorThread.Start();
		}

		public bool Stop()
		{
			return m_monitorThread.Stop( TimeSpan.FromSeconds( 5 ) );
		}

		/// <summary>
		/// Returns int.MaxValue while any tracker is Unknown, Queued or InProgress; NextPlanId
		/// never issues int.MaxValue, so that value cannot clash with a real plan ID.
		/// </summary>
		public int RunBackup( string sConnectionString, string sBackupFile, bool bIsDifferential )
		{
			if ( IsMaintenanceRunning() )
			{
				return int.MaxValue;
			}

			DbMaintenancePlan plan = PreparePlan( EMaintenanceTypes.BACKUP );
			plan.ConnectionString = sConnectionString;
			plan.BackupDevice = sBackupFile;
			plan.Differential = bIsDifferential;

			// Queued without a copy, so the ID returned to the caller is the ID of the very plan
			// object being tracked.
			QueuePlanForExecution( plan, false );

			// Wakes the monitor thread through one of its wait handles instead of leaving the plan
			// for the next timed pass.
			m_runImmediateEvent.Set();

			return plan.ID;
		}

		public string GetBackupPath( string sConnectionString )
		{
			DbGetBackupPathCommand command = new DbGetBackupPathCommand();
			// A null or empty argument falls back to the application's default connection string.
			command.ConnectionString = ( string.IsNullOrEmpty( sConnectionString ) ? EntityFactory.ConnectionString : sConnectionString );
			command.Execute();
			return command.BackupPath;
		}

		public int RunRestore( string sBackupFile )
		{
			if ( IsMaintenanceRunning() )
			{
				return int.MaxValue;
			}

			// No connection string is set here; the database name and source come from the service
			// configuration in PreparePlan.
			DbMaintenancePlan plan = PreparePlan( EMaintenanceTypes.RESTORE );
			plan.BackupDevice = sBackupFile;
			plan.Differential = false;

			QueuePlanForExecution( plan, false );

			m_runImmediateEvent.Set();

			return plan.ID;
		}

		public int RunPurge()
		{
			if ( IsMaintenanceRunning() )
			{
				return int.MaxValue;
			}

			DbMaintenancePlan plan = PreparePlan( EMaintenanceTypes.PURGE );

			QueuePlanForExecution( plan, false );

			m_runImmediateEvent.Set();

			return plan.ID;
		}

		public void RefreshPlans()
		{
			m_planRefreshEvent.Set();
		}

		/// <summary>
		/// Only the first configured plan is run, as a copy, so the configured plan's own state is
		/// left alone; with no plans it returns the uninitialized ID.
		/// </summary>
		public int RunImmediately()
		{
			if ( IsMaintenanceRunning() )
			{
				return int.MaxValue;
			}

			int nPlanId = DbMaintenanceInfo.UninitializedId;
			lock ( m_plans )
			{
				if ( 0 == m_plans.Count )
				{
					return DbMaintenanceInfo.UninitializedId;
				}

				DbMaintenancePlan plan = new DbMaintenancePlan( m_plans[ 0 ] );

				// Fills in a missing database name or source from the configured connection string
				// before queueing.
				if ( string.IsNullOrEmpty( plan.DbName ) || string.IsNullOrEmpty( plan.DbSource ) )
				{
					string sDatabase	= string.Empty;
					string sDatasource	= string.Empty;
					GetDatabaseDatasource( ref sDatabase, ref sDatasource );
					plan.UpdateDBInformation( sDatasource, sDatabase );
				}

				// Copy the plan in the computed argument
				nPlanId = plan.ID;
				// Called while m_plans is locked, so the plan list lock is taken before the
				// tracker writer lock, the same order QueueScheduledPlans uses.
				QueuePlanForExecution( plan, false );
			}

			m_runImmediateEvent.Set();

			return nPlanId;
		}

		public bool IsMaintenanceRunning()
		{
			bool bIsMaintenanceRunning = false;

			m_rwPlanLock.AcquireReaderLock( -1 );
			if ( 0 != m_executingPlans.Count )
			{
				foreach ( PlanTracker planTracker in m_executingPlans )
				{
					EPlanRunStatus runStatus = planTracker.RunStatus;
					// A tracker whose plan is null reads as Unknown and therefore also counts as
					// running.
					if ( EPlanRunStatus.Unknown == runStatus || EPlanRunStatus.Queued == runStatus || EPlanRunStatus.InProgress == runStatus )
					{
						bIsMaintenanceRunning = true;
						break;
					}
				}
			}
			m_rwPlanLock.ReleaseReaderLock();

			return bIsMaintenanceRunning;
		}

		public bool IsPlanComplete( int planID )
		{
			if ( !IsValidPlanId( planID ) )
			{
				return false;
			}

			bool bComplete = false;

			m_rwPlanLock.AcquireReaderLock( -1 );
			foreach ( PlanTracker planTracker in m_executingPlans )
			{
				if ( planTracker.Plan.ID == planID )
				{
					bComplete = (   ( EPlanRunStatus.Complete == planTracker.RunStatus ) ||
									( EPlanRunStatus.CompleteDeferred == planTracker.RunStatus ) );
					break;
				}
			}
			m_rwPlanLock.ReleaseReaderLock();

			return bComplete;
		}

		public EPlanRunStatus GetPlanRunStatus( int planID )
		{
			if ( !IsValidPlanId( planID ) )
			{
				return EPlanRunStatus.Unknown;
			}

			EPlanRunStatus planRunStatus = EPlanRunStatus.Unknown;

			m_rwPlanLock.AcquireReaderLock( -1 );
			foreach ( PlanTracker planTracker in m_executingPlans )
			{
				if ( planTracker.Plan.ID == planID )
				{
					planRunStatus = planTracker.RunStatus;
					break;
				}
			}
			m_rwPlanLock.ReleaseReaderLock();

			return planRunStatus;
		}

		/// <summary>
		/// With the uninitialized ID it returns the first InProgress plan; otherwise it returns the
		/// plan with that ID, or null when nothing matches.
		/// </summary>
		public DbMaintenanceInfo GetQueuedPlanInfo( int planID )
		{
			DbMaintenanceInfo info = null;

			m_rwPlanLock.AcquireReaderLock( -1 );
			if ( 0 != m_executingPlans.Count )
			{
				foreach ( PlanTracker planTracker in m_executingPlans )
				{
					// Is this has to be matched to the @param or to a plan currently executing?
					bool bMatch = false;

					if ( planID == DbMaintenanceInfo.UninitializedId )
					{
						// If we are looking for any executing plan (uninitialized @param), then check the state
						if ( planTracker.RunStatus == EPlanRunStatus.InProgress )
						{
							bMatch = true;
						}
					}
					else if ( planID == planTracker.Plan.ID )
					{
						// We are looking for a specific plan, does it match the Tracker?
						bMatch = true;
					}

					// This is the correct plan
					if ( bMatch )
					{
						if ( planTracker.RunStatus == EPlanRunStatus.Complete )
						{
							// Reading a Complete plan marks it CompleteDeferred; both states are
							// removed once they are more than five minutes old.
							planTracker.RunStatus = EPlanRunStatus.CompleteDeferred;
						}

						info = new DbMaintenanceInfo();
						planTracker.Plan.GetInfo( info );

						break;
					}
				}
			}
			m_rwPlanLock.ReleaseReaderLock();

			return info;
		}

		public DbMaintenanceInfo GetScheduledPlanInfo( int planID, int timeout )
		{
			DbMaintenanceInfo info = null;

			// Quick exit without the lock; the count is checked again under the lock because the
			// list can be cleared by a reload in between.
			if ( null == m_plans || 0 == m_plans.Count )
			{
				return info;
			}

			DbMaintenancePlan planCopy = null;
			lock ( m_plans )
			{
				if ( 0 == m_plans.Count )
				{
					return info;
				}
				planCopy = new DbMaintenancePlan( m_plans[ 0 ] );
			}

			// The database refresh runs on the copy outside the lock, so a slow query does not
			// block plan loading or scheduling.
			planCopy.RefreshStatusFromDb( timeout );

			info = new DbMaintenanceInfo();
			planCopy.GetInfo( info );

			return info;
		}

		#endregion

		#region IThreadWorker Implementation
		public bool NeedsReset
		{
			get { return m_bNeedReset; }
		}

		public bool Initialize( TemplateThread context )
		{
			// Plans are loaded before the worker thread starts, so the first Execute pass already
			// has a plan list.
			LoadMaintenancePlans( (int)MappedConnection.TimeoutValue.normal );
			return m_workerThread.Start();
		}

		/// <summary>
		/// Each pass runs in a fixed order: connection check, reload if needed, run-time limit,
		/// refresh request, removal of finished trackers, scheduling, then submission.
		/// </summary>
		public bool Execute( TemplateThread context )
		{
			bool bConnected = false;
			bool bExecuteConditions = CanRunPlans( out bConnected );
			if( bConnected && !m_bPlansLoaded )
			{
				LoadMaintenancePlans( (int)MappedConnection.TimeoutValue.normal );
			}
			else if( !bConnected )
			{
				// Without a usable connection string the pass is skipped but the monitor keeps
				// running.
				return true;
			}

			TimeSpan tsRunTime = m_worker.ElapsedRunTime;
			if( tsRunTime > cnMaxWorkTime )
			{
				m_bNeedReset = true;
				return false; // We need to reset the service
			}

			// A refresh Event has been triggered
			if( context.TriggeredHandle == m_planRefreshEvent )
			{
				// A refresh request reloads with the "best" timeout rather than the "normal" one
				// used at startup.
				LoadMaintenancePlans( (int)MappedConnection.TimeoutValue.best );
			}

			DequeueCompletePlans();

			// When maintenance is disabled only scheduling is skipped; plans started by hand are
			// still submitted.
			if( bExecuteConditions )
			{
				QueueScheduledPlans();
			}

			SubmitQueuedPlans();

			return true;
		}

		/// <summary>
		/// Replaces the worker and its thread with new instances, giving up on the old thread after
		/// one second.
		/// </summary>
		public bool Reset( TemplateThread context )
		{
			m_bNeedReset    = false;

			m_workerThread.Stop( TimeSpan.FromMilliseconds( cnWorkerShutdownPeriod ) );
			m_workerThread = null;
			m_worker       = null;

			m_worker       = new DbMaintenanceWorker();
			m_workerThread = new TemplateThread();
			m_workerThread.Worker = m_worker;

			return m_workerThread.Start();
		}

		public bool Shutdown( TemplateThread context )
		{
			m_workerThread.Stop( TimeSpan.FromMilliseconds( cnWorkerShutdownPeriod ) );
			m_workerThread = null;
			m_worker       = null;

			return true;
		}

		public void OnException( Exception ex )
		{
			DataServiceTrace.TraceError(MsgNum.None, BtStrings.IDS_MAINTENANCETASKFAIL, ex);
		}
		#endregion

		#region Private Helpers

		/// <summary>
		/// Scheduled plans pass true, so the tracker holds a copy and the Queued status is not set
		/// on the configured plan; one-shot plans pass false.
		/// </summary>
		private void QueuePlanForExecution( DbMaintenancePlan plan, bool bCopyPlan )
		{
			PlanTracker planTracker = new PlanTracker( plan, bCopyPlan );

			try
			{
				m_rwPlanLock.AcquireWriterLock( -1 );
				m_executingPlans.Add( planTracker );
			}
			finally
			{
				m_rwPlanLock.ReleaseWriterLock();
			}
		}

		private void DequeueCompletePlans()
		{
			try
			{
				m_rwPlanLock.AcquireWriterLock( -1 );
				if ( 0 != m_executingPlans.Count )
				{
					// Removals are collected first because the list cannot be changed while it is
					// being enumerated.
					List< PlanTracker > toBeDeleted = new List< PlanTracker >();
					foreach ( PlanTracker planTracker in m_executingPlans )
					{
						if ( planTracker.CanRemove )
						{
							toBeDeleted.Add( planTracker );
						}
					}

					// Remove the stale plans
					foreach ( PlanTracker planTracker in toBeDeleted )
					{
						m_executingPlans.Remove( planTracker );
					}
					toBeDeleted.Clear();
				}
			}
			finally
			{
				m_rwPlanLock.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Every tracker still Queued at this point is handed to the worker; the tracker list is
		/// only read here.
		/// </summary>
		private void SubmitQueuedPlans()
		{
			m_rwPlanLock.AcquireReaderLock( -1 );
			foreach ( PlanTracker planTracker in m_executingPlans )
			{
				if ( planTracker.RunStatus == EPlanRunStatus.Queued )
				{
					m_worker.QueuePlan( planTracker.Plan );
				}
			}
			m_rwPlanLock.ReleaseReaderLock();
		}

		private void LoadMaintenancePlans( int timeout )
		{
			DataServiceMaintenance m = GetMaintenanceSettings();
			// When the settings or their task list are missing, the plans already loaded are kept.
			if ( null == m || null == m.Tasks )
			{
				return;
			}

			lock ( m_plans )
			{
				m_plans.Clear();
			}

			// Extract all plans from the configuration
			foreach ( DataServiceMaintenanceTasksTask configPlan in m.Tasks )
			{
				// Each reload builds new plan objects, and AddPlan gives each a new ID, so IDs of
				// configured plans change on every reload.
				DbMaintenancePlan plan = new DbMaintenancePlan( configPlan, timeout );
				m_bPlansLoaded = plan.LoadedFromDb;

				AddPlan( plan );
			}
		}

		private int AddPlan( DbMaintenancePlan plan )
		{
			int nPlanId;
			lock ( m_plans )
			{
				plan.ID = NextPlanId();
				m_plans.Add( plan );

				nPlanId = plan.ID;
			}

			return nPlanId;
		}

		/// <summary>
		/// For each due plan, the database name, source and file location are refreshed and the
		/// next run time is advanced on the configured plan itself before a copy is queued.
		/// </summary>
		private void QueueScheduledPlans()
		{
			lock ( m_plans )
			{
				foreach ( DbMaintenancePlan plan in m_plans )
				{
					if ( plan.IsTimeToRun )
					{
						// Update the DB name, Timeout & Backup Device
						string sDatabase	= string.Empty;
						string sDatasource	= string.Empty;
						GetDatabaseDatasource( ref sDatabase, ref sDatasource );
						plan.UpdateDBInformation( sDatasource, sDatabase );
						plan.UpdateFileLocation();

						// Schedule the plan for next run time
						plan.CalculateNextRunTime();
						plan.UpdateNextRunTime();

						// Queue the plan
						QueuePlanForExecution( plan, true );
					}
				}
			}
		}

		/// <summary>
		/// bConnected only means the connection string names both a data source and a catalog; no
		/// connection is opened here.
		/// </summary>
		private bool CanRunPlans( out bool bConnected )
		{
			bConnected = false;
			DbConnectionStringBuilder connectionStringBuilder = new DbConnectionStringBuilder();

			// Is the database settings available
			DataServiceDatabase database = GetDatabaseSettings();
			if ( null == database || null == database.ConnectionString || string.IsNullOrEmpty( database.ConnectionString.Value ) )
			{
				return false;
			}
			connectionStringBuilder.ConnectionString = database.ConnectionString.Value;

			// Test the validity of the Connection String
			if ( !connectionStringBuilder.ContainsKey( cnsDataSource ) || !connectionStringBuilder.ContainsKey( cnsCatalog ) )
			{
				return false;
			}

			bConnected = true;

			// Is Maintenance Enabled ?
			DataServiceMaintenance maintenance = GetMaintenanceSettings();
			// A missing maintenance section counts as enabled; only an explicit Enable of false
			// stops scheduling.
			if( null != maintenance && !maintenance.Enable )
			{
				return false;
			}
			// All conditions Met, go for it.
			return true;
		}

		private int NextPlanId()
		{
			int nextPlanId;
			lock ( m_idLock )
			{
				// Wraps before reaching int.MaxValue: from int.MaxValue - 2 the next ID is
				// int.MaxValue - 1, and the call after that restarts just above the uninitialized
				// sentinel.
				if ( m_nextPlanId >= int.MaxValue - 1 )
				{
					m_nextPlanId = DbMaintenanceInfo.UninitializedId + 1;
				}

				m_nextPlanId++;
				nextPlanId = m_nextPlanId;
			}

			return nextPlanId;
		}

		private DbMaintenancePlan PreparePlan( EMaintenanceTypes planType )
		{
			DbMaintenancePlan plan = new DbMaintenancePlan();

			string sDatabase	= string.Empty;
			string sDatasource	= string.Empty;

			plan.ID = NextPlanId();
			// Marked one-shot and given a fresh ID and the configured database name and source;
			// callers set the type-specific fields afterwards.
			plan.IsOneShot = true;
			plan.PlanType = planType;

			// Update the DB name
			GetDatabaseDatasource( ref sDatabase, ref sDatasource );
			plan.UpdateDBInformation( sDatasource, sDatabase );

			return plan;
		}

		private DataServiceMaintenance GetMaintenanceSettings()
		{
			XmlDataService config = ServiceProperties.DataServiceOptions;
			return config.Maintenance;
		}

		private DataServiceDatabase GetDatabaseSettings()
		{
			XmlDataService config = ServiceProperties.DataServiceOptions;
			return config.Database;
		}

		private void GetDatabaseDatasource( ref string sDatabase, ref string sDatasource )
		{
			sDatabase	= string.Empty;
			sDatasource	= string.Empty;

			DbConnectionStringBuilder connectionString = new DbConnectionStringBuilder();

			// Is the database settings available
			DataServiceDatabase database = GetDatabaseSettings();
			if ( null == database || null == database.ConnectionString )
			{
				return;
			}

			// Test the validity of the Connection String
			connectionString.ConnectionString = database.ConnectionString.Value;
			if ( string.IsNullOrEmpty( connectionString.ConnectionString ) )
			{
				return;
			}

			// Get the Database Name & Source
			sDatabase = connectionString[ cnsCatalog ].ToString();
			//Change "localhost" to Machine Name:
			sDatasource  = connectionString[cnsDataSource].ToString().Replace("localhost", Environment.MachineName);
			
		}
		#endregion
	}

	/// <summary>
	/// Wraps a plan for the execution list and reads and writes the run status through it; a
	/// tracker with no plan reads as Unknown and can always be removed.
	/// </summary>
	class PlanTracker
	{
		private DbMaintenancePlan m_plan;
		public DbMaintenancePlan Plan
		{
			set { m_plan = value; }
			get { return m_plan; }
		}

		public EPlanRunStatus RunStatus
		{
			set
			{
				if ( null != m_plan )
				{
					m_plan.RunStatus = value;
				}
			}
			get
			{
				if ( null != m_plan )
				{
					return m_plan.RunStatus;
				}

				return EPlanRunStatus.Unknown;
			}
		}

		public bool IsRunning
		{
			get
			{
				if ( null == m_plan )
				{
					return false;
				}

				return ( EPlanRunStatus.InProgress == m_plan.RunStatus );
			}
		}

		public bool CanRemove
		{
			get
			{
				if ( null == m_plan )
				{
					return true;
				}

				if ( EPlanRunStatus.Complete == m_plan.RunStatus || EPlanRunStatus.CompleteDeferred == m_plan.RunStatus )
				{
					// Finished plans stay visible to status queries for five minutes after
					// CompleteTime, measured in local time.
					TimeSpan runAge = DateTime.Now - m_plan.CompleteTime;
					if ( runAge > TimeSpan.FromMinutes( 5 ) )
					{
						return true;
					}
				}

				return false;
			}
		}

		public PlanTracker()
		{
		}

		/// <summary>
		/// With bMakeCopy the tracker owns a private copy, so later status changes do not reach the
		/// caller's plan object.
		/// </summary>
		public PlanTracker( DbMaintenancePlan plan, bool bMakeCopy )
		{
			if ( bMakeCopy )
			{
				m_plan = new DbMaintenancePlan( plan );
			}
			else
			{
				m_plan = plan;
			}

			// Prepare the Tracker for execution
			if ( null == m_plan )
			{
				return;
			}

			m_plan.RunStatus = EPlanRunStatus.Queued;
		}
	}


	/// <summary>
	/// Holds the BtSoftware-specific requests in the memory
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class BtRequestsController<T> where T : class
	{
		#region fields
		/// <summary>
		/// request Id and requestInfo value
		/// </summary>
		private Dictionary<Guid, T> m_requests = new Dictionary<Guid, T>();
		/// <summary>
		/// Created only when the timeout is positive, so methods that check m_useTimeout never
		/// touch a null timer.
		/// </summary>
		private System.Timers.Timer m_idleTimer;
		private double m_timeout = 60000; //ms
		private bool m_useTimeout = true;

		public event EventHandler IdleTimeout;
		#endregion

		#region ctors
		/// <summary>
		/// Ctor with the single parameter used as the requests collection timeout
		/// </summary>
		/// <param name="idleTimeout"></param>
		public BtRequestsController(double idleTimeout)
        {
			m_timeout = idleTimeout;
			// A timeout of zero or less turns off idle detection altogether.
			m_useTimeout = m_timeout > 0;

			if (m_useTimeout)
			{
				//if timeout is specified than we use the timer
				m_idleTimer = new System.Timers.Timer(m_timeout);
				m_idleTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_idleTimer_Elapsed);
			}
        }
		#endregion

		#region methods
		/// <summary>
		/// This method is synchronized
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <param name="value"></param>
		public void Add(Guid requestGuid, T value)
		{
			lock (m_requests)
			{
				try
				{
					//if added new one then we always must to stop the timer if it was active before
					if (m_useTimeout && m_requests.Keys.Count == 0)
						m_idleTimer.Stop();

					// A duplicate Guid makes Dictionary.Add throw; the exception is caught, so the
					// existing value stays in place.
					m_requests.Add(requestGuid, value);
				}
				catch (Exception ex)
				{
				}
			}
		}

		/// <summary>
		/// This method is synchronized
		/// </summary>
		/// <param name="requestGuid"></param>
		public void Remove(Guid requestGuid)
		{
			lock (m_requests)
			{
				try
				{
					if (m_requests.ContainsKey(requestGuid))
					{
						m_requests.Remove(requestGuid);

						//not to be started in the case if timeout is not initialized
						if (m_useTimeout && m_requests.Keys.Count == 0)
							m_idleTimer.Start();
					}
				}
				catch (Exception ex)
				{
				}
			}
		}

		/// <summary>
		/// This method is synchronized
		/// </summary>
		public void Clear()
		{
			lock (m_requests)
			{
				try
				{
					m_requests.Clear();

					//if cleared then we stop the timer if it was started before
					if (m_useTimeout)
						m_idleTimer.Stop();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// This method is synchronized
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <returns></returns>
		/// <remarks>
		/// if request is not found in the collection then null invariant is being returned
		/// </remarks>
		public T Get(Guid requestGuid)
		{
			T requestObj = null;
			lock (m_requests)
			{
				try
				{
					// TryGetValue leaves requestObj null when the Guid is absent.
					m_requests.TryGetValue(requestGuid, out requestObj);
				}
				catch (Exception ex)
				{
				}
			}
			return requestObj;
		}

		/// <summary>
		/// This method is synchronized
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <returns></returns>
		public bool Contains(Guid requestGuid)
		{
			bool contain = false;
			lock (m_requests)
			{
				try
				{
					contain = m_requests.ContainsKey(requestGuid);
				}
				catch (Exception ex)
				{
				}
			}
			return contain;
		}

		/// <summary>
		/// Starts timeout counter for requests
		/// </summary>
		public void ResetTimer()
		{
			lock (m_requests)
			{
				try
				{
					// Restarts the countdown only while the collection is empty; stopping and
					// starting the timer begins a full new interval.
					if (m_requests.Keys.Count == 0)
					{
						m_idleTimer.Stop();
						m_idleTimer.Start();
					}
				}
				catch (Exception ex)
				{
				}
			}
		}

		/// <summary>
		/// Synchronized handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void m_idleTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			lock (m_requests)
			{
				try
				{
					// Emptiness is checked again under the lock because an Add may have come in
					// after the timer fired.
					if (m_requests.Keys.Count == 0)
					{
						// System.Timers.Timer repeats by default, so it is stopped here and
						// IdleTimeout is raised once for each idle period.
						m_idleTimer.Stop();
						IdleTimeout(this, null);
					}
				}
				catch (Exception ex)
				{
				}
			}
		}
		#endregion
	}
}
