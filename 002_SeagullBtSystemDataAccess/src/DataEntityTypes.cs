/*
 * Declares the contracts for table-backed entities: an IDataEntity is enumerable over its IDbField
 * columns and carries a settable connection and ISqlAssistant. The ISqlAssistant emits DELETE,
 * INSERT, SELECT and UPDATE text for an entity and copies a DataRow's values back into it.
 * Operations take integer flag values to choose which fields act as keys or selected columns, and
 * the enumerations pick the SELECT form and the requested table lock.
 */
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;

namespace Seagull.BtSystem.DataAccess
{
    //---------------------------------------------
    // Interfaces.
    //---------------------------------------------
    public interface IDataEntity : IEnumerable<IDbField>
    {
        string         TableName {get;}

        /// <summary>
        /// Generic query/update methods for our managed entities.
        /// </summary>
        EntityConnection Connection {get; set;}
        ISqlAssistant    SqlAssistant {get; set;}

        /// <summary>
        /// Utilities
        /// </summary>
        void ToggleAllSelected(bool bOnOff);
        void FlagSelectedForWhere(bool bOnOff);

        /// <summary>
        /// Entity retrieval.
        /// </summary>
        int    Count(bool bTransactional, bool bUseSelectedAsKey);
        int    Find(bool bTransactional, bool bUseSelectedAsKey, ETableLockType lockType);
        int    FindKey(bool bTransactional, bool bUseLock, bool bFindLast);

        /// <summary>
        /// Entity modification.
        /// </summary>
        int    Insert(bool bTransactional);
        int    InsertNoKey(bool bTransactional);
        int    Delete(bool bTransactional);
        int    Update(bool bTransactional, bool bUseKeyFields);
        /// <summary>
        /// keyFlag is a field flag value; MessageStringsEntity passes DbFlags.Selected or its
        /// caller's flag here and stores the returned int as its primary key.
        /// </summary>
        int    InsertIfNotFound(bool bTransactional, int keyFlag, out bool bExisted);

        /// <summary>
        /// Collection Retrieval.
        /// </summary>
        List<T> LoadCollection<T>(
            bool        bTransactional, 
            bool        bUseSelectedAsKey, 
            ETableLockType lockType) where T : BaseDataEntity, new();
    }

    
    public interface IDbField
    {
        string ColumnName {get;}
        bool   Key {get; set;}
        bool   Selected {get; set;}
        bool   IsUnicode {get;}
        bool   IsString {get;}
        bool   IsNull {get;}
        /// <summary>
        /// Test and Toggle take a flag number; DbFlags defines Key 1, SubKey 2, Selected 3 and
        /// Where 4, with None 0 passed when a field is built without flags.
        /// </summary>
        bool   Test(int f);
        void   Toggle(int f, bool bOnOff);
        void   SetValue(object newValue);
        string ToString();
    }

    public interface ISqlAssistant
    {
        string EmitDelete(IDataEntity iEntity, int keyFlag);
        string EmitInsert(IDataEntity iEntity, bool bAutoNumber);
        string EmitSelect(IDataEntity iEntity, ESqlSelect selectType, ETableLockType lockType, int fieldFlag, int keyFlag);
        string EmitUpdate(IDataEntity iEntity, int keyFlag);

        int    AssignValues(IDataEntity iEntity, DataRow row);
    }

    //---------------------------------------------
    // Enumerations.
    //---------------------------------------------
    public enum ECacheLoadMethod {LoadAll, LoadLazy, Triggered, OneAtAtTime, LoadOnFirstUse, ECacheLoadMethod_Seperate, WarmupOnInstantiate, RoundRobin, Preload, Initialized};

    public enum ESqlSelect
    {
        All,
        Count,
        Distinct,
        Fields,
        Max,
        Min
    }

    public enum ETableLockType
    {
        None,
        NoLock,
        Exclusive,
        ExclusiveRead,
        ReadNL,
        RowShareLock,
    }
}
