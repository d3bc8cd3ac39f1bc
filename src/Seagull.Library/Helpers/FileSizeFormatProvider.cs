using System;
using System.Globalization;

namespace Seagull.Library.Helpers
{
	/// <summary>
	/// Formats a byte count given with the "fs" format as a file size: bytes below 1 KB, else the
	/// largest unit of 1024 that keeps the number at least 1, with up to two decimals ("1.5 KB").
	/// Other formats and values are formatted as usual.
	/// </summary>
	public class FileSizeFormatProvider : IFormatProvider, ICustomFormatter
	{
		private static readonly string[] units = { "bytes", "KB", "MB", "GB", "TB" };

		public object GetFormat(Type formatType)
		{
			return formatType == typeof(ICustomFormatter) ? this : null;
		}

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			if (format != "fs" || !(arg is long))
			{
				IFormattable formattable = arg as IFormattable;
				return formattable != null ? formattable.ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(arg, CultureInfo.CurrentCulture);
			}
			double size = (long)arg;
			int unit = 0;
			while (size >= 1024 && unit < units.Length - 1)
			{
				size /= 1024;
				unit++;
			}
			return size.ToString(unit == 0 ? "0" : "0.##", CultureInfo.CurrentCulture) + " " + units[unit];
		}
	}
}
