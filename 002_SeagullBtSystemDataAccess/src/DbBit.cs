namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Field flags as bit indices of DbField's BitFlags; the same values as DbFlags.
    /// </summary>
    public enum EDbFieldFlags
    {
        EDB_KEY      = DbFlags.Key,
        EDB_INSERT   = DbFlags.SubKey,
        EDB_SELECTED = DbFlags.Selected,
        EDB_WHERE    = DbFlags.Where
    }

    /// <summary>
    /// A bit (bool) column.
    /// </summary>
    public class DbBit : DbField<bool>
    {
        public DbBit(string colName)        : base(colName)    {}
        public DbBit(string colName, int f) : base(colName, f) {}
    }
}
