/*
 * Holds the fixed English texts used in the wizard's log. Many are composite format strings whose
 * numbered placeholders the caller fills with string.Format. Each property returns the same
 * literal on every read and keeps no state, so the placeholder indexes are the only contract. A
 * caller must pass at least as many arguments as the highest index plus one, or formatting throws
 * a FormatException.
 */
using System;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// The class has no access modifier, so it is internal; its texts are literals and do not
    /// follow the UI language.
    /// </summary>
    class LogStrings
    {
        internal static string IDS_NO_CONNECT_INFO
        {
            // Has no placeholders, so it can be logged directly without format arguments.
            get { return "A connection string has not been specified. Using default."; }
        }

        internal static string IDS_DATABASE_VERSION_IS_NEWER
        {
            // Argument order matters here: {0} is the database version and {1} the wizard version,
            // the reverse of the next string.
            get { return "The database version {0} is newer or equal to Wizard version {1}."; }
        }

        internal static string IDS_WIZARD_VERSION_IS_NEWER
        {
            // Here {0} is the wizard version and {1} the database version.
            get { return "Wizard version {0} is newer than the database version {1}."; }
        }

        internal static string IDS_IS_NOT_CONNECTED
        {
            // {0} names what is not connected and {1} is appended after it; the two spaces between
            // them are part of the literal.
            get { return "{0} is not connected.  {1}"; }
        }

        internal static string IDS_SETTING_UP_SERVICE_DATABASE
        {
            get { return "Setting up {0}..."; }
        }

        internal static string IDS_SERVICE_IS_CONFIGURED
        {
            get { return "{0} is configured."; }
        }

        internal static string IDS_SERVICE_CLIENT_IS_DISCONNECTED
        {
            get { return "{0} client is disconnected."; }
        }

        internal static string IDS_DATABASE_SCHEMA_CREATED
        {
            get { return "Database schema created."; }
        }

        internal static string IDS_DATABASE_DOES_NOT_EXIST
        {
            get { return "Database {0} does not exist. Creating..."; }
        }

        internal static string IDS_DATABASE_SCHEMA_NOT_CREATED
        {
            get { return "Database schema was not created."; }
        }

        internal static string IDS_DATABASE_SCRIPT_COMPLETED
        {
            get { return "Database script completed."; }
        }

        internal static string IDS_DATASERVICE
        {
            get { return "Data Service"; }
        }

        internal static string IDS_DATASERVICE_NAME
        {
            get { return "BarTender System Service"; }
        }

        internal static string IDS_FOUND_DATABASES_IN_DATABASES
        {
            // Needs four arguments: {0} and {1} are written together before the word databases,
            // {2} is the SQL instance and {3} the total. For example, 2, "SQL", "INST" and 5 give
            // "2 SQL databases were found in SQL instance INST out of a total of 5 databases."
            get { return "{0} {1} databases were found in SQL instance {2} out of a total of {3} databases."; }
        }

        internal static string IDS_FOUND_LOCAL_INSTANCE
        {
            get { return "Found local SQL instance: {0}"; }
        }

        internal static string IDS_INSTALLING_LOCAL_INSTANCE
        {
            get { return "Installing SQL Express on {0}..."; }
        }

        internal static string IDS_IS_CONNECTED
        {
            get { return "Successfully connected to {0} on {1}."; }
        }

        internal static string IDS_LAUNCHING
        {
            // {0} and {1} are joined by a single space.
            get { return "Executing {0} {1}"; }
        }

        internal static string IDS_MAINTENANCE_DISABLED
        {
            get { return "Maintenance is disabled."; }
        }

        internal static string IDS_MAINTENANCE_ENABLED
        {
            get { return "Maintenance is enabled."; }
        }

        internal static string IDS_MAINTENANCE_HAS_TASKS
        {
            get { return "Maintenance has {0} tasks."; }
        }

        internal static string IDS_MAINTENANCE_HAS_ACTIONS
        {
            get { return "Maintenance has {0} actions."; }
        }

        internal static string IDS_NAVIGATE_TO
        {
            get { return "SQL Download: Navigate to URL {0}"; }
        }

        internal static string IDS_REMOTE_DATABASE_EDITION_CHECK
        {
            get { return "Remote database connection not allowed."; }
        }

        internal static string IDS_SEARCHING_EXISTING_DATABASE
        {
            get { return "Searching for {0}(s)..."; }
        }

        internal static string IDS_SEARCHING_FOR_LOCAL_INSTANCES
        {
            get { return "Searching for local SQL instance(s)..."; }
        }

        internal static string IDS_SEARCHING_FOR_REMOTE_INSTANCES
        {
            get { return "Searching for remote SQL instance(s)..."; }
        }

        internal static string IDS_SERVICE_IS_ACCESS
        {
            get { return "Accessing Database..."; }
        }

        internal static string IDS_SET_DBNAME
        {
            // The text $(dbname) appears literally in the log line; only {0} is replaced by the
            // argument.
            get { return "Set $(dbname) = {0}"; }
        }

        internal static string IDS_SET_INSTANCE_NAME
        {
            // As with the database name, $(instanceName) is literal text and only {0} is
            // substituted.
            get { return "Set $(instanceName) = {0}"; }
        }

        internal static string IDS_SHOWING_SQL_INSTALLATION_FAILURE
        {
            get { return "SQL Installation Report ({0})"; }
        }

        internal static string IDS_SQL_EXPRESS_HAS_BEEN_INSTALLED
        {
            get { return "SQL Express installation completed."; }
        }

        internal static string IDS_SPECIFIED_DATABASE
        {
            // The trailing space after {1} is part of the returned text.
            get { return "Name: {0}, Type: {1} "; }
        }

        internal static string IDS_SPECIFIED_DATABASE_IS_NON_DATABASE
        {
            get { return "The specified database {0} is a non {1} Database."; }
        }

        internal static string IDS_SQL_DATABASE
        {
            get { return "SQL Database"; }
        }

        internal static string IDS_SUBMITTING_TO_SERVICE
        {
            get { return "Submitting to {0}..."; }
        }

        internal static string IDS_SYSTEM_DATABASE
        {
            get { return "BarTender System Database"; }
        }

        internal static string IDS_SYSTEM_DATABASE_WIZARD_NAME
        {
            get { return "System Database Setup Wizard"; }
        }

        internal static string IDS_TESTDB_CONNECTED
        {
            get { return "Successfully connected to SQL instance {0}"; }
        }

        internal static string IDS_USING_DATABASE_SCRIPT_FROM
        {
            get { return "Database script: {0}"; }
        }

        internal static string IDS_VERIFYING_SPECIFIED_DATABASE
        {
            get { return "Verifying database {0}..."; }
        }

        internal static string IDS_CONNECTING
        {
            get { return "Connecting to {0}..."; }
        }

        internal static string IDS_ACTIVE_PAGE
        {
            get { return "Active the Page {0}"; }
        }

        internal static string IDS_CLICK_NEXT
        {
            get { return "Next to Page {0}"; }
        }

        internal static string IDS_CLICK_BACK
        {
            get { return "Back to page {0}"; }
        }

        internal static string IDS_CONNECTION_STRING
        {
            get { return "Connection string: {0}"; }
        }

        internal static string IDS_WIZARD_LOG_HEADINGS
        {
            // Needs thirteen arguments, {0} through {12}. {12} is printed on the second line
            // although it is the last index. {2} is formatted as MM/dd/yy,hh:mm:ss on a 12-hour
            // clock, so it needs a formattable date value. Lines are split with \r\n, and fields
            // are aligned with spaces and tabs.
            get { return "{0} Log\r\nVersion:      {1}\r\nEdition:      {12}\r\nTime: \t      {2:MM/dd/yy,hh:mm:ss}\r\nUser: \t      {3}\r\nComputer:     {4}\r\nOS:           {5}\r\nOS Language:  {6} ({7})\r\nUI Language:  {8} ({9})\r\nCurrent Dir:  {10}\r\nCommand Line: {11}"; }
        }
    }
}
