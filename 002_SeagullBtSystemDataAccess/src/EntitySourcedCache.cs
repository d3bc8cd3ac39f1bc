using System;
using System.Collections.Generic;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Categories of the StringResources table (CategoryID); 1 is the string table.
    /// </summary>
    public enum EResourceCategories
    {
        CategoryStrTable = 1,
        eSeverityResources = 2,
        RCObjectTypeNames = 3,
        eCategoryResources = 4,
        eResponseResources = 5,
        SubStringTypeString = 6,
        MediaHandlingString = 7,
        ObjectPrintMethodString = 8,
        ObjectParentTypeString = 9,
        EventSeverity = 10,
        EventCategory = 11,
        LicenseRequestReason = 12,
        Int32Enum = 13,
        MessageSeverityString = eSeverityResources,
        MessageCategoryString = eCategoryResources,
        MessageResponseString = eResponseResources,
        ObjectTypeString = RCObjectTypeNames,
        ObjectType = RCObjectTypeNames,
        SubstringType = SubStringTypeString
    }

    /// <summary>
    /// How a cache item is matched against the database row when it is not cached: Equals matches
    /// the sub-key fields.
    /// </summary>
    public enum EMatchAlgorithm
    {
        Equals
    }

    /// <summary>
    /// A cache of rows of one table, as items of type T. A miss is looked up in the database through
    /// the entity given with the search (and inserted when asked), then kept; past m_capacity the
    /// oldest item is dropped.
    /// </summary>
    public class EntitySourcedCache<T> where T : class
    {
        protected int m_capacity = 100;
        private readonly ECacheLoadMethod m_loadMethod;
        private readonly List<T> m_items = new List<T>();

        protected EntitySourcedCache(ECacheLoadMethod loadMethod)
        {
            m_loadMethod = loadMethod;
        }

        /// <summary>
        /// The item for the entity's current row, or null when the entity is not of the cached kind.
        /// </summary>
        protected virtual T CopyItem(IDataEntity iEntity)
        {
            return null;
        }

        protected virtual T CopyItemID(int id)
        {
            return null;
        }

        public void Clear()
        {
            lock (m_items)
                m_items.Clear();
        }

        /// <summary>
        /// Searches the cached items only.
        /// </summary>
        public T Find(Predicate<T> match)
        {
            lock (m_items)
                return m_items.Find(match);
        }

        public T Find(Predicate<T> match, BaseDataEntity entity)
        {
            return Find(match, entity, (int)EDbFieldFlags.EDB_SELECTED, true);
        }

        /// <summary>
        /// Searches the cache, then the table: keyFlag picks the entity's fields that make the match;
        /// with bInsert a missing row is inserted.
        /// </summary>
        public T Find(Predicate<T> match, BaseDataEntity entity, int keyFlag, bool bInsert)
        {
            return Find(match, entity, keyFlag, bInsert, ETableLockType.None);
        }

        public T Find<TE>(Predicate<T> match, TE entity, int keyFlag, bool bInsert) where TE : BaseDataEntity
        {
            return Find(match, entity, keyFlag, bInsert, ETableLockType.None);
        }

        public T Find<TE>(Predicate<T> match, TE entity) where TE : BaseDataEntity
        {
            return Find(match, entity, (int)EDbFieldFlags.EDB_SELECTED, true, ETableLockType.None);
        }

        public T Find<TE>(Predicate<T> match, TE entity, ETableLockType lockType) where TE : BaseDataEntity
        {
            return Find(match, entity, (int)EDbFieldFlags.EDB_SELECTED, true, lockType);
        }

        public T Find<TE>(Predicate<T> match, TE entity, EMatchAlgorithm algorithm, bool bInsert, ETableLockType lockType) where TE : BaseDataEntity
        {
            return Find(match, entity, (int)EDbFieldFlags.EDB_INSERT, bInsert, lockType);
        }

        private T Find(Predicate<T> match, BaseDataEntity entity, int keyFlag, bool bInsert, ETableLockType lockType)
        {
            T item = Find(match);
            if (item != null || entity == null)
                return item;

            if (bInsert)
            {
                bool bExisted;
                entity.SaveEntityUnique(keyFlag, out bExisted);
                item = CopyItem(entity);
            }
            else if (entity.Find(false, keyFlag != (int)EDbFieldFlags.EDB_KEY, lockType) > 0)
            {
                item = CopyItem(entity);
            }

            if (item != null)
            {
                lock (m_items)
                {
                    if (m_items.Count >= m_capacity && m_items.Count > 0)
                        m_items.RemoveAt(0);
                    m_items.Add(item);
                }
            }
            return item;
        }
    }
}
