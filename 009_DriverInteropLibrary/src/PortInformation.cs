/*
 * Data holder for one port's name, monitor name and description. The constructor sets all three to
 * empty strings, so none is null until a caller assigns it.
 */
namespace DriverInteropLibrary;

public partial class PortInformation {
	private string _portName;
	private string _monitorName;
	private string _description;

	public PortInformation() {
		string empty = "";
		this._portName = empty;
		this._monitorName = empty;
		this._description = empty;
	}

	public string Name {
		get {
			return this._portName;
		}
		set {
			this._portName = value;
		}
	}

	public string MonitorName {
		get {
			return this._monitorName;
		}
		set {
			this._monitorName = value;
		}
	}

	public string Description {
		get {
			return this._description;
		}
		set {
			this._description = value;
		}
	}

	public static PortInformation[] Enumerate() {
		// Forwards to the one-argument Enumerate with an empty string.
		return Enumerate("");
	}
}
