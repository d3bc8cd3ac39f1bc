/*
 * Holds a natively constructed security-information object for a printer, plus window handles for
 * a security sheet and page. The constructor allocates and builds the native object. Each property
 * copies one string out of that object at a fixed byte offset. Detach moves the page window under
 * the sheet and then ends the sheet dialog.
 */
namespace DriverInteropLibrary;

public unsafe class PrinterSecurityForm {
	private ISecurityInformation_Printer* _iSecurityInformation;
	private HWND__* _hContainerWnd;
	private HWND__* _hSecuritySheet;
	private HWND__* _hSecurityPage;

	public PrinterSecurityForm() {
		// Allocates 40 bytes natively. A null result leaves _iSecurityInformation null instead of
		// constructing anything.
		ISecurityInformation_Printer* memory = (ISecurityInformation_Printer*)NativeMethods.@new(40u);
		bool constructed = false;
		ISecurityInformation_Printer* securityInformation;
		try {
			if (memory == null) {
				securityInformation = (ISecurityInformation_Printer*)0;
				constructed = true;
			} else {
				securityInformation = NativeMethods.ConstructSecurityInformation(memory);
				constructed = true;
			}
		} finally {
			// constructed is still false only if ConstructSecurityInformation threw, so the raw
			// block is freed and the exception continues. On success, the memory stays with the
			// constructed object.
			if (!constructed) {
				NativeMethods.delete((void*)memory);
			}
		}
		this._iSecurityInformation = securityInformation;
		this._hSecurityPage = (HWND__*)0;
	}

	public void Detach() {
		NativeMethods.SetParent(this._hSecurityPage, this._hSecuritySheet);
		// The page is reparented before the sheet dialog is ended, with result code 2.
		NativeMethods.EndDialog(this._hSecuritySheet, 2);
	}

	public string SecurityDACL {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)this._iSecurityInformation + 16)));
		}
	}

	public string SecuritySACL {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)this._iSecurityInformation + 20)));
		}
	}

	public string SecurityGroup {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)this._iSecurityInformation + 28)));
		}
	}

	public string SecurityOwner {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)this._iSecurityInformation + 24)));
		}
	}

	public string PrinterName {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)this._iSecurityInformation + 12)));
		}
	}

	public string ServerName {
		get {
			return new string(NativeMethods.GetStringBuffer((OString*)((byte*)this._iSecurityInformation + 8)));
		}
	}
}
