/*
 * Runs one of two stored procedures to remove old data. With bPurgeAll it runs the purge-database
 * procedure with no parameters. Otherwise it runs the delete-older-records procedure with an age
 * count, an age unit and a category list. Execute validates the inputs, binds them and stores the
 * affected row count for RowsDeleted.
 */
using System;

namespace Seagull.BtSystem.Server
{
	internal class DbPurgeCommand : BaseDbCommand
	{
		private static readonly string cnsCountInPastParam = "@countInPast";
		private static readonly string cnsUnitsInPastParam = "@pastUnits";
		private static readonly string cnsCategoriesParam  = "@categories";

        private int         m_olderThanCount = 15;
		private Seagull.BtSystem.EMaintenancePeriods     m_olderThanUnits;
		private string	    m_sCategories = String.Empty;
		private bool	    m_bPurgeAll;  // it was a simple combobox choice not an enum
        private int         m_numRows;




		public int OlderThan  
		{
			get { return m_olderThanCount; }
			set { m_olderThanCount = value; }
		}
		
		public Seagull.BtSystem.EMaintenancePeriods OlderThanUnits
		{
			get { return this.m_olderThanUnits; }
			set { this.m_olderThanUnits = value; }
		}
		
		public string Categories
		{
			get { return this.m_sCategories; }
			set { this.m_sCategories = value; }
		}
		
        public int RowsDeleted
        {
            get { return this.m_numRows; }
        }

		public DbPurgeCommand(bool bPurgeAll) : base ("[dbo].[SpDeleteOlderRecords]")
		{
			this.m_bPurgeAll = bPurgeAll;
			// This replaces the procedure name passed to the base constructor, so the mode chosen
			// here fixes which procedure Execute runs.
			if (bPurgeAll) this.Name = "[dbo].[SpPurgeDatabase]";
		}


		public override bool Execute()
		{
			if (!this.m_bPurgeAll)
			{
				// In selective mode, a non-positive age or an empty category string makes Execute
				// return false without touching the database and leaves RowsDeleted unchanged.
				if (m_olderThanCount <= 0) 
				{
					return false;
				}
			
				if (String.IsNullOrEmpty(this.m_sCategories))
				{
					return false;
				}
			}

            using (DataAccess.DbStoredProcedure procedure = new DataAccess.DbStoredProcedure(null, false))
			{
				InitializeProcedure(procedure);

				if (!m_bPurgeAll)
				{
					System.Data.Common.DbParameter param = procedure.CreateParameter(cnsCountInPastParam, System.Data.ParameterDirection.Input);
					param.Value = m_olderThanCount;
					procedure.Parameters.Add(param);

					param = procedure.CreateParameter(cnsUnitsInPastParam, System.Data.ParameterDirection.Input);
					// The unit enum is passed to the procedure as its integer value.
					param.Value = (int)m_olderThanUnits;
					procedure.Parameters.Add(param);

					param = procedure.CreateParameter(cnsCategoriesParam, System.Data.ParameterDirection.Input);
					param.Value = m_sCategories; 
					procedure.Parameters.Add(param);
				}

				// The procedure's return value is kept as the deleted row count; Execute then
				// returns true.
				m_numRows = procedure.Execute(); 
			}

			return true;
		}




	}
}
