using System.Data.SqlClient;

using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;


namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Database entity object built on table Servers
	/// </summary>
	public class ServersEntity : BaseDataEntity
	{
        /// <summary>
        /// int.MinValue marks an unassigned key and matches the value returned when no key is
        /// found.
        /// </summary>
        private DbField<int> m_serverID = new DbField<int>("ServerID", int.MinValue, (int)EDbFieldFlags.EDB_KEY);
        private DbField<string> m_domain = new DbField<string>("Domain", 0);
        private DbField<string> m_iPAddress = new DbField<string>("IPAddress", 0);
        private DbField<string> m_name = new DbField<string>("Name", 0);
        private DbField<string> m_workgroup = new DbField<string>("Workgroup", 0);


        /// <summary>
        /// The field order in m_dbFields is the order ToggleAllFlags walks through.
        /// </summary>
        public ServersEntity() : base("Servers")
        {
            // bind up all instance variables to the internal indexing structure for convenience
            m_dbFields = new IDbField[] {m_serverID, m_domain, m_iPAddress, m_name, m_workgroup};
        }

        public int ServerID 
        {
            get { return m_serverID.Val; } 
            set { m_serverID.Val = value; }
        }
		
        public string Domain 
        {
            get { return m_domain.Val; } 
            set { m_domain.Val = value; }
        }
		
        public string IPAddress 
        {
            get { return m_iPAddress.Val; } 
            set { m_iPAddress.Val = value; }
        }
		
        public string Name 
        {
            get { return m_name.Val; } 
            set { m_name.Val = value; }
        }
		
        public string Workgroup 
        {
            get { return m_workgroup.Val; } 
            set { m_workgroup.Val = value; }
        }

		/// <summary>
		/// Determine Primary key for this row using fields in entity as filter (non-destructive to input field flag)
		/// </summary>
        /// <param name="bTransactional">Chose between transactional or non-transactional </param>
        /// <param name="bUseLock">Takes out an exclusive lock on table for particular operation </param>
        /// <returns>Key of row that matches the filter done on this entity</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // Overwrites ServerID with int.MinValue when no row matches the selected fields.
            this.m_serverID.Val = FindKey(bTransactional, bUseLock, false);
            return this.m_serverID.Val;
        }
        
        /// <summary>
		/// Saves all data in fields within the entity with same signature as class itself
		/// The table name is the name of the inherited entity without "Entity" at the end
		/// Entity is flagged on all fields to KEY (for delete/find) and FIELDS (for update)
		/// If data is saved in auto-incrementing key, ServerID contains the value 
		/// </summary>
		/// <returns>Key for row inserted into database</returns>
        public int Save()
        {
            // Insert opens its own transaction unless one is already active on the connection.
            m_serverID.Val = Insert(true);
            return m_serverID.Val;
        }

		/// <summary>
		/// Saves this entity if it does not already exist in table whose name is within entity name
		/// Entity is flagged on all fields to KEY (for delete/find) and FIELDS (for update).
		/// If a row already existed that contained the fields enabled for find, the field could also are not inserted.
		/// This is base classs specific operation, derived classed call base SaveUnique(bExisted) with specific key flag
		/// </summary>
        /// <param name="bExisted">true if entity was NOT added since it also existed in database</param>
        /// <returns>Key for row existing matching criteria or inserted in database</returns>
        public int SaveUnique(out bool bExisted)
        {
            // SELECTED fields decide whether a matching row exists; the found or new key replaces
            // ServerID.
            m_serverID.Val = InsertIfNotFound(true, (int)EDbFieldFlags.EDB_SELECTED, out bExisted);
            return m_serverID.Val;
        }

		/// <summary>
		/// Saves all data in fields within the entity with same signature as class itself
		/// The table name is the name of the inherited entity without "Entity" at the end
		/// Entity is flagged on all fields to KEY (for delete/find) and FIELDS (for update)
		/// If data is saved in auto-incrementing key, ServerID contains the value 
		/// </summary>
        public override void SaveEntity()
        {
            m_serverID.Val = Insert(true);
        }

		/// <summary>
		/// Saves this entity if it does not already exist in table specified within entity
		/// Derived class specific call, you can chose to see which fields must match against database row to avoid insert.
		/// There can be multiple calls to SaveUnique for different sets of FIELDS input.
		/// </summary>
		/// <param name="keyFlag">Flag indicating which fields inputted must match existing row to skip the add</param>
        /// <param name="bExisted">true if entity was NOT added since it also existed in database</param>
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
        {
            // keyFlag picks which flagged fields must match an existing row before the insert is
            // skipped.
            m_serverID.Val = InsertIfNotFound(true, keyFlag, out bExisted); 
        }

    }
}
