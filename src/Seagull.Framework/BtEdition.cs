namespace Seagull.Framework
{
	/// <summary>
	/// The suite edition a program runs under; None when no licence gives one.
	/// </summary>
	public enum BtEdition
	{
		None,
		EnterpriseAutomation
	}
}
