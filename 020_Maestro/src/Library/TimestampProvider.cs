using System;

namespace Maestro.Library
{
	/// <summary>
	/// The clock of the LastUpdatedTicks columns: UTC, so peers in other time zones compare alike.
	/// </summary>
	public static class TimestampProvider
	{
		public static DateTime GetCurrentTimestamp()
		{
			return DateTime.UtcNow;
		}

		public static long GetCurrentTimeTicks()
		{
			return DateTime.UtcNow.Ticks;
		}
	}
}
