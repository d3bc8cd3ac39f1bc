/*
 * Wraps GenericDbQuery behind a MarshalByRefObject so callers in another application domain or
 * process can run a SQL query or fill a DataSet through it. Each method builds its own
 * GenericDbQuery and sends the work to it. On failure, a catch block formats a message and
 * rethrows the original exception with `throw;`. The finally block then traces that message
 * through DataServiceTrace.
 */
using System;
using System.Data;
using System.Runtime.Remoting.Lifetime;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
    public class Query : MarshalByRefObject, IQuery
    {
        /// <summary>
        /// Returns a new DataTable filled from sSQL. If the query throws, the caller gets the
        /// exception instead of a table, and the failure has already been traced.
        /// </summary>
        public DataTable ExecuteQuery(string sSQL, object data)
        { 
            GenericDbQuery query = new GenericDbQuery();
            DataTable table = new DataTable();
            // An empty errorMsg marks success. It is only set inside a catch, so the finally block
            // traces nothing when the query succeeds.
            string errorMsg = string.Empty;
            try
            {
                query.ExecuteQuery(sSQL, table);
            }
            catch (EntityException ex)
            {
                errorMsg = string.Format(BtStrings.IDS_QUERY_FAILED_WITH_ERROR,
                                                       DataServiceTrace.ExceptionCompositeMessage(ex));
                // A bare throw keeps the original exception and stack trace. The finally block
                // still runs as it unwinds, so the error is traced before any outer handler sees
                // the exception.
                throw;
            }
            catch (Exception ex)
            {
                errorMsg = string.Format(BtStrings.IDS_QUERY_FAILED_WITH_ERROR, 
                                                       DataServiceTrace.ExceptionCompositeMessage(ex));
                throw;
            }
            finally
            {
                if (errorMsg != string.Empty)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_BT_SYSTEM_E_QUERY_FAILED, 
                                                DataServiceTrace.CategoryBtSystemService,
                                                errorMsg);
                }
            }

            return table;
        }

        /// <summary>
        /// Passes the caller's DataSet to GenericDbQuery.FillTables, so the tables are filled in
        /// place. Errors follow the same capture, rethrow and trace-in-finally pattern as
        /// ExecuteQuery, under a loading-data message number.
        /// </summary>
        public void FillTables(ref DataSet dataSet, object data)
        {
            GenericDbQuery query = new GenericDbQuery();
            string errorMsg = string.Empty;
            try
            {
                query.FillTables(dataSet);
            }
            catch (EntityException ex)
            {
                errorMsg = string.Format(BtStrings.IDS_LOADING_DATA_FAILED +
                                                        ": ", DataServiceTrace.ExceptionCompositeMessage(ex));
                throw;
            }
            catch (Exception ex)
            {
                errorMsg = string.Format(BtStrings.IDS_LOADING_DATA_FAILED + 
                                                        ": ", DataServiceTrace.ExceptionCompositeMessage(ex));
                throw;
            }
            finally
            {
                if (errorMsg != string.Empty)
                {
                    DataServiceTrace.TraceError(MsgNum.IDS_BT_SYSTEM_E_LOADING_DATA_FAILED, 
                                                DataServiceTrace.CategoryBtSystemService,
                                                errorMsg);
                }
            }
        }

        /// <summary>
        /// Returns the lifetime service lease of this object.
        /// </summary>
        public ILease GetLease()
        {
            // The `as` cast gives null when the lifetime service object is not an ILease.
            return GetLifetimeService() as ILease;
        }
    }
}
