using System;

using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// This class only supports performing the startup operation of the Data Services Singleton.
	/// </summary>
	class DataServiceStartupWorker : IThreadWorker
	{
		#region IThreadWorker Members

		public bool NeedsReset
		{
			get
			{
				return false;
			}
		}

		public bool Initialize(TemplateThread context)
		{
			return true;
		}

		/// <summary>
		/// Runs startup once; returning false is what stops the worker after that single pass.
		/// </summary>
		public bool Execute(TemplateThread context)
		{
			DataServiceSingleton.DoStartup();
			// NeedsReset is false and Reset fails, so this worker is never reset.
			return false;
		}

		public bool Reset(TemplateThread context)
		{
			return false;
		}

		public bool Shutdown(TemplateThread context)
		{
			return true;
		}

		public void OnException(Exception ex)
		{
		}

		#endregion
	}
}
