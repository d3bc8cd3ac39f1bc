namespace DriverInteropLibrary;

public partial class PortInformation {
	/// <summary>
	/// Lists the ports of the given server ("" or \\name of this computer).
	/// </summary>
	public static PortInformation[] Enumerate(string serverName) {
		return NativeMethods.EnumPorts(serverName);
	}
}
