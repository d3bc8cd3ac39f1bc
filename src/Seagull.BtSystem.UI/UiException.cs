using Seagull.BtSystem.Diagnostics;

namespace Seagull.BtSystem.UI
{
	/// <summary>
	/// An error a program shows the user; its message is told under the program's name.
	/// </summary>
	public class UiException : BtSystemException
	{
		public UiException(string message, MsgNum number)
			: base(message, number)
		{
		}

		protected override string AppName
		{
			get { return UiHelper.AppName; }
		}
	}
}
