using System;
using System.IO;

namespace Maestro.Library.Networking
{
	[Serializable]
	public class InvalidFileTransferPathException : ApplicationException
	{
		public InvalidFileTransferPathException()
			: base("The file transfer path is not valid.")
		{
		}

		protected InvalidFileTransferPathException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// A file carried to or from a print server. The remote path must lie under %TRANSFER%, which
	/// the server expands to its transfer folder.
	/// </summary>
	[Serializable]
	public class FileTransfer
	{
		private const string TransferToken = "%TRANSFER%";

		private string _remotePath;
		private byte[] _data;

		public FileTransfer(string remotePath)
		{
			_remotePath = remotePath;
		}

		public static bool IsPathValid(string path)
		{
			return path != null && path.StartsWith(TransferToken, StringComparison.OrdinalIgnoreCase)
				&& path.IndexOf("..", StringComparison.Ordinal) < 0;
		}

		public static string ExpandPath(string path)
		{
			return Storage.Directory.Transfer + path.Substring(TransferToken.Length);
		}

		public void ValidatePutFile()
		{
			if (!IsPathValid(_remotePath))
				throw new InvalidFileTransferPathException();
		}

		public void ValidateGetFile()
		{
			if (!IsPathValid(_remotePath))
				throw new InvalidFileTransferPathException();
		}

		public string TranslateFilePath()
		{
			return ExpandPath(_remotePath);
		}

		public void LoadLocalFile(string localPath)
		{
			_data = File.ReadAllBytes(localPath);
		}

		public void SaveLocalFile(string localPath)
		{
			File.WriteAllBytes(localPath, _data);
		}
	}
}
