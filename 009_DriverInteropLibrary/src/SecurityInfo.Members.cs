using System;
using Spooler;

namespace DriverInteropLibrary;

public partial class SecurityInfo {
	/// <summary>
	/// The stand-in spooler has no privileges to enable.
	/// </summary>
	private static void EnableSecurityPrivileges() {
	}

	/// <summary>
	/// The name of a well-known group of this computer.
	/// </summary>
	public static string LookupGroupName(SecurityGroupType group) {
		return NativeMethods.LookupGroupName(group);
	}

	/// <summary>
	/// This process has every right on the stand-in's printers: 4 manage, 8 print.
	/// </summary>
	public uint EffectiveRights {
		get {
			PrintSpooler.Find(this._objectName);
			return 12u;
		}
	}

	private string GetNamedSecuritySDDL(int part) {
		return this.SecurityString(part)[Array.IndexOf(new int[] { 1, 2, 4, 8 }, part)];
	}

	/// <summary>
	/// Replaces one part (1 owner, 2 group, 4 DACL, 8 SACL) of the printer's descriptor.
	/// </summary>
	private void SetNamedSecuritySDDL(int part, string sddl) {
		string[] parts = this.SecurityString(part);
		parts[Array.IndexOf(new int[] { 1, 2, 4, 8 }, part)] = sddl;
		PrintSpooler.Set(PrintSpooler.Find(this._objectName), SpoolerChange.Security, parts);
	}

	/// <summary>
	/// Only printers are kept by the stand-in; other objects are not found.
	/// </summary>
	private string[] SecurityString(int part) {
		if (this._objectType != SecurityObjectType.Printer) {
			throw new System.ComponentModel.Win32Exception(2);
		}
		SpoolerPrinter printer = PrintSpooler.Find(this._objectName);
		return new string[] { printer.Owner, printer.Group, printer.Dacl, printer.Sacl };
	}
}
