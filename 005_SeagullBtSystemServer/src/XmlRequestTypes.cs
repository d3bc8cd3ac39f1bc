using System;
using System.Xml.Serialization;
using Seagull.BtSystem.Serialize;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem
{
	/// <summary>
	/// A print engine XML script request (root element XMLScript) as the service builds it for
	/// reprints, previews and checksums.
	/// </summary>
	[Serializable]
	[XmlRoot("XMLScript", Namespace = "", IsNullable = false)]
	public class Request
	{
		[XmlAttribute]
		public string Version;
		[XmlAttribute]
		public string Name;
		[XmlAttribute("noNamespaceSchemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
		public string noNamespaceSchemaLocation;
		[XmlAttribute]
		public string UnlockCode;
		[XmlElement("Command")]
		public RequestCommand[] Commands;
	}

	[Serializable]
	public class RequestCommand
	{
		[XmlElement("BtSystem")]
		public XmlRequestCommandDataServices DataServices;
		[XmlElement("Reprint")]
		public RequestCommandReprint[] Reprints;
		[XmlElement("ExportLabelToImage")]
		public RequestCommandExportPreviewLabel[] ExportLabelToImage;
		[XmlElement("ExportPageToImage")]
		public RequestCommandExportPreviewPage[] ExportPageToImage;
		[XmlElement("ReturnChecksum")]
		public RequestCommandReturnChecksum[] Checksums;
	}

	[Serializable]
	public class RequestCommandReprint
	{
		public FormatForReprintType Format;
		public PrintSetupBasicType PrintSetup;
		public PagesType Pages;
		public bool WaitForJobToComplete;
		[XmlIgnore]
		public bool WaitForJobToCompleteSpecified;
		public bool ReturnPrintData;
		[XmlIgnore]
		public bool ReturnPrintDataSpecified;
		public string JobName;
	}

	[Serializable]
	public class RequestCommandExportPreviewLabel
	{
		public FormatForReprintType Format;
		public PrintSetupBasicType PrintSetup;
		public PagesTypePageLabel Label;
		public bool ReturnImageInResponse;
		public bool Overwrite;
		public string ImageFormatType;
		public string Colors;
		public string DPI;
		public string BackgroundColor;
	}

	[Serializable]
	public class RequestCommandExportPreviewPage
	{
		public PagesType Pages;
	}

	[Serializable]
	public class RequestCommandReturnChecksum
	{
		[XmlAttribute]
		public string Name;
		public string Printer;
		[XmlAttribute]
		public int Version;
		[XmlIgnore]
		public bool VersionSpecified;
	}

	/// <summary>
	/// The data service's part of a print engine command (element BtSystem): who asked, and for a
	/// reprint which logged job it repeats.
	/// </summary>
	[Serializable]
	[XmlRoot("BtSystem", Namespace = "", IsNullable = false)]
	public class XmlRequestCommandDataServices
	{
		public Guid RequestGuid;
		public string User;
		public BtSystemReprintInfo ReprintInfo;
		public int NumberIdenticalCopies;
		[XmlIgnore]
		public bool NumberIdenticalCopiesSpecified;
		public int NumberSerializedLabels;
		[XmlIgnore]
		public bool NumberSerializedLabelsSpecified;

		public static XmlRequestCommandDataServices Deserialize(string xml)
		{
			return XmlText.Deserialize<XmlRequestCommandDataServices>(xml);
		}
	}

	[Serializable]
	public class BtSystemReprintInfo
	{
		public int PrintJobID;
		public int FormatID;
		public bool DatabaseFormatUsed;
	}

	/// <summary>
	/// What the print engine tells of a job it sent to the spooler, for the service to follow.
	/// </summary>
	[Serializable]
	[XmlRoot("StartPrintJobMonitor", Namespace = "", IsNullable = false)]
	public class XmlStartPrintJobMonitor
	{
		public int OriginalPrintId;
		public Guid PrintJobGuid;
		public string PrinterName;
		public string RealPrinterName;
		public string HostName;
		public string PortName;
		public string ModelName;
		public string PrinterComment;
		public uint SpoolerId;
		public Guid FormatGuid;
		public string FormatPath;
		public int FormatChecksum;
		public string DataServicesXml;
		public bool SendFormat;
		[XmlIgnore]
		public bool SendFormatSpecified;
		public bool PrintToFile;

		public static XmlStartPrintJobMonitor Deserialize(string xml)
		{
			return XmlText.Deserialize<XmlStartPrintJobMonitor>(xml);
		}
	}
}
