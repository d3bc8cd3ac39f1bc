using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Bits of PrintJobLogger's storage flags: the parts of a print job already stored, so a retry
	/// skips them.
	/// </summary>
	internal enum StorageState
	{
		CommandLineStored,
		MainJobStored,
		LicenseChecked,
		MessagesStored,
		OptionsStored,
		LabelsStored
	}

	/// <summary>
	/// Release counts of a print job's work items on its job thread.
	/// </summary>
	internal static class JobPriorityType
	{
		public const int High = 1;
		public const int Normal = 2;
	}

	internal static class MappedConnection
	{
		/// <summary>
		/// Connect timeouts in seconds: normal for routine reads, best for one that must get through.
		/// </summary>
		public enum TimeoutValue
		{
			normal = 15,
			best = 60
		}
	}

	/// <summary>
	/// Release values of this build. No unlock code for the print engine ships with it.
	/// </summary>
	internal static class ReleaseInfo
	{
		public static readonly string SdkUnlockCode = string.Empty;
	}

	/// <summary>
	/// Turns a print response as the print engine sends it into UTF-8 XML.
	/// </summary>
	internal class XmlEncodeDecode
	{
		/// <summary>
		/// A response sent as it is: its encoding (by byte order mark) becomes UTF-8.
		/// </summary>
		public byte[] DecodeUTF8(byte[] data)
		{
			using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
				return new UTF8Encoding(false).GetBytes(reader.ReadToEnd());
		}

		/// <summary>
		/// Inflates a deflated response.
		/// </summary>
		public byte[] XmlDecompressToUtf8(byte[] data)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (DeflateStream inflater = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
					inflater.CopyTo(output);
				return output.ToArray();
			}
		}
	}
}
