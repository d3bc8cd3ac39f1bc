using System;
using System.Collections; 
using System.Collections.Generic; 
using System.Collections.Specialized;

namespace Maestro
{
	public enum PeerStatus
	{
		Unknown,
		ComputerOffline,
		ServiceRunning,
		ServiceStopped,
		ServiceStopping,
		ServiceStarting,
		ServicePaused,
		ServiceIncompatible,
		ServiceUnavailable,
		ServiceNotInstalled,
		ServiceStartPending,
		ServiceStopPending,
		Maintenance,
		ComputerUp,
		ComputerDown,
		ChannelDown,
		NetworkDisconnected,
		Online,
		Offline,
		Stopped,
		Closed
	}
 }

namespace Maestro.Library.Networking
{
    using System.Data;

    /// <summary>
    /// Bit values can be combined; DatabaseTypes and All are masks built from them.
    /// </summary>
    [Flags]
    public enum NetworkDataType
    {
        Computers = 1,
        Printers = 2,
        Jobs = 4,
        Inventory = 8,
        Events = 16,
        EventSettings = 32,

        /// <summary>
        /// 8 + 32 = 40, the Inventory and EventSettings bits together.
        /// </summary>
        DatabaseTypes = 8 + 32,  // Inventory + Event Settings

        /// <summary>
        /// 1 + 2 + 4 + 8 + 16 + 32 = 63, every single type set.
        /// </summary>
        All = 1 + 2 + 4 + 8 + 16 + 32,

        PrinterInformation = Printers,
        JobInformation = Jobs,
        ItemDefinition = 64,
        ItemInventory = 128,
        ItemLocations = 256
    }

    /// <summary>
    /// Operations a print server exposes to remote callers, covering data sets, scripts, peers,
    /// files and events.
    /// </summary>
    public interface IPrintManager
    {
        String GetProtocolVersion();

        DataSet GetNetworkDataSet(NetworkDataType dataType, Hashtable filterProperties);
        void UpdateNetworkDataSet(DataSet nds, NetworkDataType dataType, Hashtable filterProperties);

        void InjectDataSet(String source, DataSet ds);

        /// <summary>
        /// Executes the specified PrintScript on the Print Server that this object is proxying to.
        /// </summary>
        /// <param name="script"></param>
        void ExecutePrintScript(byte[] script);

        /// <summary>
        /// Executes the specified PrintScript on the Print Server that this object is proxying to.
        /// Returns the current variable state within the StringDictionary
        /// </summary>
        /// <param name="script"></param>
        void ExecutePrintScript(byte[] script, ref StringDictionary variables);

        /// <summary>
        /// Peers are identified by the strings in the collection.
        /// </summary>
        void DetectPeers(StringCollection peers);
        void ForgetPeers(StringCollection peers);

        /* services methods*/

        Hashtable GetPeerIdentification();
        String GetDatabaseConnection();
        void SetDatabaseConnection(String dbConnection);
        Int32 GetSettingsVersion();
        void PutFile(FileTransfer fileTransferObject);
        void GetFile(ref FileTransfer fileTransferObject);
        void DeleteFile(String pathName);
        /// <summary>
        /// Sends one event XML payload together with its message id value.
        /// </summary>
        void RouteEvent(Int32 messageIds, byte[] eventXml);
        void RouteEvent(List<EventMessage> eventMessages);

    }
}
