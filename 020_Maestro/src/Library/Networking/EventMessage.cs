using System;

namespace Maestro.Library.Networking
{
	/// <summary>
	/// One event for the router: its message ID and context XML (see EventParameters.GetXml).
	/// </summary>
	[Serializable]
	public class EventMessage
	{
		private int _messageID;
		private byte[] _eventMessageData;

		public EventMessage(int messageID, byte[] eventMessageData)
		{
			_messageID = messageID;
			_eventMessageData = eventMessageData;
		}

		public int MessageID
		{
			get { return _messageID; }
		}

		public byte[] EventMessageData
		{
			get { return _eventMessageData; }
		}
	}
}
