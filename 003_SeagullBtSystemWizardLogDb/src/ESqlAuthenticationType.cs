namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Authentication modes for connecting to the SQL server
    /// </summary>
    internal enum ESqlAuthenticationType
    { Windows, SqlServer };
}
