using System;
using DevExpress.Xpo;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;

namespace Seagull.DataViewer.DataAccess
{
	[Persistent("Servers")]
	public class Server : XPBaseObject
	{
		public Server(Session session) : base(session) { }
		[Key] public int ServerID { get; set; }
		public string Name { get; set; }
		public string Domain { get; set; }
		public string IPAddress { get; set; }
		public string Workgroup { get; set; }
		public string Description => Name;

		public static string GetServerTooltip(Server server)
		{
			return server == null ? "" : Lines(server.Name, server.Domain ?? server.Workgroup, server.IPAddress);
		}

		internal static string Lines(params string[] lines)
		{
			return string.Join(Environment.NewLine, Array.FindAll(lines, l => !string.IsNullOrEmpty(l)));
		}
	}

	[Persistent("Printers")]
	public class Printer : XPBaseObject
	{
		public Printer(Session session) : base(session) { }
		[Key] public int PrinterID { get; set; }
		public string Name { get; set; }
		public string Comment { get; set; }
		public int ComputerId { get; set; }
		public string Host { get; set; }
		public string Model { get; set; }
		public string Port { get; set; }
		public string Description => string.IsNullOrEmpty(Host) ? Name : Name + " (" + Host + ")";

		public static string GetPrinterTooltip(Printer printer)
		{
			return printer == null ? "" : Server.Lines(printer.Name, printer.Model, printer.Port, printer.Comment);
		}
	}

	[Persistent("Users")]
	public class User : XPBaseObject
	{
		public User(Session session) : base(session) { }
		[Key] public int UserID { get; set; }
		public string Name { get; set; }
	}

	[Persistent("Applications")]
	public class Application : XPBaseObject
	{
		public Application(Session session) : base(session) { }
		[Key] public int ApplicationID { get; set; }
		public string Name { get; set; }
		public string Version { get; set; }
	}

	[Persistent("BtPrintJobNames")]
	public class JobName : XPBaseObject
	{
		public JobName(Session session) : base(session) { }
		[Key, Persistent("PrintJobNameID")] public int JobNameID { get; set; }
		public string Name { get; set; }
	}

	[Persistent("BtFormatFileNames")]
	public class FormatName : XPBaseObject
	{
		public FormatName(Session session) : base(session) { }
		[Key] public int FileNameID { get; set; }
		public string Name { get; set; }
	}

	[Persistent("BtObjectNames")]
	public class ObjectName : XPBaseObject
	{
		public ObjectName(Session session) : base(session) { }
		[Key] public int ObjectNameID { get; set; }
		public string Name { get; set; }
	}

	[Persistent("BtFormats")]
	public class LabelFormat : XPBaseObject
	{
		public LabelFormat(Session session) : base(session) { }
		[Key] public int FormatID { get; set; }
		public int FileNameID { get; set; }
		public Guid FormatGUID { get; set; }
		public DateTime ModifiedDateTime { get; set; }
		public string FileName => Session.GetObjectByKey<FormatName>(FileNameID)?.Name;

		public static string GetFormatTooltip(LabelFormat format)
		{
			return format == null ? "" : Server.Lines(format.FileName, format.ModifiedDateTime.ToString("G"));
		}
	}

	[Persistent("JobStates")]
	public class JobState : XPBaseObject, IResourceString
	{
		public JobState(Session session) : base(session) { }
		[Key] public int JobStateID { get; set; }
		public string Code { get; set; }
		[Persistent("Description")] public string DefaultDescription { get; set; }
		public string ResourceName { get; set; }
		public string FallbackText => DefaultDescription;
		public string Description => ResourceValue.Text(ResourceName, DefaultDescription);

		public static JobState GetJobState(int id)
		{
			return XpoDbConnection.Instance.GetSession(true).GetObjectByKey<JobState>(id);
		}
	}

	/// <summary>
	/// A row of the string table shown by its key (Value) and text in the current language (Description).
	/// </summary>
	[Persistent("StringResources")]
	public abstract class ResourceValue : XPBaseObject, IResourceString
	{
		protected ResourceValue(Session session) : base(session) { }
		[Key, Persistent("StringID")] public int Value { get; set; }
		public int CategoryID { get; set; }
		public string ResourceName { get; set; }
		public string String { get; set; }
		public int Enumeration { get; set; }
		public string FallbackText => String;
		public string Description => Text(ResourceName, String);

		internal static string Text(string resourceName, string fallback)
		{
			string text = string.IsNullOrEmpty(resourceName) ? null : BtStrings.ResourceManager.GetString(resourceName, BtStrings.Culture);
			return text ?? fallback;
		}

		internal static string Text(Session session, int stringId)
		{
			ResourceString row = session.GetObjectByKey<StringResourcesCategory>(stringId);
			return row == null ? "" : row.Localized;
		}
	}

	public class MessageSeverity : ResourceValue { public MessageSeverity(Session session) : base(session) { } }
	public class MessageType : ResourceValue { public MessageType(Session session) : base(session) { } }
	public class MessagesResponse : ResourceValue { public MessagesResponse(Session session) : base(session) { } }
	public class ObjectType : ResourceValue { public ObjectType(Session session) : base(session) { } }
	public class SecurityEventType : ResourceValue { public SecurityEventType(Session session) : base(session) { } }

	/// <summary>
	/// A row of the string table shown by its key (StringID) and text in the current language (Localized).
	/// </summary>
	[Persistent("StringResources")]
	public abstract class ResourceString : XPBaseObject, IResourceString
	{
		protected ResourceString(Session session) : base(session) { }
		[Key] public int StringID { get; set; }
		public int CategoryID { get; set; }
		public string ResourceName { get; set; }
		public string String { get; set; }
		public string FallbackText => String;
		public string Localized => ResourceValue.Text(ResourceName, String);
	}

	public class StringResourcesSeverity : ResourceString { public StringResourcesSeverity(Session session) : base(session) { } }
	public class StringResourcesCategory : ResourceString { public StringResourcesCategory(Session session) : base(session) { } }

	[Persistent("PmInvItemStrings")]
	public class InventoryItemString : XPBaseObject
	{
		public InventoryItemString(Session session) : base(session) { }
		[Key] public int Id { get; set; }
		public string Text { get; set; }
	}

	[Persistent("MessageStrings")]
	internal class MessageString : XPBaseObject
	{
		public MessageString(Session session) : base(session) { }
		[Key] public int StringId { get; set; }
		public string Text { get; set; }
	}

	[Persistent("PmStrings")]
	internal class MaestroString : XPBaseObject
	{
		public MaestroString(Session session) : base(session) { }
		[Key] public int Id { get; set; }
		public string Text { get; set; }
	}

	[Persistent("PmInvStrings")]
	internal class InventoryString : XPBaseObject
	{
		public InventoryString(Session session) : base(session) { }
		[Key] public int Id { get; set; }
		public string Text { get; set; }
	}
}
