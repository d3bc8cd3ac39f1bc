/*
 * Lists the results a SQL database setup check can report, with NoError as the default zero value.
 */
using Maestro.Library.Sql;
using Maestro.Library.Support;

namespace Maestro.Application.Configuration
{
    public enum SqlDatabaseSetupStatus
    {
        NoError,
        LoginFailed,
        DatabaseNotPresent,
        MissingSchemaInformation,
        SchemaVersionMismatch,
        InvalidServerConnection
    }
}
