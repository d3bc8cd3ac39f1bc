using System;
using System.IO;

namespace Maestro.Application
{
    /// <summary>
    /// Mono runs a service as "mono mono-service.exe ... Maestro.Service.exe", so the process carries
    /// the runtime's name; there the service's program is looked for in the command lines (/proc).
    /// </summary>
    static class HostedServiceProcess
    {
        public static bool IsRunning(string programName)
        {
            if (!Directory.Exists("/proc"))
                return false;
            foreach (string directory in Directory.GetDirectories("/proc"))
            {
                try
                {
                    foreach (string argument in File.ReadAllText(Path.Combine(directory, "cmdline")).Split('\0'))
                    {
                        if (argument.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) && Path.GetFileNameWithoutExtension(argument) == programName)
                            return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            return false;
        }
    }
}
