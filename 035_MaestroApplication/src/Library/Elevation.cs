using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Principal;
using Microsoft.Win32;

namespace Maestro.Library.Security
{
    /// <summary>
    /// User account control: whether this process runs elevated, and starting a copy of a program
    /// elevated ("runas" marks the copy).
    /// </summary>
    public static class Elevation
    {
        public class ElevationException : ApplicationException
        {
            public ElevationException(string message, Exception innerException) : base(message, innerException)
            {
            }
        }

        public static bool IsVista()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        public static bool UACEnabled()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System"))
            {
                return key != null && Convert.ToInt32(key.GetValue("EnableLUA", 0)) != 0;
            }
        }

        public static bool IsElevated()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static Process RunElevatedProcess(string path)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(path, "runas");
            startInfo.UseShellExecute = true;
            startInfo.Verb = "runas";
            try
            {
                return Process.Start(startInfo);
            }
            catch (Win32Exception e)
            {
                throw new ElevationException(e.Message, e);
            }
        }
    }
}
