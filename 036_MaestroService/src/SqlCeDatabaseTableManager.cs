using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;
using System.Diagnostics;
using Maestro.Library;

namespace Maestro.Service
{
  /// <summary>
  /// This class is responsible for all database access for a table.
  /// </summary>
  internal class SqlCeDatabaseTableManager : DatabaseTableManager
  {
    /** this table holds the peer updated rows and is used to return the updated
     * rows to the requesting peer.
     **/
    private DataTable _peerUpdatedTable;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="dbTableParameters"> table information </param>
    public SqlCeDatabaseTableManager(DatabaseTableParamters dbTableParameters):
      base(dbTableParameters)
    {
      //peer updated table is used for returning the rows changed by peers.
      _peerUpdatedTable = _dbTableParameters.dataTable.Clone();
    }

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing"> true if called from Dispose() </param>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    /// <summary>
    /// Return a class specifc DbConnection.
    /// </summary>
    protected override DbConnection CreateDbConnection(string connString)
    {
      return new SqlCeConnection(connString);
    }

    /// <summary>
    /// Return a class specific DbDataAdapter.
    /// </summary>
    protected override DbDataAdapter CreateDbDataAdapter(DbCommand dbCommand)
    {
      // The as cast yields null for a command that is not a SqlCeCommand, and that null is passed
      // on to the adapter.
      SqlCeCommand command = (dbCommand as SqlCeCommand);
      return new SqlCeDataAdapter(command);
    }

    /// <summary>
    /// Return a class specific DbCommandBuilder for the given data adapter.
    /// </summary>
    protected override DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter)
    {
      SqlCeCommandBuilder cb = new SqlCeCommandBuilder(dbDataAdapter as SqlCeDataAdapter);
      return cb;  
    }

    /// <summary>
    /// Copies the table from the database and writes it to the network dataset.
    /// </summary>
    /// <param name="nds">network dataset</param>
    public override void GetData(NetworkDataSet nds, System.Collections.Hashtable filterProperties)
    {
      try
      {
        //call base GetData
        //to return all the rows from the database
        base.GetData(nds, filterProperties);

        // With no since-time this stays 0, and peer-updated rows are then not returned.
        long filterTicks;
        if (filterProperties != null && filterProperties.ContainsKey(SinceTimeKey))
        {
          DateTime filterTimestamp = (DateTime)filterProperties[SinceTimeKey];
          filterTicks = filterTimestamp.Ticks;
        }
        else
        {
          filterTicks = 0;
        }

        bool fromNetworkDataSetBuffer = false;
        if (filterProperties != null && filterProperties.Contains("fromNetworkDataSetBuffer"))
        {
          fromNetworkDataSetBuffer = (bool)filterProperties["fromNetworkDataSetBuffer"];
        }

        //return the rows updated by peers and clear the merge table,
        //since it no longer has anything to return to the requesting peer.
        if (fromNetworkDataSetBuffer == true && filterTicks > 0)
        {
          // Peer rows go out only on a buffered request that carries a since-time, and the table
          // is then cleared. Each merged row is therefore handed to the first such request only,
          // and requests without a since-time leave the rows queued.
          lock (_peerUpdatedTable)
          {
            if(_peerUpdatedTable.Rows.Count > 0)
            {
              // LoadDataRow finds rows by primary key when the dataset table has one, so a key
              // already loaded by base.GetData is not added a second time.
              foreach (DataRow dataRow in _peerUpdatedTable.Rows)
              {
                // add rows
                nds.Tables[_dbTableParameters.TableName].LoadDataRow(dataRow.ItemArray,LoadOption.PreserveChanges);
              }
            }
            _peerUpdatedTable.Clear();
          }
        }
      }
      catch (Exception err)
      {
        // Failures are only traced, so the caller can get nds holding the base rows but none of
        // the peer rows.
        if (Maestro.Service.MaestroService.TraceLevelSwitch.TraceError)
          Trace.TraceError("SqlCeDatabaseTableManager.GetData   Exception message: {0}\n", err.Message);
      }

    }

    /// <summary>
    /// return if this db manager uses the local database file.
    /// </summary>
    /// <returns></returns>
    public override bool IsLocalDatabase()
    {
      return true;
    }

