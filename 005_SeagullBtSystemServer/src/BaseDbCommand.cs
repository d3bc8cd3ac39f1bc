using System;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Maps parameter names, values and direction from our Transaction objects into the dynamically created
    /// DataAccess.DbStoredProcedure objects.
    /// </summary>
    internal class BaseDbCommand
    {
        /// <summary>
        /// Name of stored procedure to execute
        /// </summary>
        protected string m_sProcedureName = String.Empty;

        /// <summary>
        /// Timeout for stored procedure (seconds)
        /// </summary>
        protected int m_timeout = 0;

        /// <summary>
        /// Property for procedure name
        /// </summary>
        public string Name
        {
            // An empty name is kept as it is and only reaches the DataAccess procedure through
            // InitializeProcedure.
            get { return m_sProcedureName; }
            set { m_sProcedureName = value; }
        }

        /// <summary>
        /// Property for command timout in seconds.
        /// </summary>
        public int Timeout
        {
            // Seconds; copied to the command timeout, so zero or a negative value is passed on as
            // it stands.
            get { return m_timeout; }
            set { m_timeout = value; }
        }

        /// <summary>
        /// Constructor. Initializes with procedure name.
        /// </summary>
        public BaseDbCommand(string sProcName)
        {
            m_sProcedureName = sProcName;
        }

        /// <summary>
        /// Executes the stored procedure using values set in the object.
        /// </summary>
        public virtual bool Execute()
        {
            // The base class runs nothing and reports failure, so a subclass must override this to
            // do any work.
            return false;
        }

        /// <summary>
        /// Prepare a DB stored procedure from our object's values.
        /// </summary>
        protected virtual void InitializeProcedure(Seagull.BtSystem.DataAccess.DbStoredProcedure proc)
        {
            // Name and timeout are the only values the base class maps; subclasses add their own
            // parameters after calling this.
            proc.Name = m_sProcedureName;
            proc.Timeout = m_timeout;
        }
    }
}
