/*
 * Loads shell icons as native handles and returns managed Icon copies. Each public method gets a
 * handle, clones an Icon from it so the copy holds its own data, then destroys the native handle.
 * A null handle gives a null Icon. GetPrinterIcon first maps printer flags to a stock icon and,
 * for shared printers, merges a share overlay before the copy step.
 */
using System;
using System.Drawing;

namespace DriverInteropLibrary;

public partial class ShellUtility {
	public static unsafe Icon GetStockIcon(ShellStockIcon stockIcon, ShellIconType type) {
		HICON__* handle = GetStockIconHandle(stockIcon, type);
		Icon icon;
		if (handle == null) {
			icon = null;
		} else {	
			// Icon.FromHandle does not own the handle, so the clone is taken before DestroyIcon
			// frees it.
			Icon copy = (Icon)Icon.FromHandle((IntPtr)handle).Clone();
			NativeMethods.DestroyIcon(handle);
			icon = copy;
		}
		return icon;
	}

	public static unsafe Icon GetShellIcon(uint shellIcon) {
		HICON__* handle = GetShellIconHandle(shellIcon);
		Icon icon;
		if (handle == null) {
			icon = null;
		} else {
			Icon copy = (Icon)Icon.FromHandle((IntPtr)handle).Clone();
			NativeMethods.DestroyIcon(handle);
			icon = copy;
		}
		return icon;
	}

	public static unsafe Icon GetPrinterIcon(PrinterIconType type) {
		ShellStockIcon shellStockIcon = ShellStockIcon.Printer;
		// Shared is masked off here and handled by the overlay below: for Default | Network |
		// Shared (19), the switch sees 3 and picks PrinterNetDef. File outranks Network, and a
		// value with no case, such as File | Fax (12), keeps the Printer icon.
		switch (type & ~PrinterIconType.Shared) {
			case PrinterIconType.Normal:
				shellStockIcon = ShellStockIcon.Printer;
				break;
			case PrinterIconType.Default:
				shellStockIcon = ShellStockIcon.PrinterDef;
				break;
			case PrinterIconType.Network:
				shellStockIcon = ShellStockIcon.PrinterNet;
				break;
			case PrinterIconType.Default | PrinterIconType.Network:
				shellStockIcon = ShellStockIcon.PrinterNetDef;
				break;
			case PrinterIconType.File:
			case PrinterIconType.Network | PrinterIconType.File:
				shellStockIcon = ShellStockIcon.PrinterFile;
				break;
			case PrinterIconType.Default | PrinterIconType.File:
			case PrinterIconType.Default | PrinterIconType.Network | PrinterIconType.File:
				shellStockIcon = ShellStockIcon.PrinterFileDef;
				break;
			case PrinterIconType.Fax:
				shellStockIcon = ShellStockIcon.PrinterFax;
				break;
			case PrinterIconType.Default | PrinterIconType.Fax:
				shellStockIcon = ShellStockIcon.PrinterFaxDef;
				break;
			case PrinterIconType.Network | PrinterIconType.Fax:
				shellStockIcon = ShellStockIcon.PrinterFaxNet;
				break;
			case PrinterIconType.Default | PrinterIconType.Network | PrinterIconType.Fax:
				shellStockIcon = ShellStockIcon.PrinterFaxNetDef;
				break;
		}
		HICON__* stockIconHandle = GetStockIconHandle(shellStockIcon, ShellIconType.Large);
		if ((type & PrinterIconType.Shared) == PrinterIconType.Shared) {
			HICON__* overlayHandle = GetStockIconHandle(ShellStockIcon.OverlayShare, ShellIconType.Large);
			if (overlayHandle != null) {
				// When combining succeeds, the plain stock handle is destroyed and replaced; when
				// it fails, the plain icon is kept. The overlay handle is destroyed either way.
				HICON__* combinedHandle = CombineIcons(overlayHandle, stockIconHandle);
				if (combinedHandle != null) {
					NativeMethods.DestroyIcon(stockIconHandle);
					stockIconHandle = combinedHandle;
				}
				NativeMethods.DestroyIcon(overlayHandle);
			}
		}
		Icon icon;
		if (stockIconHandle == null) {
			icon = null;
		} else {
			Icon copy = (Icon)Icon.FromHandle((IntPtr)stockIconHandle).Clone();
			NativeMethods.DestroyIcon(stockIconHandle);
			icon = copy;
		}
		return icon;
	}

	private static unsafe Icon GetIconFromHandle(HICON__* hIcon) {
		if (hIcon != null) {
			Icon icon = (Icon)Icon.FromHandle((IntPtr)hIcon).Clone();
			NativeMethods.DestroyIcon(hIcon);
			return icon;
		}
		return null;
	}

	/// <summary>
	/// Private constructor, so the class is used only through its static methods.
	/// </summary>
	private ShellUtility() {
	}
}
