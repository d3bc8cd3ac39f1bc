using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	// Element types of the print engine's XML script schema that the request and response classes
	// beside this file name (the same shapes as BatchMaker's copies of the schema).

	/// <summary>
	/// The label format to reprint: a file name, or the format itself in the element's text.
	/// </summary>
	[Serializable]
	public class FormatForReprintType
	{
		[XmlAttribute]
		public bool CloseAtEndOfJob;
		[XmlIgnore]
		public bool CloseAtEndOfJobSpecified;
		[XmlAttribute]
		public string Name;
		[XmlText]
		public string Value;
	}

	[Serializable]
	public class MediaHandlingType
	{
		public string Action;
		public string DataItemName;
		public string DataItemType;
		public bool IgnoreCase;
		[XmlIgnore]
		public bool IgnoreCaseSpecified;
		[XmlElement(DataType = "positiveInteger")]
		public string NumberLabels;
		public string Occurrence;
	}

	[Serializable]
	public class PerformanceType
	{
		public bool AllowFormatCaching;
		[XmlIgnore]
		public bool AllowFormatCachingSpecified;
		public bool AllowGraphicsCaching;
		[XmlIgnore]
		public bool AllowGraphicsCachingSpecified;
		public bool AllowSerialization;
		[XmlIgnore]
		public bool AllowSerializationSpecified;
		public bool AllowStaticGraphics;
		[XmlIgnore]
		public bool AllowStaticGraphicsSpecified;
		public bool AllowStaticObjects;
		[XmlIgnore]
		public bool AllowStaticObjectsSpecified;
		public bool AllowVariableDataOptimization;
		[XmlIgnore]
		public bool AllowVariableDataOptimizationSpecified;
		public bool WarnWhenUsingTrueTypeFonts;
		[XmlIgnore]
		public bool WarnWhenUsingTrueTypeFontsSpecified;
	}

	[Serializable]
	public class LicenseServerType
	{
	}

	[Serializable]
	public class RecordSetType
	{
	}

	[Serializable]
	public class QueryPromptType
	{
	}

	[Serializable]
	public class NamedSubStringType
	{
	}

	[Serializable]
	public class PrintSetupFullType
	{
	}
}
