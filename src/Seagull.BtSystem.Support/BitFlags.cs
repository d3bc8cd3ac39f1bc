namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// A set of flags addressed by bit index (0 to 31).
	/// </summary>
	public class BitFlags
	{
		public int Flags { get; set; }

		public bool Test(int bit)
		{
			return (Flags & (1 << bit)) != 0;
		}

		public void Toggle(int bit, bool on)
		{
			if (on)
				Flags |= 1 << bit;
			else
				Flags &= ~(1 << bit);
		}

		public void Clear()
		{
			Flags = 0;
		}
	}
}
