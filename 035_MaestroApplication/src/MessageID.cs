namespace Maestro.Application
{
    /// <summary>
    /// Defines the message id's used throughout the driver
    /// </summary>
    public enum MessageID
    {
        /// <summary>
        /// Order matters where members are stored or compared as integers; add new entries at the
        /// end.
        /// </summary>
        DeletePrinter,
        DeletePrinters,
        DeletePrintersWithJobs,
        CancelJobs,
        CancelAllJobs,
        DeleteInventoryItem,
        DeleteInventoryItemInUse,
        DeleteInventoryType,
        DeleteInventoryLocation,
        ConnectPrinter,
        DisconnectPrinter,
        VistaUnelevated,
        RequiresRestart,
        /// <summary>
        /// Used as a dialog title, not a message body.
        /// </summary>
        ResetSettings,  //title
        ImportSettings, //title
        ExportSettings,  //title
        ServiceNotRunning,
        CreateClusterResource
    }
} // namespace
