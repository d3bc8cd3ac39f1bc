using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading;
using Maestro.Library.Networking;

namespace Maestro.Service
{
	/// <summary>
	/// The database layer: the event settings and inventory tables, kept in the local database
	/// (the peer cache, which also keeps the known computers) or in the shared system database
	/// that the settings name. Changes made through this computer are passed on to the active
	/// peers when the data is local.
	/// </summary>
	internal class NetworkDataManager
	{
		private const int PeerCacheSaveInterval = 30000;

		private Dictionary<DatabaseTableManager, NetworkDataType> _tables = new Dictionary<DatabaseTableManager, NetworkDataType>();
		private DatabaseTableManager _computersTable;
		private DataTable _cachedComputers;
		private PeerDataPropagator _propagator;
		private DBConnectionType _connectionType;
		private string _connectionString;
		private Thread _collectorThread;
		private ManualResetEvent _shutdownEvent = new ManualResetEvent(false);
		private volatile bool _ready;

		public NetworkDataManager()
		{
			_connectionType = MaestroService.maestroSettings.GetDatabaseConnectionString(out _connectionString);
			if (_connectionType != DBConnectionType.SQLConnection_DedicatedServer && _connectionType != DBConnectionType.OLEDBConnection)
			{
				_connectionType = DBConnectionType.SQLConnection_Local;
				_connectionString = MaestroService.PeerCacheConnectionString;
			}

			NetworkDataSet schema = new NetworkDataSet();
			_tables.Add(CreateTableManager(schema.EventSettings), NetworkDataType.EventSettings);
			_tables.Add(CreateTableManager(schema.ItemDefinition), NetworkDataType.Inventory | NetworkDataType.ItemDefinition);
			_tables.Add(CreateTableManager(schema.ItemInventory), NetworkDataType.Inventory | NetworkDataType.ItemInventory);
			_tables.Add(CreateTableManager(schema.ItemLocation), NetworkDataType.Inventory | NetworkDataType.ItemLocations);
			_tables.Add(CreateTableManager(schema.ItemType), NetworkDataType.Inventory);
			_tables.Add(CreateTableManager(schema.ItemAssociation), NetworkDataType.Inventory);
			if (IsLocal)
			{
				_computersTable = CreateTableManager(schema.Computers);
				_cachedComputers = schema.Computers;
				_propagator = new PeerDataPropagator();
			}
		}

		private bool IsLocal
		{
			get { return _connectionType == DBConnectionType.SQLConnection_Local; }
		}

		/// <summary>
		/// True once the tables are loaded.
		/// </summary>
		public bool Ready
		{
			get { return _ready; }
		}

		private DatabaseTableManager CreateTableManager(DataTable table)
		{
			DatabaseTableParamters parameters = new DatabaseTableParamters(table, null, "SELECT * FROM " + table.TableName, DatabaseSchema.CreateTableSyntax(table));
			if (IsLocal)
				return new SqlCeDatabaseTableManager(parameters);
			return new SqlDatabaseTableManager(parameters, _connectionType == DBConnectionType.OLEDBConnection ? (System.Data.Common.DbProviderFactory)OleDbFactory.Instance : SqlClientFactory.Instance);
		}

		/// <summary>
		/// Loads the tables and then, with a local database, keeps the known computers in the peer
		/// cache.
		/// </summary>
		public void StartDataCollector()
		{
			_collectorThread = new Thread(DoDataCollection);
			_collectorThread.IsBackground = true;
			_collectorThread.Start();
		}

		private void DoDataCollection()
		{
			try
			{
				foreach (DatabaseTableManager table in _tables.Keys)
					table.Initialize(_connectionString);
				if (_computersTable != null)
					_computersTable.Initialize(_connectionString);
				_ready = true;
			}
			catch (Exception e)
			{
				Trace.TraceError("NetworkDataManager.DoDataCollection   The database could not be opened.  Exception message: {0}\n", e.Message);
				return;
			}

			while (_computersTable != null && !_shutdownEvent.WaitOne(PeerCacheSaveInterval))
			{
				try
				{
					NetworkDataSet nds = new NetworkDataSet();
					if (MaestroService.serviceMonitor != null)
						MaestroService.serviceMonitor.GetNetworkDataSet(nds, NetworkDataType.Computers, null);
					// The cache keeps the computers known now: one forgotten, or this computer under
					// an earlier GUID, leaves it.
					foreach (DataRow cached in _cachedComputers.Select())
					{
						if (nds.Computers.FindByComputerGuid((string)cached["ComputerGuid"]) == null)
							cached.Delete();
					}
					_computersTable.MergePeerData(nds);
				}
				catch (Exception e)
				{
					Trace.TraceError("NetworkDataManager.DoDataCollection   Saving the peer cache failed.  Exception message: {0}\n", e.Message);
				}
			}
		}

		public NetworkDataSet GetNetworkDataSet(NetworkDataType dataType, Hashtable filterProperties)
		{
			NetworkDataSet nds = new NetworkDataSet();
			if (_ready)
			{
				foreach (KeyValuePair<DatabaseTableManager, NetworkDataType> table in _tables)
				{
					if ((dataType & table.Value) != 0)
						table.Key.GetData(nds, filterProperties);
				}
			}
			return nds;
		}

		/// <summary>
		/// Stores the changed rows of the given data types. Changes that did not come from a peer
		/// ("Peers.Source") go on to the active peers.
		/// </summary>
		public void UpdateNetworkDataSet(DataSet dataSet, NetworkDataType dataType, Hashtable filterProperties)
		{
			NetworkDataSet nds = new NetworkDataSet();
			nds.MergeExternal(dataSet);
			foreach (KeyValuePair<DatabaseTableManager, NetworkDataType> table in _tables)
			{
				if ((dataType & table.Value) != 0)
					table.Key.MergePeerData(nds);
			}

			if (_propagator != null && (filterProperties == null || !filterProperties.ContainsKey("Peers.Source")))
			{
				Hashtable peerFilterProperties = new Hashtable();
				peerFilterProperties["Peers.Source"] = MaestroService.ComputerGuid;
				_propagator.QueueDataToPropagate(new UpdateNetworkDataSetParameters(nds, dataType, peerFilterProperties));
			}
			else
			{
				nds.Dispose();
			}
		}

		public void Shutdown()
		{
			_shutdownEvent.Set();
			if (_collectorThread != null)
				_collectorThread.Join(2000);
			if (_propagator != null)
				_propagator.Shutdown();
			foreach (DatabaseTableManager table in _tables.Keys)
				table.Dispose();
			if (_computersTable != null)
				_computersTable.Dispose();
		}
	}
}
