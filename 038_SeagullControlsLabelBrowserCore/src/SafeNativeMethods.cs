/*
 * Wraps the Windows StrCmpLogicalW comparison, which treats runs of digits as numbers, so "a2"
 * sorts before "a10".
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Seagull.Controls.LabelBrowser.Core
{
	[SuppressUnmanagedCodeSecurity()]
	internal static class SafeNativeMethods
	{
		/// <summary>
		/// Returns a negative number, zero or a positive number, as comparers do; Unicode
		/// marshaling matches the wide-character entry point.
		/// </summary>
		[DllImport("shlwapi.dll", EntryPoint = "StrCmpLogicalW", ExactSpelling = true, CharSet = CharSet.Unicode)]
		public static extern int StrCmpLogicalW(String psz1, String psz2);
	}
}
