using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Maestro.Library.Networking
{
	/// <summary>
	/// A print script ran with failing commands; Exceptions holds one exception XML for each.
	/// </summary>
	[Serializable]
	public class PrintScriptFailException : ApplicationException
	{
		private List<string> _exceptions = new List<string>();

		public PrintScriptFailException()
			: base("The print script failed.")
		{
		}

		protected PrintScriptFailException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			_exceptions = (List<string>)info.GetValue("Exceptions", typeof(List<string>));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Exceptions", _exceptions);
		}

		public List<string> Exceptions
		{
			get { return _exceptions; }
			set { _exceptions = value; }
		}
	}

	[Serializable]
	public class DatabaseConnectionStringException : ApplicationException
	{
		public DatabaseConnectionStringException()
			: base("The database connection string is not valid.")
		{
		}

		public DatabaseConnectionStringException(string message)
			: base(message)
		{
		}

		protected DatabaseConnectionStringException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// The print server of a computer could not be reached.
	/// </summary>
	[Serializable]
	public class ConnectException : ApplicationException
	{
		public ConnectException(string host, Exception innerException)
			: base(string.Format("Cannot connect to the print server on {0}.", host), innerException)
		{
		}

		protected ConnectException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