    /// <summary>
    /// Mergees multiple client dataset tables into the cabinet database
    ///from the network.
    /// </summary>
    /// <param name="nds"></param>
    public override void MergePeerData(NetworkDataSet nds)
    {
      try
      {
        DataTable table = nds.Tables[_dbTableParameters.TableName];
        if (table.Rows.Count > 0)
        {
          bool updateAndSaveToDb = false;

          // The writer lock guards the shared dataTable for the whole merge, waiting up to 5000
          // ms.
          _dataTableLock.AcquireWriterLock(5000);
          try
          {
            foreach (DataRow rowFromClient in table.Rows)
            {
              //The results are saved to the local db file.
              //So when the System gets resartd the data will not be lost.
              DataRow rowToSaveToDb = null;

              // if not in dataset, insert 
              string searchFilterExpression = GenerateSearchFilterExpression(rowFromClient);
              DataRow[] dataRows = _dbTableParameters.dataTable.Select(searchFilterExpression);
              if (dataRows != null && dataRows.Length > 0)
              {
                //update row
                long storedTimestampTicks = (long)dataRows[0]["LastUpdatedTicks"];
                long receivedTimestampTicks = (long)rowFromClient["LastUpdatedTicks"];
                // Last writer wins by LastUpdatedTicks. Only a strictly newer peer row replaces
                // the stored one, and equal ticks keep the local copy. Only the first matching row
                // is compared.
                if (storedTimestampTicks < receivedTimestampTicks)
                {
                  updateAndSaveToDb = true;
                  dataRows[0].ItemArray = rowFromClient.ItemArray;
                  rowToSaveToDb = rowFromClient;
                }
              }
              else
              {
                updateAndSaveToDb = true;
                DataRow dataRow = _dbTableParameters.dataTable.NewRow();
                dataRow.ItemArray = rowFromClient.ItemArray;
                _dbTableParameters.dataTable.Rows.Add(dataRow);
                rowToSaveToDb = dataRow;
              }

              //add changed row to merge table, will be copied to System on next Get.
              if(rowToSaveToDb != null)
              {
                lock (_peerUpdatedTable)
                {
                  // The clone has the same schema and constraints as dataTable. If the table has a
                  // primary key, a row merged twice before the next Get is queued once, with its
                  // latest values.
                  _peerUpdatedTable.LoadDataRow(rowToSaveToDb.ItemArray, LoadOption.OverwriteChanges);
                }
              }
            }
          }
          finally
          {
            _dataTableLock.ReleaseWriterLock();
          }

          // The database is saved only when a row was inserted or replaced, and only after the
          // writer lock has been released.
          if (updateAndSaveToDb == true)
          {
            SaveDatabase();
          }
        }

      }
      catch (Exception err)
      {
        if (Maestro.Service.MaestroService.TraceLevelSwitch.TraceError)
          Trace.TraceError("SqlCeDatabaseTableManager.MergePeerData   Exception message: {0}\n", err.Message);
      }

    }

    /// <summary>
    /// Verify if the database file exists, if not create one.
    /// </summary>
    protected override void InitializeDatabaseConnection()
    {
      // Queued peer rows are dropped whenever the connection is initialized, so rows merged before
      // a reload are not handed out after it.
      _peerUpdatedTable.Clear();

      // retrieve the path for the database file
      string filePath = null;
      string[] connValues = _dbConnectionString.Split(';');
      try
      {
        foreach (string item in connValues)
        {
          // Only the first part containing "Data Source" is used, and the match is case-sensitive.
          if (item.Contains("Data Source"))
          {
            string[] values = item.Split('=');
            // A value containing '=' splits into more than two parts. The search then stops,
            // filePath stays null and nothing is loaded, without any trace.
            if (values.Length != 2)
              break;

            // remove the single quotes
            filePath = values[1].Trim('\'');

            break;
          }
        }

        if (filePath != null)
        {
          SetupDataTableConnection(filePath);
          LoadDataFromDatabase();
        }
      }
      catch (Exception err)
      {
        if (MaestroService.TraceLevelSwitch.TraceError)
          Trace.TraceError("SqlCeDatabaseTableManager.InitializeDatabaseConnection" +
              "   Database initialization failed due to '{0}'.\n", err.Message);
      }
      finally
      {
        // SetupDataTableConnection can throw while the connection is open, so it is closed here in
        // every case.
        if (_dbConnection.State == ConnectionState.Open)
          _dbConnection.Close();
      }
    }

    private void SetupDataTableConnection(string filePath)
    {
      // Note: This method controls concurrent access by the use of the 
      // DatabaseTableManager._dbCreationSyncObject lock, so that only one
      // caller at a time creates the database file and its tables.
      lock (_dbCreationSyncObject)
      {
        // verify if the database exists
        if (!File.Exists(filePath))
        {
          // The folder is created first so the engine has a directory to create the file in.
          FileInfo dbFileInfo = new FileInfo(filePath);

          DirectoryInfo dbDir = new DirectoryInfo(dbFileInfo.DirectoryName);
          if (!dbDir.Exists)
            dbDir.Create();

          SqlCeEngine sqlCe = new SqlCeEngine(_dbConnectionString);
          sqlCe.CreateDatabase();
        }

        // verify if table exists
        SqlCeCommand cmd = _dbConnection.CreateCommand() as SqlCeCommand;
        try
        {
          cmd.CommandText = _syntaxTableExistsCommand;
          cmd.Parameters.AddWithValue("@tableName", _dbTableParameters.TableName);
          _dbConnection.Open();
          // The command returns a count of matching tables, and 0 means the table is created from
          // SyntaxTableSchema.
          if ((int)cmd.ExecuteScalar() == 0)
          {
            // create the table
            cmd.CommandText = _dbTableParameters.SyntaxTableSchema;
            cmd.ExecuteNonQuery();

            _dbConnection.Close();
          }
          else
          {
            // The connection is closed before the schema update, which receives it in that state.
            _dbConnection.Close();

            // bring the existing table schema up to date
            using (SqlCeDataAdapter adapter = new SqlCeDataAdapter())
            {
              DatabaseSchema.UpdateDatabaseTableSchema(_dbConnection, adapter, _dbTableParameters.dataTable);
            }
          }
        }
        finally
        {
          if (cmd != null)
            cmd.Dispose();
        }
      }
    }
  }
}
