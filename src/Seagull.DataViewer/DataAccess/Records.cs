using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace Seagull.DataViewer.DataAccess
{
	/// <summary>
	/// A logged print job as the job grids list it. Times are DateTime ticks.
	/// </summary>
	[Persistent("BtPrintJobs")]
	public class PrintJobSummary : XPBaseObject
	{
		public PrintJobSummary(Session session) : base(session) { }
		[Key] public int PrintJobID { get; set; }
		public int ApplicationID { get; set; }
		public int ServerID { get; set; }
		public int PrinterID { get; set; }
		public int UserID { get; set; }
		public int FormatID { get; set; }
		public int NameID { get; set; }
		public int FormatFileNameID { get; set; }
		[Persistent("CurrentJobStateID")] public int CurrentJobState { get; set; }
		[Persistent("CreatedDateTime")] public long SpooledTime { get; set; }
		[Persistent("CreatedUTC")] public long SpooledTimeUTC { get; set; }
		public int SpoolerID { get; set; }
		public int IdenticalCopies { get; set; }
		public int SerializedCopies { get; set; }
		public int TotalLabels { get; set; }
		public int TotalPages { get; set; }
		public int TotalPagesPrinted { get; set; }
		public int LabelRows { get; set; }
		public int LabelColumns { get; set; }

		public string CurrentStatusDescription => Session.GetObjectByKey<JobState>(CurrentJobState)?.Description ?? "";

		/// <summary>
		/// True when the label format the job printed is kept in the database (a reprint sends it).
		/// </summary>
		public bool FormatBlobUsed
		{
			get
			{
				LabelFormat format = Session.GetObjectByKey<LabelFormat>(FormatID);
				return format != null && Records.Find<FormatBlob>(Session, "[FormatGUID] = ?", format.FormatGUID).Count > 0;
			}
		}
	}

	/// <summary>
	/// The details of a logged print job, gathered from the tables it refers to; serialized (XML) for its
	/// details page.
	/// </summary>
	[Persistent("BtPrintJobs")]
	public class PrintJob : XPBaseObject
	{
		public PrintJob() : base(null) { }
		public PrintJob(Session session) : base(session) { }
		[Key] public int PrintJobID { get; set; }
		[XmlIgnore] public int ServerID { get; set; }
		[XmlIgnore] public int PrinterID { get; set; }
		[XmlIgnore] public int UserID { get; set; }
		[XmlIgnore] public int FormatID { get; set; }
		[XmlIgnore] public int NameID { get; set; }
		[XmlIgnore] public int FormatFileNameID { get; set; }
		[XmlIgnore] public int CommandLineID { get; set; }
		[XmlIgnore] public int CurrentJobStateID { get; set; }
		[XmlIgnore] public int ApplicationID { get; set; }
		[XmlIgnore] public long CreatedDateTime { get; set; }
		public int SpoolerID { get; set; }
		public int IdenticalCopies { get; set; }
		public int SerializedCopies { get; set; }
		public int TotalLabels { get; set; }
		public int TotalPages { get; set; }
		public int LabelWidth { get; set; }
		public int LabelHeight { get; set; }
		public int LabelRows { get; set; }
		public int LabelColumns { get; set; }
		[NonPersistent] public string JobName { get; set; }
		[NonPersistent] public string UserName { get; set; }
		[NonPersistent] public string ServerName { get; set; }
		[NonPersistent] public string Domain { get; set; }
		[NonPersistent] public string PrinterName { get; set; }
		[NonPersistent] public string PrinterModel { get; set; }
		[NonPersistent] public string PrinterComment { get; set; }
		[NonPersistent] public string PrinterPort { get; set; }
		[NonPersistent] public string FormatName { get; set; }
		[NonPersistent] public string FormatPath { get; set; }
		[NonPersistent] public string FormatModifiedDateTime { get; set; }
		[NonPersistent] public string CommandLine { get; set; }
		[NonPersistent] public string CreatedTime { get; set; }
		[NonPersistent] public string CurrentJobStatus { get; set; }
		[NonPersistent] public string CurrentJobStatusTime { get; set; }
		[NonPersistent] public string VersionDescription { get; set; }
		[NonPersistent] public string Action { get; set; }
		[NonPersistent] public string Boxes { get; set; }
		[NonPersistent] public string Ellipses { get; set; }
		[NonPersistent] public string Lines { get; set; }
		[NonPersistent] public string Occurrence { get; set; }
		[NonPersistent] public string TrueTypeText { get; set; }
		[NonPersistent] public string DataItemType { get; set; }
		[NonPersistent] public string MediaHandlingItemName { get; set; }
		[NonPersistent] public string MediaHandlingNumberLabels { get; set; }

		/// <summary>
		/// The job of the summary with its details read; null without a summary.
		/// </summary>
		public static PrintJob GetPrintJob(PrintJobSummary summary, XpoDbConnection connection)
		{
			if (summary == null)
				return null;
			Session session = connection.GetSession(true);
			PrintJob job = session.GetObjectByKey<PrintJob>(summary.PrintJobID);
			job?.ReadDetails(session);
			return job;
		}

		internal void ReadDetails(Session session)
		{
			JobName = session.GetObjectByKey<JobName>(NameID)?.Name;
			UserName = session.GetObjectByKey<User>(UserID)?.Name;
			Server server = session.GetObjectByKey<Server>(ServerID);
			ServerName = server?.Name;
			Domain = server?.Domain;
			Printer printer = session.GetObjectByKey<Printer>(PrinterID);
			PrinterName = printer?.Name;
			PrinterModel = printer?.Model;
			PrinterComment = printer?.Comment;
			PrinterPort = printer?.Port;
			LabelFormat format = session.GetObjectByKey<LabelFormat>(FormatID);
			FormatName = format?.FileName;
			FormatModifiedDateTime = format?.ModifiedDateTime.ToString("G");
			FormatPath = session.GetObjectByKey<FormatName>(FormatFileNameID)?.Name;
			CommandLine = session.GetObjectByKey<CommandLineRow>(CommandLineID)?.CommandLine;
			CreatedTime = new DateTime(CreatedDateTime).ToString("G");
			CurrentJobStatus = session.GetObjectByKey<JobState>(CurrentJobStateID)?.Description;
			IList statuses = Records.Find<JobStatus>(session, "[PrintJobID] = ?", PrintJobID);
			if (statuses.Count > 0)
				CurrentJobStatusTime = new DateTime(((JobStatus)statuses[statuses.Count - 1]).ChangeDateTime).ToString("G");
			Application application = session.GetObjectByKey<Application>(ApplicationID);
			VersionDescription = application == null ? null : application.Name + " " + application.Version;
			IList options = Records.Find<PrintJobOptions>(session, "[PrintJobID] = ?", PrintJobID);
			if (options.Count > 0)
			{
				PrintJobOptions o = (PrintJobOptions)options[0];
				Action = ResourceValue.Text(session, o.ActionID);
				Boxes = ResourceValue.Text(session, o.BoxesID);
				Ellipses = ResourceValue.Text(session, o.EllipsesID);
				Lines = ResourceValue.Text(session, o.LinesID);
				Occurrence = ResourceValue.Text(session, o.OccurrenceID);
				TrueTypeText = ResourceValue.Text(session, o.TrueTypeTextID);
				DataItemType = ResourceValue.Text(session, o.DataItemTypeID);
				MediaHandlingItemName = o.DataItemName;
				MediaHandlingNumberLabels = o.NumberLabels.ToString();
			}
		}
	}

	/// <summary>
	/// A printed label; its image is read from the database once and kept for the process.
	/// </summary>
	[Persistent("BtPrintedLabels")]
	public class Label : XPBaseObject
	{
		private static readonly Dictionary<int, Image> s_images = new Dictionary<int, Image>();

		public Label(Session session) : base(session) { }
		[Key] public int PrintedLabelID { get; set; }
		public int PrintJobID { get; set; }
		public int PrintedPageNumber { get; set; }
		public int LabelNumber { get; set; }
		public int JobLabelNumber { get; set; }

		public bool IsImageCached
		{
			get { lock (s_images) return s_images.ContainsKey(PrintedLabelID); }
		}

		/// <summary>
		/// The label's image as logged; null when none was.
		/// </summary>
		public Image Image
		{
			get
			{
				lock (s_images)
				{
					Image image;
					if (s_images.TryGetValue(PrintedLabelID, out image))
						return image;
				}
				Image read = null;
				IList images = Records.Find<LabelImage>(Session, "[PrintedLabelID] = ?", PrintedLabelID);
				ImageBlob blob = images.Count == 0 ? null : Session.GetObjectByKey<ImageBlob>(((LabelImage)images[0]).LabelImageID);
				if (blob != null && blob.Blob != null)
					read = Image.FromStream(new MemoryStream(blob.Blob));
				lock (s_images)
					s_images[PrintedLabelID] = read;
				return read;
			}
		}

		public static void RemoveImageFromCache(int printedLabelId)
		{
			lock (s_images)
				s_images.Remove(printedLabelId);
		}
	}

	/// <summary>
	/// A printed label as the reprint console's details list it.
	/// </summary>
	[Persistent("BtPrintedLabels")]
	public class LabelDetails : XPBaseObject
	{
		public LabelDetails(Session session) : base(session) { }
		[Key] public int PrintedLabelID { get; set; }
		public int PrintJobID { get; set; }
		public int PrintedPageNumber { get; set; }
		public int LabelNumber { get; set; }
		public int JobLabelNumber { get; set; }
	}

	/// <summary>
	/// An object (text, barcode ...) of a printed label, with its value and the place of its label.
	/// </summary>
	[Persistent("BtObjects")]
	public class LabelObject : XPBaseObject
	{
		private Label m_label;

		public LabelObject() : base(null) { }
		public LabelObject(Session session) : base(session) { }
		[Key] public int ObjectID { get; set; }
		public int ObjectNameID { get; set; }
		[Persistent("ObjectTypeStringID")] public int TypeID { get; set; }
		public int PrintedLabelID { get; set; }
		private Label PrintedLabel => m_label ?? (m_label = Session.GetObjectByKey<Label>(PrintedLabelID));
		public int PrintJobID => PrintedLabel?.PrintJobID ?? 0;
		public int PrintedPageNumber => PrintedLabel?.PrintedPageNumber ?? 0;
		public int JobLabelNumber => PrintedLabel?.JobLabelNumber ?? 0;
		public int PageLabelNumber => PrintedLabel?.LabelNumber ?? 0;

		public string ObjectString
		{
			get
			{
				IList properties = Records.Find<ObjectProperty>(Session, "[ObjectID] = ?", ObjectID);
				return properties.Count == 0 ? "" : Session.GetObjectByKey<ObjectPropertyValue>(((ObjectProperty)properties[0]).ObjectPropertyValueID)?.String;
			}
		}
	}

	/// <summary>
	/// What a preview of a job's label needs: the print server that printed it and the format's path.
	/// </summary>
	[Persistent("BtPrintJobs")]
	public class PreviewInfo : XPBaseObject
	{
		public PreviewInfo(Session session) : base(session) { }
		[Key] public int PrintJobID { get; set; }
		public int ServerID { get; set; }
		public int FormatFileNameID { get; set; }
		public string ServerName => Session.GetObjectByKey<Server>(ServerID)?.Name;
		public string ServerDomain => Session.GetObjectByKey<Server>(ServerID)?.Domain;
		public string FormatPath => Session.GetObjectByKey<FormatName>(FormatFileNameID)?.Name;
	}

	[Persistent("BtJobStatus")]
	public class JobStatus : XPBaseObject
	{
		public JobStatus(Session session) : base(session) { }
		[Key] public int JobStatusID { get; set; }
		public int PrintJobID { get; set; }
		public int JobStateID { get; set; }
		public long ChangeDateTime { get; set; }
		public long UTC { get; set; }
	}

	/// <summary>
	/// A message logged while a job printed.
	/// </summary>
	[Persistent("BtPrintJobMessages")]
	public class PrintMessage : XPBaseObject
	{
		private LogMessage m_message;

		public PrintMessage(Session session) : base(session) { }
		[Key] public int PrintJobMessageID { get; set; }
		public int PrintJobID { get; set; }
		public int MessageEventID { get; set; }
		private LogMessage Message => m_message ?? (m_message = Session.GetObjectByKey<LogMessage>(MessageEventID));
		public int SeverityID => Message?.SeverityStringID ?? 0;
		public int MessageTypeID => Message?.CategoryStringID ?? 0;
		public int ResponseID => Message?.ResponseStringID ?? 0;
		public int ApplicationID => Message?.ApplicationID ?? 0;
		public int ServerID => Message?.ServerID ?? 0;
		public int Number => Message?.Number ?? 0;
		public long EventDateTime => Message?.EventDateTime ?? 0;
		public long UTC => Message?.UTC ?? 0;
		public string Text => Message?.Text;
	}

	/// <summary>
	/// A message an application logged.
	/// </summary>
	[Persistent("MessageLog")]
	public class LogMessage : XPBaseObject
	{
		public LogMessage(Session session) : base(session) { }
		[Key] public int MessageID { get; set; }
		public int Number { get; set; }
		public long EventDateTime { get; set; }
		public long UTC { get; set; }
		public int SeverityStringID { get; set; }
		public int CategoryStringID { get; set; }
		public int ResponseStringID { get; set; }
		public int ApplicationID { get; set; }
		public int ServerID { get; set; }
		public int MessageStringID { get; set; }
		public string Text => Session.GetObjectByKey<MessageString>(MessageStringID)?.Text;
	}

	/// <summary>
	/// A job of a printer the printer monitor watched.
	/// </summary>
	[Persistent("PmPrintJob")]
	public class MaestroJob : XPBaseObject
	{
		public MaestroJob(Session session) : base(session) { }
		[Key, Persistent("Id")] public int PrintJobID { get; set; }
		[Persistent("ComputerId")] public int ServerID { get; set; }
		public int PrinterId { get; set; }
		public int UserId { get; set; }
		public string Client { get; set; }
		public string Document { get; set; }
		public long CreatedDateTime { get; set; }
		public long CreatedUTC { get; set; }
		public int CurrentStateId { get; set; }
		public int NumberOfErrors { get; set; }
		public int NumberOfWarnings { get; set; }
		public int PrintedPages { get; set; }
		public int TotalPages { get; set; }
		public int Size { get; set; }
		public int SpoolerId { get; set; }
		public string DataType { get; set; }
		public string PrintProcessor { get; set; }
	}

	/// <summary>
	/// The overview of a monitored job, serialized (XML) for its details page.
	/// </summary>
	public class MaestroJobDetails
	{
		public string Document { get; set; }
		public string Client { get; set; }
		public string Computer { get; set; }
		public string Printer { get; set; }
		public string User { get; set; }
		public string CurrentState { get; set; }
		public string Created { get; set; }
		public int TotalPages { get; set; }
		public int PrintedPages { get; set; }
		public int Size { get; set; }
		public int NumberOfErrors { get; set; }
		public int NumberOfWarnings { get; set; }
		public string DataType { get; set; }
		public string PrintProcessor { get; set; }

		public static MaestroJobDetails GetDetails(Session session, MaestroJob job)
		{
			if (job == null)
				return null;
			return new MaestroJobDetails
			{
				Document = job.Document, Client = job.Client, Computer = session.GetObjectByKey<Server>(job.ServerID)?.Name,
				Printer = session.GetObjectByKey<Printer>(job.PrinterId)?.Name, User = session.GetObjectByKey<User>(job.UserId)?.Name,
				CurrentState = session.GetObjectByKey<JobState>(job.CurrentStateId)?.Description, Created = new DateTime(job.CreatedDateTime).ToString("G"),
				TotalPages = job.TotalPages, PrintedPages = job.PrintedPages, Size = job.Size, NumberOfErrors = job.NumberOfErrors,
				NumberOfWarnings = job.NumberOfWarnings, DataType = job.DataType, PrintProcessor = job.PrintProcessor
			};
		}
	}

	[Persistent("PmPrinterEvents")]
	public class PrinterEvent : XPBaseObject
	{
		public PrinterEvent(Session session) : base(session) { }
		[Key] public int Id { get; set; }
		public int ComputerId { get; set; }
		public int PrinterId { get; set; }
		public int PrintJobId { get; set; }
		public int PrinterStateId { get; set; }
		public int PrintJobStateId { get; set; }
		public int SeverityStringID { get; set; }
		public int CategoryStringID { get; set; }
		public int MessageId { get; set; }
		public long DateTime { get; set; }
		public long UTC { get; set; }
		public string Text => Session.GetObjectByKey<MaestroString>(MessageId)?.Text;
	}

	[Persistent("PmInvEvents")]
	public class InventoryEvent : XPBaseObject
	{
		public InventoryEvent(Session session) : base(session) { }
		[Key] public int Id { get; set; }
		public int ComputerId { get; set; }
		public int UserId { get; set; }
		public int ItemId { get; set; }
		public int TypeId { get; set; }
		public int PartNumberId { get; set; }
		public int DescriptionId { get; set; }
		public int CategoryStringID { get; set; }
		public int SeverityStringID { get; set; }
		public int MessageStringId { get; set; }
		public int QuantityDelta { get; set; }
		public int TotalQuantity { get; set; }
		public long DateTime { get; set; }
		public long UTC { get; set; }
		public string Text => Session.GetObjectByKey<InventoryString>(MessageStringId)?.Text;
	}

	/// <summary>
	/// A permission check the security service logged.
	/// </summary>
	[Persistent("ScSecurityEvents")]
	public class SecurityEvent : XPBaseObject
	{
		public SecurityEvent(Session session) : base(session) { }
		[Key] public int EventID { get; set; }
		public long EventDateTime { get; set; }
		[Persistent("EventUTC")] public long UTC { get; set; }
		public int Application { get; set; }
		public int Permission { get; set; }
		public int UserID { get; set; }
		public int LoginOverrideID { get; set; }
		public int DigitalSignatureID { get; set; }
		public int EventTypeID { get; set; }
		public int ServerID { get; set; }
	}

	[Persistent("BtFormatBlobs")]
	internal class FormatBlob : XPBaseObject
	{
		public FormatBlob(Session session) : base(session) { }
		[Key] public int BlobID { get; set; }
		public Guid FormatGUID { get; set; }
	}

	[Persistent("BtPrintedLabelImages")]
	internal class LabelImage : XPBaseObject
	{
		public LabelImage(Session session) : base(session) { }
		[Key] public int LabelImageID { get; set; }
		public int PrintedLabelID { get; set; }
	}

	[Persistent("BtImageBlobs")]
	internal class ImageBlob : XPBaseObject
	{
		public ImageBlob(Session session) : base(session) { }
		[Key] public int Id { get; set; }
		public byte[] Blob { get; set; }
	}

	[Persistent("BtPrintJobCommandLines")]
	internal class CommandLineRow : XPBaseObject
	{
		public CommandLineRow(Session session) : base(session) { }
		[Key] public int CommandLineID { get; set; }
		public string CommandLine { get; set; }
	}

	[Persistent("BtPrintJobOptions")]
	internal class PrintJobOptions : XPBaseObject
	{
		public PrintJobOptions(Session session) : base(session) { }
		[Key] public int PrintJobOptionID { get; set; }
		public int PrintJobID { get; set; }
		public int ActionID { get; set; }
		public int BoxesID { get; set; }
		public int EllipsesID { get; set; }
		public int LinesID { get; set; }
		public int OccurrenceID { get; set; }
		public int TrueTypeTextID { get; set; }
		public int DataItemTypeID { get; set; }
		public string DataItemName { get; set; }
		public int NumberLabels { get; set; }
	}

	[Persistent("BtObjectProperties")]
	internal class ObjectProperty : XPBaseObject
	{
		public ObjectProperty(Session session) : base(session) { }
		[Key] public int ObjectPropertyID { get; set; }
		public int ObjectID { get; set; }
		public int ObjectPropertyValueID { get; set; }
	}

	[Persistent("BtObjectPropertyValues")]
	internal class ObjectPropertyValue : XPBaseObject
	{
		public ObjectPropertyValue(Session session) : base(session) { }
		[Key] public int ObjectPropertyValueID { get; set; }
		public string String { get; set; }
	}

	internal static class Records
	{
		/// <summary>
		/// The rows of the type the criteria (with ? parameters) match.
		/// </summary>
		internal static IList Find<T>(Session session, string criteria, params object[] parameters)
		{
			XPCollection rows = new XPCollection(session, typeof(T), CriteriaOperator.Parse(criteria, parameters));
			rows.Load();
			return rows;
		}
	}
}
