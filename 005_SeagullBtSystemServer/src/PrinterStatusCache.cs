/*
 * Keeps one preloaded cache of printer status strings and their ids on top of StringIdCache.
 * CopyItem turns a loaded entity into an id and text pair, and ItemToEntity fills an entity's
 * lookup fields; FindId uses both to find a status by exact match.
 */
using System;

using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Diagnostics;

namespace Seagull.BtSystem.Server
{
	class PrinterStatusCache : StringIdCache
	{
		#region Construction & Initialization
		private static readonly PrinterStatusCache m_Instance;

		public static PrinterStatusCache Instance
		{
			get { return m_Instance; }
		}

		static PrinterStatusCache()
		{
			m_Instance = new PrinterStatusCache(ECacheLoadMethod.Preload);
		}

		private PrinterStatusCache(ECacheLoadMethod loadMethod)
			: base(loadMethod)
		{
			m_capacity = 50;
		}
		#endregion

		#region Entity Handling
		protected override StringKeyInfo CopyItem(IDataEntity iEntity)
		{
			// A null input or an entity of another type yields null.
			if (iEntity == null)
				return null;

			PrinterStatusEntity entity = iEntity as PrinterStatusEntity;
			if (entity == null)
				return null;

			StringKeyInfo item = new StringKeyInfo(entity.PrinterStatusID, entity.Status); ;

			return item;
		}

		protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			PrinterStatusEntity entity = iEntity as PrinterStatusEntity;
			if (entity == null)
				return;

			entity.SecondaryKey = item.Key;
			entity.FlagSelectedForSubKey(true);
			entity.Status = sText;
		}
		#endregion

		public int FindId(string sName, EntityConnection connection)
		{
			StringKeyInfo ski = new StringKeyInfo(sName);

			PrinterStatusEntity entity = EntityFactory.CreateEntity<PrinterStatusEntity>(connection);
			ItemToEntity(ski, sName, entity);

			StringKeyInfo item = Find<PrinterStatusEntity>(ski.MatchKey, entity,
				EMatchAlgorithm.Equals, true, ETableLockType.ReadNL);

			if (item != null)
				return item.ID;

			// Returned when no status matches, so callers must check for int.MinValue.
			return int.MinValue;
		}
	}
}
