using System;

namespace Seagull.Interop
{
	public static class BartenderActivator
	{
		/// <summary>
		/// No licensed activation is possible here: the callers fall back to a plain engine.
		/// </summary>
		public static global::BarTender.Application Activate(string dataMember1, string dataMember2)
		{
			throw new NotSupportedException("Print engine activation is not available on this computer.");
		}
	}
}
