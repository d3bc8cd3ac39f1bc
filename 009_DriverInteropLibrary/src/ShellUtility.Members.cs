namespace DriverInteropLibrary;

public partial class ShellUtility {
	private static unsafe HICON__* GetStockIconHandle(ShellStockIcon stockIcon, ShellIconType type) {
		return NativeMethods.GetStockIcon((uint)stockIcon, (uint)type);
	}

	private static unsafe HICON__* GetShellIconHandle(uint shellIcon) {
		return NativeMethods.ExtractShellIcon(shellIcon);
	}

	/// <summary>
	/// With no icon to draw on there is nothing to combine.
	/// </summary>
	private static unsafe HICON__* CombineIcons(HICON__* overlay, HICON__* icon) {
		return null;
	}
}
