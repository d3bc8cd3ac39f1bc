/*
 * Reads and writes named binary values in the SystemDataEntity table for remote callers, each call
 * opening its own database connection that is disposed when the call ends. SaveData updates the
 * row for a name if one is found and inserts a new row otherwise, stamping it with the current
 * local time in ticks, which GetLastWriteTime turns back into a DateTime.
 */
using System;

using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Class for accessing the SystemDataEntity database table.
	/// </summary>
	public class SystemData : MarshalByRefObject, ISystemData
	{
		#region Implementation of ISystemData
		/// <summary>
		/// With both times at 30 seconds, remoting keeps this object alive for at least 30 seconds
		/// after each call and may release it once that much time passes without one.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
			lease.InitialLeaseTime = TimeSpan.FromSeconds(30);
			lease.RenewOnCallTime = TimeSpan.FromSeconds(30);
			return lease;
		}

		public byte[] GetData(string name, object data)
		{
			byte[] value = null;
			using (EntityConnection dbConnection = EntityFactory.CreateConnection(false))
			{
				dbConnection.Open();

				SystemDataEntity systemData = EntityFactory.CreateEntity<SystemDataEntity>(dbConnection);
				systemData.Name = name;
				systemData.Find(false, true, ETableLockType.NoLock);
				 value = systemData.Value;
			}
			return value;
		}

		public bool SaveData(string name, byte[] value, object data)
		{
			bool result = false;
			using (EntityConnection dbConnection = EntityFactory.CreateConnection(false))
			{
				dbConnection.Open();
				dbConnection.BeginTransaction();

				SystemDataEntity systemData = EntityFactory.CreateEntity<SystemDataEntity>(dbConnection);

				// First look to see if a value already exists for this name
				systemData.Name = name;
				systemData.Find(true, true, ETableLockType.NoLock);
				
				// Ensure we always set these incase we didn't find any existing entry
				systemData.Name = name;
				systemData.Value = value;
				systemData.ModifiedTime = DateTime.Now.Ticks;

				// A valid DataID means Find loaded an existing row for this name, so it is
				// updated; otherwise Save creates a new one.
				if (Utils.IsValidID(systemData.DataID))
				{
					systemData.Update(true, true);
				}
				else
				{
					systemData.Save();
				}

				// Success is judged by whether the entity ends up holding a valid id after the
				// update or save.
				result = Utils.IsValidID(systemData.DataID);
			}
			return result;
		}

		/// <summary>
		/// Returns true only if the connection opens; any exception is caught, its message goes
		/// into errMsg and false is returned.
		/// </summary>
		public bool CanConnect(ref string errMsg, object data)
		{
			bool result = false;
			try
			{
				using (EntityConnection dbConnection = EntityFactory.CreateConnection(false))
				{
					dbConnection.Open();
					result = true;
				}
			}
			catch (Exception ex)
			{
				errMsg = ex.Message;
			}
			return result;
		}

		public DateTime GetLastWriteTime(string name)
		{
			// Tick zero (DateTime.MinValue) is returned when no row exists for the name.
			DateTime value = new DateTime(0);
			using (EntityConnection dbConnection = EntityFactory.CreateConnection(false))
			{
				dbConnection.Open();
				dbConnection.BeginTransaction();

				SystemDataEntity systemData = EntityFactory.CreateEntity<SystemDataEntity>(dbConnection);

				systemData.Name = name;
				systemData.Find(true, true, ETableLockType.NoLock);
					
				if (Utils.IsValidID(systemData.DataID))
				{
					value = new DateTime(systemData.ModifiedTime);
				}
			}
			return value;
		}

		#endregion
	}
}
