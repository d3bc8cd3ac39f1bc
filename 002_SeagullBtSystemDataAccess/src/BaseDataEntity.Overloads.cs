using System.Collections.Generic;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// How SaveEntityUnique treats a row that already exists: eSaveNewOnly leaves it as it is.
    /// </summary>
    public enum ESaveMode
    {
        eSaveNewOnly
    }

    /// <summary>
    /// Short forms of the entity operations: no table hint, the key fields or the selected fields as
    /// the filter.
    /// </summary>
    public partial class BaseDataEntity
    {
        public int Find(bool bTransactional)
        {
            return Find(bTransactional, false, ETableLockType.None);
        }

        public int Find(bool bTransactional, bool bUseSelectedAsKey)
        {
            return Find(bTransactional, bUseSelectedAsKey, ETableLockType.None);
        }

        public int FindKey(bool bTransactional)
        {
            return FindKey(bTransactional, false, false);
        }

        public int Update(bool bTransactional)
        {
            return Update(bTransactional, true);
        }

        public int InsertNoKey()
        {
            return InsertNoKey(true);
        }

        public void FlagSelectedForSubKey()
        {
            FlagSelectedForSubKey(true);
        }

        public List<T> LoadCollection<T>(bool bTransactional, bool bUseSelectedAsKey) where T : BaseDataEntity, new()
        {
            return LoadCollection<T>(bTransactional, bUseSelectedAsKey, ETableLockType.None);
        }

        /// <summary>
        /// Saves the row unless one with the same sub-key fields exists; bNew tells whether it was
        /// inserted.
        /// </summary>
        public void SaveEntityUnique(ESaveMode mode, ref bool bNew)
        {
            bool bExisted;
            SaveEntityUnique((int)EDbFieldFlags.EDB_INSERT, out bExisted);
            bNew = !bExisted;
        }
    }

    public partial class PmStringsEntity
    {
        public enum ColumnNames { TEXT_COL = EDbFieldFlags.EDB_INSERT }
    }

    public partial class PmInvStringsEntity
    {
        public enum ColumnNames { TEXT_COL = EDbFieldFlags.EDB_INSERT }
    }

    public partial class PmInvItemStringsEntity
    {
        public enum ColumnNames { Text = EDbFieldFlags.EDB_INSERT }
    }
}
