namespace Seagull.Framework.License
{
	public static class LicenseConstants
	{
		public enum Edition
		{
			None,
			StandardAutomation
		}

		public enum ActivationState
		{
			None,
			Trial
		}
	}
}
