/*
 * Provides one shared cache of message strings keyed by string id, built on StringIdCache. The
 * static constructor creates the instance with warm-up on instantiation and sets the base capacity
 * to 200. The two overrides translate between MessageStringsEntity records and StringKeyInfo
 * items, one in each direction.
 */
using System; // class

using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess; // Entity

namespace Seagull.BtSystem.Server
{
    // Cache of MessageStrings
    internal class MessageStringCache : StringIdCache
    {
        public static MessageStringCache Instance
        {
            get { return m_Instance; }
        }

        static MessageStringCache()
        {
            m_Instance = new MessageStringCache(ECacheLoadMethod.WarmupOnInstantiate);
        }

        private MessageStringCache(ECacheLoadMethod loadMethod)
            : base(loadMethod)
        {
            // adjust the default capacity to better fit 
            // our estimated usage
            m_capacity = 200;
        }
        /// <summary>
        /// Returns null for a null entity or one that is not a MessageStringsEntity; otherwise the
        /// item takes the entity's StringId as its key, along with its Text.
        /// </summary>
        protected override StringKeyInfo CopyItem(IDataEntity iEntity)
        {
            if (iEntity == null)
                return null;
            // get entity
            MessageStringsEntity mse = iEntity as MessageStringsEntity;
            if (mse == null)
                return null;
            // create item from entity
            StringKeyInfo stringInfo = new StringKeyInfo(mse.StringId, mse.Text);
            return stringInfo;
        }

        protected override void ItemToEntity(StringKeyInfo item,  string sText,
            IDataEntity iEntity)
        {
            // Entities of any other type are left unchanged.
            MessageStringsEntity mse = iEntity as MessageStringsEntity;
            if (mse == null)
                return;

            mse.SecondaryKey = item.Key;
            mse.FlagSelectedForSubKey(true);  // need this to insert instead of update
            mse.Text = sText;
        }

        private static readonly MessageStringCache m_Instance;
    }
}
