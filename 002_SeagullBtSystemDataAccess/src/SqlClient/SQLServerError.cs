using Microsoft.Win32;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.DataAccess.SqlClient
{
    // Source: http://support.microsoft.com/kb/q224451
    public static class SQLServerError
    {
        public static class SQLWin32ErrorCodes
        {
            /// <summary>
            /// This is a client-side error code we have seen instances which
            /// result in the SqlException.Number being -1.  This normally
            /// happens if the client cannot find the host.
            /// </summary>
            public const int ERROR_BAD_NAME = -1;
            /// <summary>
            /// This error is normally caused by either a misspelled
            /// share name, or the name you are trying to use is no 
            /// longer a share name on the machine.
            /// </summary>
            public const int ERROR_FILE_NOT_FOUND = 2;
            /// <summary>
            /// Error Code 53: Bad Network Path.  This is normally a 
            /// "Server Not Found" error.
            /// Causes include:
            /// - The server service is not started
            /// - Network cable is unplugged from the server
            /// - SQL Server is running in a Stand by power 
            ///   scheme and goes into a power conservation mode that
            ///   causes it to stop servicing network requests
            /// - TCP/IP port 139 and 445 are both blocked by
            ///   a firewall 
            /// Normally this is because of one of the following:
            /// - The server is down
            /// - The server is not currently accepting connections
            /// - The network path is corrupt because of hardware 
            ///   failures.
            /// - The client is mis-configured in some way.
            /// </summary>
            public const int ERROR_BAD_NETPATH = 53;
            /// <summary>
            /// This means that the network connection between the 
            /// computer you are using and the network resource you 
            /// are trying to connect to cannot work correctly.
            /// </summary>
            public const int ERROR_NETNAME_DELETED = 64;
            /// <summary>
            /// The computer could not connect using winsock since the target machine actively refused it.
            /// This is commonly because SQL Server is not running
            /// </summary>
            public const int WSAECONNREFUSED = 10061;
            /// <summary>
            /// Error 1101: NOALLOCPG
            /// An error was encountered during the page allocation that 
            /// could result in database corruption.
            /// Cause:
            /// The amount of space currently used by objects is a little 
            /// lower than the amount of space that is reserved for objects. 
            /// Complete space allocation information about the database was 
            /// retrieved. If a new table is created or data in an existing 
            /// table is inserted, the resulting page allocation is 
            /// inconsistent. 
            /// </summary>
            public const int NOALLOCPG = 1101;
            /// <summary>
            /// Error 1105: NO_MORE_SPACE_IN_FG
            /// Attempt to allocate a page in the specified filegroup failed.
            /// The filegroup is full.
            /// Cause:
            /// The specified filegroup is full
            /// and requires additional space
            /// to proceed with the command.
            /// </summary>
            public const int NO_MORE_SPACE_IN_FG = 1105;
            /// <summary>
            /// Error 1203: LK_NOT (Lock manager not initialized)
            /// The TEC attempted to generate a lock request before
            /// the lock manager was initialized.
            /// </summary>
            public const int LK_NOT = 1203;
            /// <summary>
            /// Error 1204: LK_OUTOF (Lock manager uninitialized)
            /// The lock manager ran out of memory for locks.
            /// </summary>
            public const int LK_OUTOF = 1204;
            /// <summary>
            /// Error 1205: LK_VICTIM (Deadlock victim)
            /// Your transaction (process id #%d) was
            /// deadlocked with another process and
            /// has been chosen as the deadlock victim.
            /// Re-run your transaction.
            /// </summary>
            public const int LK_VICTIM = 1205;
            /// <summary>
            /// Error 1222: LK_TIMEOUT (Lock acquire timed out)
            /// Lock request time out period exceeded.
            /// </summary>
            public const int LK_TIMEOUT = 1222;
            /// <summary>
            /// Error 3260: DMPIO_BUFFER_OVERFLOW
            /// Restore operation failed because it appears either the database and log
            /// files that are associated with this database has no valid restore
            /// sequence that can be successfully processed or the tail of the log
            /// had not been backed up(file possibly damaged).  (In SQL 2003 the
            /// restore operation completed with this error, but there were no 
            /// errors, it gave a message that it was succesful, but the database
            /// remained in restore mode, and was not accessible needing a WITH 
            /// RECOVERY statement to finish the restore.)
            /// </summary>
            public const int DMPIO_BUFFER_OVERFLOW = 3260;
            /// <summary>
            /// Error 5245: DBCC4_TABLE_LOCK_TIMEOUT_EXCEEDED
            /// Table %.*ls is in use by another process,
            /// so DBCC CHECKTABLE did not run.
            /// You must obtain an exclusive lock when using the REPAIR option.
            /// </summary>
            public const int DBCC4_TABLE_LOCK_TIMEOUT_EXCEEDED = 5245;
            /// <summary>
            /// Error 8651: MEMGRANT_ERR, "A higher compatibility level is required to run a query with a join hint in a subquery or an indexed view definition."
            /// </summary>
            public const int MEMGRANT_ERR = 8651;
            /// <summary>
            /// Error 8621: OPTIMIZER_STACK_OVERFLOW_ERR, "Could not perform the operation because the server does not have enough resources to process the request at this time. Error returned from memory controller (%d)."
            /// </summary>
            public const int OPTIMIZER_STACK_OVERFLOW_ERR = 8621;
            /// <summary>
            /// Error 8642: EXCHNGSTART_ERR, "Rebinding a query is unsuccessful because of schema changes that are currently in progress. Re-executing the query may solve this problem."
            /// </summary>
            public const int EXCHNGSTART_ERR = 8642;
            /// <summary>
            /// Error 8649: COST_TOO_HIGH, This query cannot be executed because the estimated query cost (%1!.*4f) exceeds the configured cost limit (%2!d). Please revise or simplify the query.  This error can be bypassed by sysadmin with sp_configure option 'query governor cost limit' set to 0, which will allow the query to execute regardless of its estimated cost.
            /// </summary>
            public const int COST_TOO_HIGH = 8649;
            /// <summary>
            /// Error 9002: LOG_IS_FULL
            /// The %s %s is full.
            /// Cause:
            /// The transaction log is full.
            /// or a results set or condition is too complex.
            /// </summary>
            public const int LOG_IS_FULL = 9002;
            /// <summary>
            /// 10060 = "A network-related or instance-specific error occurred while establishing a connection to SQL Server.  
            /// This may be because the server was not found or is not accessible.  
            /// Verify that the instance name is correct and that SQL Server is configured to allow remote connections."
            /// </summary>
            public const int MSSQL_ERROR_10060 = 10060;
            /// <summary>
            /// 11001 = "SQL Network Interfaces: Specified SQL server not found."
            /// </summary>
            public const int MSSQL_ERROR_11001 = 11001;
            /// <summary>
            /// 233 = "A network-related or instance-specific error occurred while establishing a connection to SQL Server. 
            /// The server was not found or was not accessible.  
            /// Verify that the instance name is correct and that SQL Server is configured to allow remote connections.  
            /// (provider: SQL Network Interfaces, error: 0 - No process is on the other end of the pipe.)"
            /// </summary>
            public const int MSSQL_ERROR_233 = 233;
            /// <summary>
            /// 701 = "There is insufficient system memory in resource pool '%.*ls' to run this query.
            /// (or Too many contiguous extents were allocated, or too many user tables were built with reference to one table,
            /// or Insufficient memory to run query.)."
            /// </summary>
            public const int NOSYSMEM = 701;
            /// <summary>
            /// 802 = "Unable to allocate buffer space."
            /// </summary>
            public const int NO_BUFS = 802;
            /// <summary>
            /// 833 = "SQL server has encountered %d occurrence(s) of I/O requests taking longer than 15 seconds to complete on file [%s] in database [%s] (%d).
            /// The OS file handle is 0x%p.
            /// The offset of the latest long I/O is: 0x%016I64x."
            /// </summary>
            public const int BUF_LONG_IO = 833;
            /// <summary>
            /// 945 = "Database '%.*ls' cannot be opened due to inaccessible files or insufficient memory or disk space. 
            /// See the SQL Server errorlog for details."
            /// </summary>
            public const int DB_IS_SHUTDOWN = 945;
            /// <summary>
            /// 948 = "Database '%.*ls' cannot be opened. It has been marked SUSPECT by recovery.
            /// See the SQL Server errorlog for more information."
            /// </summary>
            public const int MSSQL_ERROR_948 = 948;
            /// <summary>
            /// 4060 = "Cannot open database '%.*ls' requested by the login. The login failed."
            /// </summary>
            public const int MSSQL_ERROR_4060 = 4060;
            /// <summary>
            /// 87 = "The parameter is incorrect"
            /// </summary>
            public const int MSSQL_ERROR_87 = 87;
            /// <summary>
            /// Login failed for user: this is either something wrong with the user name or the password?
            /// </summary>
            public const int MSSQL_ERROR_18456 = 18456;
            /// <summary>
            /// Duplicate key violation
            /// </summary>
            public const int MSSQL_ERROR_2627 = 2627;
        }
        public static bool IsNoConnectionError(int error)
        {
            return (error == SQLWin32ErrorCodes.ERROR_BAD_NAME || error == SQLWin32ErrorCodes.ERROR_FILE_NOT_FOUND || error == SQLWin32ErrorCodes.ERROR_BAD_NETPATH ||
                    error == SQLWin32ErrorCodes.ERROR_NETNAME_DELETED || error == SQLWin32ErrorCodes.WSAECONNREFUSED
                ) || // start of MSSQL Server sockets error codes
                (error == SQLWin32ErrorCodes.NOALLOCPG || error == SQLWin32ErrorCodes.NO_MORE_SPACE_IN_FG ||
                    error == SQLWin32ErrorCodes.LK_NOT || error == SQLWin32ErrorCodes.LK_OUTOF || error == SQLWin32ErrorCodes.LK_VICTIM ||
                    error == SQLWin32ErrorCodes.DMPIO_BUFFER_OVERFLOW || error == SQLWin32ErrorCodes.DBCC4_TABLE_LOCK_TIMEOUT_EXCEEDED ||
                    error == SQLWin32ErrorCodes.EXCHNGSTART_ERR ||
                    error == SQLWin32ErrorCodes.LOG_IS_FULL ||
                    error == SQLWin32ErrorCodes.MSSQL_ERROR_10060 || error == SQLWin32ErrorCodes.MSSQL_ERROR_11001 || error == SQLWin32ErrorCodes.MSSQL_ERROR_233
                ) || // start of SQL Server query errors
                (error == SQLWin32ErrorCodes.NOSYSMEM ||
                    error == SQLWin32ErrorCodes.BUF_LONG_IO ||
                    error == SQLWin32ErrorCodes.DB_IS_SHUTDOWN ||
                    error == SQLWin32ErrorCodes.MSSQL_ERROR_948 ||
                    error == SQLWin32ErrorCodes.MSSQL_ERROR_4060 ||
                    error == SQLWin32ErrorCodes.MSSQL_ERROR_87 ||
                    error == SQLWin32ErrorCodes.MSSQL_ERROR_18456
                );
        }
        public static bool IsDuplicateError(int error)
        {
            return (error == SQLWin32ErrorCodes.MSSQL_ERROR_2627);
        }
        public static bool IsDeadlockError(int error)
        {
            return (error == SQLWin32ErrorCodes.LK_VICTIM || error == SQLWin32ErrorCodes.LK_TIMEOUT);
        }
    }
}
