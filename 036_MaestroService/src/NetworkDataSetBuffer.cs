using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Timers;
using Maestro.Library;
using Maestro.Library.Networking;

namespace Maestro.Service
{
	/// <summary>
	/// Answers the GetNetworkDataSet requests: computers from the peer discovery, printers and jobs
	/// from the print overseer, events from the events table, and the database tables from a copy
	/// refreshed every second, so a request never waits on the database. A row of the copy counts
	/// as changed from the time it reached the copy.
	/// </summary>
	internal sealed class NetworkDataSetBuffer : IDisposable
	{
		private const int RefreshInterval = 1000;
		private const string BufferedTicks = "BufferedTicks";

		private NetworkDataSet _databaseData = new NetworkDataSet();
		private Hashtable _refreshFilter = new Hashtable();
		private Timer _refreshTimer;
		private volatile bool _databaseDataReady;

		public NetworkDataSetBuffer()
		{
			_refreshFilter["fromNetworkDataSetBuffer"] = true;
			foreach (DataTable table in _databaseData.Tables)
				table.Columns.Add(BufferedTicks, typeof(long));
		}

		public bool DatabaseDataReady
		{
			get { return _databaseDataReady; }
		}

		public void StartRefreshTimer()
		{
			_refreshTimer = new Timer(RefreshInterval);
			_refreshTimer.AutoReset = false;
			_refreshTimer.Elapsed += RefreshDatabaseData;
			_refreshTimer.Start();
		}

		public void StopRefreshTimer()
		{
			if (_refreshTimer != null)
				_refreshTimer.Stop();
		}

		public void Dispose()
		{
			if (_refreshTimer != null)
				_refreshTimer.Dispose();
			_databaseData.Dispose();
		}

		private void RefreshDatabaseData(object sender, ElapsedEventArgs e)
		{
			try
			{
				NetworkDataManager manager = MaestroService.networkDataManager;
				if (manager != null && manager.Ready)
				{
					using (NetworkDataSet nds = manager.GetNetworkDataSet(NetworkDataType.DatabaseTypes, _refreshFilter))
					{
						long now = TimestampProvider.GetCurrentTimeTicks();
						lock (_databaseData)
						{
							foreach (DataTable table in nds.Tables)
							{
								foreach (DataRow row in table.Rows)
								{
									object[] values = row.ItemArray;
									Array.Resize(ref values, values.Length + 1);
									values[values.Length - 1] = now;
									_databaseData.Tables[table.TableName].LoadDataRow(values, LoadOption.OverwriteChanges);
								}
								object copied = nds.ExtendedProperties[NetworkDataSet.LastUpdatedTimeUtcKey(table.TableName)];
								if (copied != null)
									_refreshFilter[NetworkDataSet.SinceTimeKey(table.TableName)] = DateTime.FromBinary((long)copied);
							}
						}
					}
					_databaseDataReady = true;
				}
			}
			catch (Exception exception)
			{
				Trace.TraceError("NetworkDataSetBuffer.RefreshDatabaseData   Exception message: {0}\n", exception.Message);
			}
			finally
			{
				if (_refreshTimer != null)
					_refreshTimer.Start();
			}
		}

		/// <summary>
		/// "sinceTime" in the filter stands for every table's since-time. A request naming another
		/// computer ("serverName") gets only this computer's row, marked "ServerNameMixup".
		/// </summary>
		public NetworkDataSet GetNetworkDataSet(NetworkDataType dataType, Hashtable filterProperties)
		{
			NetworkDataSet nds = new NetworkDataSet();
			Hashtable filter = filterProperties == null ? new Hashtable() : (Hashtable)filterProperties.Clone();
			nds.ExtendedProperties["LastUpdatedTimeUTC"] = TimestampProvider.GetCurrentTimestamp().ToBinary();
			if (filter.ContainsKey("sinceTime"))
			{
				foreach (DataTable table in nds.Tables)
				{
					if (!filter.ContainsKey(NetworkDataSet.SinceTimeKey(table.TableName)))
						filter[NetworkDataSet.SinceTimeKey(table.TableName)] = filter["sinceTime"];
				}
			}

			string serverName = filter["serverName"] as string;
			if (serverName != null && !serverName.EqualInvariantCultureIgnoreCase(MaestroService.ComputerName))
			{
				if (MaestroService.serviceMonitor != null)
					MaestroService.serviceMonitor.GetNetworkDataSet(nds, NetworkDataType.Computers, null);
				foreach (NetworkDataSet.ComputersRow row in nds.Computers.Select("ComputerGuid <> '" + MaestroService.ComputerGuid + "'"))
					nds.Computers.RemoveComputersRow(row);
				nds.ExtendedProperties["ServerNameMixup"] = "true";
				return nds;
			}

			if (MaestroService.serviceMonitor != null)
				MaestroService.serviceMonitor.GetNetworkDataSet(nds, dataType, filter);
			if (MaestroService.printOverseer != null)
				MaestroService.printOverseer.GetNetworkDataSet(nds, dataType, filter);
			if (MaestroService._eventsTable != null)
				MaestroService._eventsTable.GetNetworkDataSet(nds, dataType, filter);
			if ((dataType & NetworkDataType.DatabaseTypes) != 0)
				CopyDatabaseData(nds, dataType, filter);
			return nds;
		}

		private void CopyDatabaseData(NetworkDataSet nds, NetworkDataType dataType, Hashtable filter)
		{
			lock (_databaseData)
			{
				foreach (DataTable table in _databaseData.Tables)
				{
					bool requested = table.TableName == "EventSettings" ? (dataType & NetworkDataType.EventSettings) != 0 : table.TableName.StartsWith("Item") && (dataType & NetworkDataType.Inventory) != 0;
					if (!requested)
						continue;
					string sinceKey = NetworkDataSet.SinceTimeKey(table.TableName);
					long sinceTicks = filter.ContainsKey(sinceKey) ? ((DateTime)filter[sinceKey]).Ticks : 0;
					nds.ExtendedProperties[NetworkDataSet.LastUpdatedTimeUtcKey(table.TableName)] = TimestampProvider.GetCurrentTimestamp().ToBinary();
					foreach (DataRow row in table.Select(BufferedTicks + " >= " + sinceTicks))
					{
						object[] values = row.ItemArray;
						Array.Resize(ref values, values.Length - 1);
						nds.Tables[table.TableName].LoadDataRow(values, LoadOption.OverwriteChanges);
					}
				}
			}
		}
	}
}
