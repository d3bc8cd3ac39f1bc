/*
 * Built-in group choices numbered 0 through 4, with Everyone as the default 0.
 */
namespace DriverInteropLibrary;

public enum SecurityGroupType {
	Everyone = 0,
	AuthenticatedUsers = 1,
	Administrators = 2,
	Users = 3,
	Guests = 4
}
