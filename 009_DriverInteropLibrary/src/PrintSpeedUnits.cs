/*
 * Units for a print speed, numbered from 1, so 0 matches no member.
 */
namespace DriverInteropLibrary;

public enum PrintSpeedUnits {
	PPM = 1,
	CPS,
	LPM,
	IPM
}
