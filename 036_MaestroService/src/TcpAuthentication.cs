using System;
using System.Net;
using System.Runtime.Remoting.Channels;
using System.Security.Principal;

namespace Maestro.Service
{
	/// <summary>
	/// Authorization module of the TCP channel: every peer and console may connect; what a user may
	/// do is decided by the console's own permission checks.
	/// </summary>
	public class TcpAuthentication : IAuthorizeRemotingConnection
	{
		public bool IsConnectingEndPointAuthorized(EndPoint endPoint)
		{
			return true;
		}

		public bool IsConnectingIdentityAuthorized(IIdentity identity)
		{
			return true;
		}
	}
}
