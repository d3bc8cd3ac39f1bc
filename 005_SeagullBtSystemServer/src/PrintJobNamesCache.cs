/*
 * Caches print job names against their database IDs in a single shared StringIdCache, created once
 * in the static constructor with round-robin loading and a capacity of 50. The two overrides
 * convert between BtPrintJobNamesEntity rows and StringKeyInfo items, and FindId uses them to
 * resolve a name to its ID.
 */
using System;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	internal class PrintJobNamesCache : StringIdCache
	{
		static readonly PrintJobNamesCache m_Instance;
		public static PrintJobNamesCache Instance { get { return m_Instance; } }

		static PrintJobNamesCache ()
		{
			m_Instance = new PrintJobNamesCache (ECacheLoadMethod.RoundRobin);
		}

		private PrintJobNamesCache (ECacheLoadMethod loadMethod) : base (loadMethod) 
		{
			m_capacity = 50;	// An empirical (trial and error) number
		}

		protected override StringKeyInfo CopyItem (IDataEntity iEntity)
		{
			if (iEntity == null)
			{
				return null;
			}

			BtPrintJobNamesEntity entity = iEntity as BtPrintJobNamesEntity;
			if (entity == null)
			{
				return null;
			}

			// A null entity, or one of another type, yields null rather than an item.
			StringKeyInfo item = new StringKeyInfo (entity.PrintJobNameID, entity.Name);

			return item;
		}

		protected override void ItemToEntity (StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			BtPrintJobNamesEntity entity = iEntity as BtPrintJobNamesEntity;
			if (entity == null)
			{
				return;
			}

			// The entity is keyed by the item's key and flagged for that sub-key before the name
			// text is set, which prepares it for the lookup in FindId.
			entity.SecondaryKey = item.Key;
			entity.FlagSelectedForSubKey (true);
			entity.Name = sText;
		}

		public int FindId (string sName, EntityConnection connection)
		{
			// update the key
			StringKeyInfo ski = new StringKeyInfo (sName);
			BtPrintJobNamesEntity entity = EntityFactory.CreateEntity <BtPrintJobNamesEntity>(connection);

			ItemToEntity (ski, sName, entity);
			StringKeyInfo result = Find <BtPrintJobNamesEntity>(new System.Predicate <StringKeyInfo>(ski.MatchKey), entity,
				2, true);

			// Find returns null when nothing matches, which becomes int.MinValue for the caller.
			if (result != null)
			{
				return result.ID;
			}
			else
			{
				return int.MinValue;
			}
		}
	}
}
