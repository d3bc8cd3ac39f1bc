/*
 * Kinds of securable object a SecurityInfo can name, with fixed values.
 */
namespace DriverInteropLibrary;

public enum SecurityObjectType {
	Service = 2,
	RegistryKeyWOW64 = 12,
	WMIObject = 11,
	WindowObject = 7,
	KernelObject = 6,
	NetworkShare = 5,
	RegistryKey = 4,
	Printer = 3,
	File = 1
}
