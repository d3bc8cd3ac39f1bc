/*
 * Controls one spooler job, identified by number, through the handle of the Printer it was built
 * with. Each command calls SetJobW with level 0 and no buffer. A zero result becomes a
 * Win32Exception carrying the last Win32 error.
 */
using System.ComponentModel;

namespace DriverInteropLibrary;

public unsafe partial class Job {
	private Printer _printer;
	private int _jobID;

	public Job(Printer printer, int jobID) {
		this._printer = printer;
		this._jobID = jobID;
	}

	public void Pause() {
		// The handle is fetched on each call, so the Printer must still be open.
		if (NativeMethods.SetJobW(this._printer.GetHandle(), (uint)this._jobID, 0u, null, 1u) == 0) {
			throw new Win32Exception();
		}
	}

	public void Resume() {
		if (NativeMethods.SetJobW(this._printer.GetHandle(), (uint)this._jobID, 0u, null, 2u) == 0) {
			throw new Win32Exception();
		}
	}

	public void Cancel() {
		if (NativeMethods.SetJobW(this._printer.GetHandle(), (uint)this._jobID, 0u, null, 5u) == 0) {
			throw new Win32Exception();
		}
	}

	public void Restart() {
		if (NativeMethods.SetJobW(this._printer.GetHandle(), (uint)this._jobID, 0u, null, 4u) == 0) {
			throw new Win32Exception();
		}
	}

	public uint ID {
		get {
			return (uint)this._jobID;
		}
	}
}
