using System;
using System.IO;

namespace BtSystem.Support.Diagnostics
{
	public static class LogUtility
	{
		/// <summary>
		/// A new log file name in directory: prefix, then the local date and time, then a number
		/// when a file of that name already exists.
		/// </summary>
		public static string GenerateLogFileName(string prefix, string directory)
		{
			string name = Path.Combine(directory, prefix + DateTime.Now.ToString("_yyyyMMdd_HHmmss"));
			string path = name + ".log";
			for (int i = 2; File.Exists(path); i++)
				path = name + "_" + i + ".log";
			return path;
		}
	}
}
