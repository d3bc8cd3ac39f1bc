/*
 * Unlocks the Leadtools TWAIN, legacy TWAIN and WIA support that the scanning sessions need.
 */
using Leadtools;

namespace Seagull.Drawing.Scanning
{
	internal static class Licensing
	{
		internal static void UnlockLeadtools()
		{
			RasterSupport.Unlock(RasterSupportType.Twain | RasterSupportType.TwainLegacy | RasterSupportType.Wia, "YOUR-LEADTOOLS-UNLOCK-KEY");
		}
	}
}
