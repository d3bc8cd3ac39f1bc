/*
 * Keeps one shared StringIdCache of object property value strings, built once in the static
 * constructor with the separate load method and a capacity of 1000. The two protected overrides
 * convert between the cache and the database. CopyItem turns a BtObjectPropertyValuesEntity into a
 * StringKeyInfo of its ID and string. ItemToEntity writes a cached item's key and text back onto
 * such an entity.
 */
using System;

using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
    internal class LabelObjectPropertyCache : StringIdCache
    {
        #region Fields

        private static readonly LabelObjectPropertyCache m_Instance;
        #endregion

        #region Properties

        public static LabelObjectPropertyCache Instance
        {
            get { return m_Instance; }
        }
        #endregion

        static LabelObjectPropertyCache()
        { 
            m_Instance =  new LabelObjectPropertyCache(ECacheLoadMethod.ECacheLoadMethod_Seperate);
        }

        private LabelObjectPropertyCache(ECacheLoadMethod loadMethod) : base(loadMethod)
        {
            // m_capacity is inherited and is set after the base constructor has run, so this value
            // replaces whatever the base assigned.
            m_capacity = 1000;
        }

        #region StringIdCache Abstract Methods
        protected override StringKeyInfo CopyItem(Seagull.BtSystem.DataAccess.IDataEntity iEntity)
        {
            if (iEntity == null)
            {
                return null;
            }
            // An entity of any other type yields null, just as a null argument does.
            BtObjectPropertyValuesEntity entity = iEntity as BtObjectPropertyValuesEntity;
            if (entity == null)
            {
                return null;
            }
            StringKeyInfo copy = new StringKeyInfo(entity.ObjectPropertyValueID, entity.String);
            return copy;
        }
        protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
        {
            BtObjectPropertyValuesEntity entity = iEntity as BtObjectPropertyValuesEntity;            
            if (entity == null)
            {
                return;
            }
            
            entity.SecondaryKey = item.Key;
            entity.FlagSelectedForSubKey(true);
            entity.String = sText;
        }
        #endregion
    }
}
