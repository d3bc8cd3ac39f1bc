using System.Data.SqlClient;

using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;


namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Database entity object built on table Printers
	/// </summary>
	public class PrintersEntity : BaseDataEntity
	{
        /// <summary>
        /// int.MinValue marks an unassigned key and matches the value returned when no key is
        /// found.
        /// </summary>
        private DbField<int> m_printerID = new DbField<int>("PrinterID", int.MinValue, (int)EDbFieldFlags.EDB_KEY);
        private DbField<string> m_comment = new DbField<string>("Comment", 0);
        private DbField<int> m_computerId = new DbField<int>("ComputerId", 0);
        private DbField<string> m_host = new DbField<string>("Host", 0);
        private DbField<string> m_model = new DbField<string>("Model", 0);
        private DbField<string> m_name = new DbField<string>("Name", 0);
        private DbField<string> m_port = new DbField<string>("Port", 0);


        /// <summary>
        /// The field order in m_dbFields is the order ToggleAllFlags walks through.
        /// </summary>
        public PrintersEntity() : base("Printers")
        {
            // bind up all instance variables to the internal indexing structure for convenience
            m_dbFields = new IDbField[] {m_printerID, m_comment, m_computerId, m_host, m_model, m_name, m_port};
        }

        public int PrinterID 
        {
            get { return m_printerID.Val; } 
            set { m_printerID.Val = value; }
        }
		
        public string Comment 
        {
            get { return m_comment.Val; } 
            set { m_comment.Val = value; }
        }
		
        public int ComputerId 
        {
            get { return m_computerId.Val; } 
            set { m_computerId.Val = value; }
        }
		
        public string Host 
        {
            get { return m_host.Val; } 
            set { m_host.Val = value; }
        }
		
        public string Model 
        {
            get { return m_model.Val; } 
            set { m_model.Val = value; }
        }
		
        public string Name 
        {
            get { return m_name.Val; } 
            set { m_name.Val = value; }
        }
		
        public string Port 
        {
            get { return m_port.Val; } 
            set { m_port.Val = value; }
        }

		/// <summary>
		/// Determine Primary key for this row using fields in entity as filter (non-destructive to input field flag)
		/// </summary>
        /// <param name="bTransactional">Chose between transactional or non-transactional </param>
        /// <param name="bUseLock">Takes out an exclusive lock on table for particular operation </param>
        /// <returns>Key of row that matches the filter done on this entity</returns>
        public int LookupKey(bool bTransactional, bool bUseLock)
        {
            // Overwrites PrinterID with int.MinValue when no row matches the selected fields.
            this.m_printerID.Val = FindKey(bTransactional, bUseLock, false);
            return this.m_printerID.Val;
        }
        
        /// <summary>
		/// Saves all data in fields within the entity with same signature as class itself
		/// The table name is the name of the inherited entity without "Entity" at the end
		/// Entity is flagged on all fields to KEY (for delete/find) and FIELDS (for update)
		/// If data is saved in auto-incrementing key, PrinterID contains the value 
		/// </summary>
		/// <returns>Key for row inserted into database</returns>
        public int Save()
        {
            // Insert opens its own transaction unless one is already active on the connection.
            m_printerID.Val = Insert(true);
            return m_printerID.Val;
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
            // PrinterID.
            m_printerID.Val = InsertIfNotFound(true, (int)EDbFieldFlags.EDB_SELECTED, out bExisted);
            return m_printerID.Val;
        }

		/// <summary>
		/// Saves all data in fields within the entity with same signature as class itself
		/// The table name is the name of the inherited entity without "Entity" at the end
		/// Entity is flagged on all fields to KEY (for delete/find) and FIELDS (for update)
		/// If data is saved in auto-incrementing key, PrinterID contains the value 
		/// </summary>
        public override void SaveEntity()
        {
            m_printerID.Val = Insert(true);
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
            m_printerID.Val = InsertIfNotFound(true, keyFlag, out bExisted); 
        }

    }
}
