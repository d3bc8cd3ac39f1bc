using System.Data;

namespace Maestro.Service
{
  /// <summary>
  /// Holds the information that describes a database table.
  /// </summary>
  public class DatabaseTableParamters
  {
    #region Public Member Variables
    /// <summary>
    /// This field is public and shared by reference. SqlCeDatabaseTableManager clones its schema
    /// and merges peer rows into it.
    /// </summary>
    public DataTable dataTable;
    #endregion
    #region Private Member Variables
    private DataTable _defaultData;
    #endregion
    #region Public Member Varbiables
    // A constant string containing the name of the table modeled by this class.
    public readonly string TableName;

    // A constant string containing the SQL query string for this table.
    public readonly string SyntaxSelectStatement;

    // A constant string containing the SQL table schema for this table,
    // used to tell the database engine how this table should be created.
    public readonly string SyntaxTableSchema;
    #endregion
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public DatabaseTableParamters(DataTable table, DataTable defaultData, string syntaxSelectStatement, string syntaxTableSchema)
    {
      dataTable = table;
      _defaultData = defaultData;
      // TableName is copied once, so renaming the DataTable later does not change it. A null table
      // throws here.
      TableName = table.TableName;
      SyntaxSelectStatement = syntaxSelectStatement;
      SyntaxTableSchema = syntaxTableSchema;
    }
    #endregion
    #region Class methods
    /// <summary>
    /// The default data of the table.
    /// </summary>
    public DataTable DefaultData
    {
      get
      {
        // This can be null, because the constructor stores defaultData without a check.
        return _defaultData;
      }
    }
    #endregion
  }
}
