/*
 * Holds one security event (who did what in which application, the outcome of any override or
 * signature prompt, and whether it was allowed) and, when executed, writes it as a single security
 * event record inside one transaction. User names and the allowed or denied text are turned into
 * ids through UsersCache and StringResourceCache before the save. DataSize gives an approximate
 * byte size of the item.
 */
using System;

using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	[Serializable]
	class LogSecurityEventWorkItem : BaseUserWorkItem
	{
		private class PromptTypes
		{
			public const string None  = "NONE";
			public const string LoginOverride = "OVRR";
			public const string DigitalSignature = "DSIG";
		}

		private int m_action;
		private int m_application;
		private string m_user;
		private bool m_overridePrompt;
		private bool m_signaturePrompt;
		private string m_promptUser;
		private bool m_promptResult;
		private bool m_allowed;
		/// <summary>
		/// Defaults to the local time when the item is built, so the logged time is its creation
		/// time unless EventDateTime is set.
		/// </summary>
		private DateTime m_dateTime = DateTime.Now;

		public int Action
		{
			get { return m_action; }
			set { m_action = value; }
		}

		public int Application
		{
			get { return m_application; }
			set { m_application = value; }
		}

		public string User
		{
			get { return m_user; }
			set { m_user = value; }
		}

		public bool OverridePrompt
		{
			get { return m_overridePrompt; }
			set { m_overridePrompt = value; }
		}

		public bool SignaturePrompt
		{
			get { return m_signaturePrompt; }
			set { m_signaturePrompt = value; }
		}

		public bool PromptResult
		{
			get { return m_promptResult; }
			set { m_promptResult = value; }
		}

		public string PromptUser
		{
			get { return m_promptUser; }
			set { m_promptUser = value; }
		}

		public DateTime EventDateTime
		{
			get { return m_dateTime; }
			set { m_dateTime = value; }
		}

		public bool Allowed
		{
			get { return m_allowed; }
			set { m_allowed = value; }
		}

		protected override bool Execute(object stateInfo)
		{
			// The data comes from stateInfo, not from this instance; a null or other type cancels
			// retry mode, logs an error and returns false.
			LogSecurityEventWorkItem data = stateInfo as LogSecurityEventWorkItem;
			if (data == null)
			{
				CancelRetryMode();
				LogErrorMessage("NULL command arguments");
				return false;
			}

			//setup connection
			using (EntityConnection connection = EntityFactory.CreateConnection(true))
			{
				connection.Open();
				// The transaction is committed only after entity.Save, so an exception before then
				// never reaches the commit.
				connection.BeginTransaction();

				//set key values
				ScSecurityEventsEntity entity = EntityFactory.CreateEntity<ScSecurityEventsEntity>(connection);
				entity.EventDateTime = data.EventDateTime.Ticks;
				// Both local and UTC ticks are stored; for example, 10:00 local time at UTC+2
				// stores 08:00 as the UTC value.
				entity.EventUTC = data.EventDateTime.ToUniversalTime().Ticks;
				entity.Application = data.Application;
				entity.Permission = data.Action;
				UsersCache users = UsersCache.Instance;
				entity.UserID = (int)users.FindId(data.User, connection);
				if (data.OverridePrompt || data.SignaturePrompt)
				{
					// Stays int.MinValue when the prompt failed, so a failed prompt records
					// int.MinValue instead of a user id; if both prompt flags are set, only
					// LoginOverrideID is filled.
					int promptUser = int.MinValue;
					if (data.PromptResult)
						promptUser = (int)users.FindId(data.PromptUser, connection);
					if (data.OverridePrompt)
						entity.LoginOverrideID = promptUser;
					else
						entity.DigitalSignatureID = promptUser;
				}

				//set foreign key values
				StringResourceCache resources = StringResourceCache.Instance;
				entity.EventTypeID = (int)resources.FindId(EResourceCategories.Int32Enum, (data.Allowed) ? BtStrings.IDS_ALLOWED : BtStrings.IDS_DENIED, connection);
				entity.ServerID = (int)ServerInfo.GetId(true, connection);

				//save it
				entity.Save();
				connection.CommitTransaction();
			}
			return true;
		}

		public override string MessagePrefix
		{
			get { return BtStrings.IDS_CANNOT_LOG_SECURITY_EVENT + ": "; }
		}

		public override int DataSize
		{
			// Two bytes per string character plus two ints; user "admin" with no prompt user gives
			// 10 + 0 + 4 + 4 = 18.
			get { return SizeOfString(m_user) + SizeOfString(m_promptUser) + sizeof(int) + sizeof(int); }
		}

		private int SizeOfString(string s)
		{
			// A null string counts as zero bytes.
			if (s == null)
				return 0;
			return s.Length * sizeof(char);
		}
	}
}
