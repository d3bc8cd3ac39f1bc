using System;

using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Caches label object name IDs, one shared instance per process. Three fixed names never reach
	/// the database and map to reserved IDs just above Int32.MinValue.
	/// </summary>
	internal class LabelObjectNameCache : StringIdCache
    {
        const string cnsObjectString = "ObjectString";
        const string cnsHumanReadable = "HumanReadableValue";
        const string cnsHexEncoded = "HexEncodedValue";
        /// <summary>
        /// Reserved IDs sit at MinValue+1..+3 so they cannot clash with Int32.MinValue, which
        /// FindId returns for "not found".
        /// </summary>
        public static readonly int cnObjectStringNameID = Int32.MinValue + 1;
        public static readonly int cnHumanReadableValueNameID = Int32.MinValue + 2;
        public static readonly int cnHexEncodedValueNameID = Int32.MinValue + 3;

        #region Singleton

        //Singleton design pattern

		//One static instance of the cache
        static private LabelObjectNameCache m_Instance = null;
        //Get the instance.
        static public LabelObjectNameCache Instance { get { return m_Instance; } }
        //static consructor - only called first time instance is accessed.
        static LabelObjectNameCache()
        {
            //Need to create it here - because reference is made from subclass.
            m_Instance = new LabelObjectNameCache(ECacheLoadMethod.LoadOnFirstUse);
        }

        private LabelObjectNameCache(ECacheLoadMethod loadMethod)
            : base(loadMethod)
        {
            // Holds at most 200 entries, as enforced by the base cache.
            m_capacity = 200;
        }
        #endregion  // Singleton

        /// <summary>
        /// Make a copy of the cache entry object.
        /// </summary>
        /// <param name="iEntity">Cache entry is efficiently stored in this database entity.</param>
        /// <returns>Copied object</returns>
        protected override StringKeyInfo CopyItem(IDataEntity iEntity)
        {
            // Null or a foreign entity type gives no cache entry rather than an exception.
            if (iEntity == null)
                return null;

            BtObjectNamesEntity entity = iEntity as BtObjectNamesEntity;
            if (entity == null)
                return null;

            StringKeyInfo item = new StringKeyInfo(entity.ObjectNameID, entity.Name);
            return item;
        }

        /// <summary>
        /// Prepare to load the cache by transferring cache entry into a database entity object.
        /// </summary>
        /// <param name="item">Item being loaded into database entity.</param>
        /// <param name="sText">Text of item being loaded.</param>
        /// <param name="iEntity">Object being loaded.</param>
        protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
        {
            BtObjectNamesEntity entity = iEntity as BtObjectNamesEntity;

            if (entity == null) return;

            // The item's key becomes the secondary key and is flagged, so the load selects by that
            // key.
            entity.SecondaryKey = item.Key;
            entity.FlagSelectedForSubKey(true);

            entity.Name = sText;
        }

        /// <summary>
        /// Get the id of the label name.
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        public int FindId(string sName, EntityConnection connection)
        {
            //object name strings are always "ObjectString", label name strings are "HumanReadableValue" or "HexEncodedValue"
            if (sName == cnsObjectString)
            {//a bizarre caveat - there are labels that do not have a real name for the data field "HumanReadableValue" 
                // These three field names short-circuit before any entity is created or the
                // database is touched.
                return cnObjectStringNameID;
            }
            else if (sName == cnsHumanReadable)
            {
                return cnHumanReadableValueNameID;
            }
            else if (sName == cnsHexEncoded)
            {//also a bizarre caveat - sometimes data field name is "HexEncodedValue"
                return cnHexEncodedValueNameID;
            }

            StringKeyInfo item = new StringKeyInfo(sName);

            BtObjectNamesEntity entity = EntityFactory.CreateEntity<BtObjectNamesEntity>(connection);

            // Looks the name up through the base cache, falling back to the entity on a miss.
            StringKeyInfo found = Find<BtObjectNamesEntity>(item.MatchKey, entity, 2, true);

            if (found != null) return found.ID;

            // Int32.MinValue means "no ID"; callers must check for it, since it differs from every
            // reserved ID.
            return Int32.MinValue;
        }
    }
}
