using System;
using System.Xml.Serialization;
using Seagull.BtSystem.Serialize;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem
{
	/// <summary>
	/// A message an application logs through IMessageLog.LogMessageXml.
	/// </summary>
	[Serializable]
	[XmlRoot("Message", Namespace = "", IsNullable = false)]
	public class XmlMessage
	{
		[XmlAttribute]
		public float Version;
		public Guid Guid;
		public int Id;
		public string Text;
		public string Severity;
		public string Category;
		public string Response;
		public string AppName;
		public string AppVersion;
		public int AppVersionId;
		public int AppVersionMajor;
		public int AppVersionMinor;
		public int AppVersionBuild;
		public int AppInstancePid;
		public Guid AppInstanceGuid;

		/// <summary>
		/// The category under the name the event channels give it.
		/// </summary>
		[XmlIgnore]
		public string Type
		{
			get { return Category; }
			set { Category = value; }
		}

		public static string Serialize(XmlMessage value)
		{
			return XmlText.Serialize(value);
		}

		public static XmlMessage Deserialize(string xml)
		{
			return XmlText.Deserialize<XmlMessage>(xml);
		}
	}

	/// <summary>
	/// A printer, job or inventory event that IPrintService logs.
	/// </summary>
	[Serializable]
	[XmlRoot("Event", Namespace = "", IsNullable = false)]
	public class Event
	{
		[XmlAttribute]
		public int Version;
		[XmlIgnore]
		public bool VersionSpecified;
		public Guid Guid;
		public int Id;
		[XmlIgnore]
		public bool IdSpecified;
		public string Severity;
		public string Category;
		public string AppName;
		public string AppVersion;
		public int AppVersionId;
		public int AppVersionMajor;
		public int AppVersionMinor;
		public int AppVersionBuild;
		public int AppInstancePid;
		[XmlIgnore]
		public bool AppInstancePidSpecified;
		public Guid AppInstanceGuid;
		public EventComputer Computer;

		public static string Serialize(Event value)
		{
			return XmlText.Serialize(value);
		}

		public static Event Deserialize(string xml)
		{
			return XmlText.Deserialize<Event>(xml);
		}
	}

	[Serializable]
	public class EventComputer
	{
		public Guid Guid;
		public string Name;
		public string DnsName;
		public string DnsDomain;
		public string Domain;
		public string Workgroup;
		public string IPAddress;
		public string Comment;
		public string User;
		public string Message;
		public EventComputerPrinter Printer;
		public EventComputerInventoryItem InventoryItem;
	}

	[Serializable]
	public class EventComputerPrinter
	{
		public Guid Guid;
		public string Name;
		public string Model;
		public string Port;
		public string Comment;
		public string Location;
		public string DriverVersion;
		public string Status;
		public EventComputerPrinterJob Job;
	}

	[Serializable]
	public class EventComputerPrinterJob
	{
		public Guid Guid;
		public int Id;
		public string Status;
		public string User;
		public string Computer;
		public string Document;
		public int Size;
		[XmlIgnore]
		public bool SizeSpecified;
		public int TotalPages;
		[XmlIgnore]
		public bool TotalPagesSpecified;
		public int PrintedPages;
		[XmlIgnore]
		public bool PrintedPagesSpecified;
		public DateTime SubmittedTime;
		[XmlIgnore]
		public bool SubmittedTimeSpecified;
		public int SchedulePriority;
		[XmlIgnore]
		public bool SchedulePrioritySpecified;
		public DateTime ScheduleStartTime;
		[XmlIgnore]
		public bool ScheduleStartTimeSpecified;
		public DateTime ScheduleUntilTime;
		[XmlIgnore]
		public bool ScheduleUntilTimeSpecified;
		public string DataType;
		public string NotifyUser;
		public string PrintProcessor;
		public int NumberOfErrors;
		[XmlIgnore]
		public bool NumberOfErrorsSpecified;
		public int NumberOfWarnings;
		[XmlIgnore]
		public bool NumberOfWarningsSpecified;
	}

	[Serializable]
	public class EventComputerInventoryItem
	{
		public Guid Guid;
		public string Type;
		public string Category;
		public string Description;
		public string PartNumber;
		public string Notes;
		public int TotalQuantity;
		[XmlIgnore]
		public bool TotalQuantitySpecified;
		public int QuantityDelta;
		[XmlIgnore]
		public bool QuantityDeltaSpecified;
		[XmlArrayItem("Attribute")]
		public EventComputerItemAttribute[] Attributes;
	}

	[Serializable]
	public class EventComputerItemAttribute
	{
		public string Name;
		public string Value;
	}

	/// <summary>
	/// Whether a logged job may be reprinted, and what changed in its label format since.
	/// </summary>
	[Serializable]
	[XmlRoot("ValidationResult", Namespace = "", IsNullable = false)]
	public class XmlValidationResult
	{
		public string Name;
		public bool Exists;
		public bool FormatBlobInDatabase;
		public bool SendFormat;
		[XmlIgnore]
		public bool SendFormatSpecified;
		public ChecksumDiffType ChecksumDiff;
		public bool ReprintAllowed = true;
		public bool HasLabelData = true;
		[XmlArrayItem("Object")]
		public FlaggedObjectType[] FlaggedObjects;
		public bool EnforceValidation;

		public static string Serialize(XmlValidationResult value)
		{
			return XmlText.Serialize(value);
		}

		public static XmlValidationResult Deserialize(string xml)
		{
			return XmlText.Deserialize<XmlValidationResult>(xml);
		}
	}

	[Serializable]
	public class FlaggedObjectType
	{
		public enum ObjectFlagType
		{
			Picture,
			DatabasePathNotFound
		}

		public string Name;
		public ObjectFlagType Message;
	}

	[Serializable]
	public class ChecksumDiffType
	{
		public ComponentChecksumsType Components;
		[XmlArrayItem("Object")]
		public ObjectChecksumType[] Objects;
	}

	/// <summary>
	/// True for each part of the format whose checksum changed.
	/// </summary>
	[Serializable]
	public class ComponentChecksumsType
	{
		public bool PrintMethod;
		public bool PageSetup;
		public bool PcmActions;
		public bool PcmScript;
		public bool Regional;
		public bool BtVersion;
	}

	[Serializable]
	public class ObjectChecksumType
	{
		public enum ChangeType
		{
			NewObject,
			OldObject,
			ChecksumMismatch
		}

		public string Name;
		public ChangeType Change;
	}

	/// <summary>
	/// The printers of the service's computer (IBtReprintJob.GetPrinters).
	/// </summary>
	[Serializable]
	[XmlRoot("Printers", Namespace = "", IsNullable = false)]
	public class XmlPrinters
	{
		[XmlElement("PrintersList")]
		public PrintersPrintersList[] PrintersList;

		public static string Serialize(XmlPrinters value)
		{
			return XmlText.Serialize(value);
		}

		public static XmlPrinters Deserialize(string xml)
		{
			return XmlText.Deserialize<XmlPrinters>(xml);
		}
	}

	[Serializable]
	public class PrintersPrintersList
	{
		[XmlElement("Printer")]
		public PrintersPrintersListPrinter[] Printer;
	}

	[Serializable]
	public class PrintersPrintersListPrinter
	{
		public string Name;
		public string Model;
		public string Port;
		public string Comment;
	}

	/// <summary>
	/// A reprint request: logged jobs, each to a printer, all its labels or the ones listed.
	/// </summary>
	[Serializable]
	[XmlRoot("Resubmit", Namespace = "", IsNullable = false)]
	public class XmlResubmit
	{
		[XmlArrayItem("PrintJob")]
		public ResubmitPrintJob[] PrintJobs;

		public static string Serialize(XmlResubmit value)
		{
			return XmlText.Serialize(value);
		}

		public static XmlResubmit Deserialize(string xml)
		{
			return XmlText.Deserialize<XmlResubmit>(xml);
		}
	}

	[Serializable]
	public class ResubmitPrintJob
	{
		public int Id;
		public string Printer;
		[XmlArrayItem("Label")]
		public ResubmitPrintJobLabelsLabel[] Labels;
	}

	[Serializable]
	public class ResubmitPrintJobLabelsLabel
	{
		[XmlText]
		public int Value;
	}

	[Serializable]
	[XmlRoot("ResubmitResult", Namespace = "", IsNullable = false)]
	public class XmlResubmitResult
	{
		public PmtResult Request;
		[XmlArrayItem("Job")]
		public PmtResult[] Jobs;

		public static string Serialize(XmlResubmitResult value)
		{
			return XmlText.Serialize(value);
		}

		public static XmlResubmitResult Deserialize(string xml)
		{
			return XmlText.Deserialize<XmlResubmitResult>(xml);
		}
	}
}
