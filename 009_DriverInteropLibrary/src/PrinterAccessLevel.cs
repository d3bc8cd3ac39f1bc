/*
 * Levels EffectiveAccessLevel reports, from None (0) to Manage (2).
 */
namespace DriverInteropLibrary;

public enum PrinterAccessLevel {
	None,
	Print = 1,
	Manage = 2
}
