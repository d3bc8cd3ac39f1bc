/*
 * Reports how long the system has been running, as a TimeSpan built from the millisecond tick
 * count. It uses the 64-bit kernel32 count where available, and otherwise the 32-bit
 * Environment.TickCount read as unsigned.
 */
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using EventSystem.Router;
using Maestro.Library;
using Maestro.Library.Networking;
using Maestro.Clustering;
using DriverAutomationLibrary;
using BtSystem.Support.Diagnostics;
using DriverInteropLibrary;
using System.Data.SqlServerCe;

namespace Maestro.Service
{
    public static class TimeUtilities
    {
        /// <summary>
        /// Returns the milliseconds since boot as an unsigned 64-bit value.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern ulong GetTickCount64();
        // Wrapper to make retrieving system up time a more descriptive method
        public static TimeSpan GetSystemUpTime()
        {
            return TimeUtilities.GetTimeSinceBoot();            
        }

        private static TimeSpan GetTimeSinceBoot()
        {
            long tickCount;
            try
            {
                // A missing library or entry point raises DllNotFoundException or
                // EntryPointNotFoundException, and both derive from TypeLoadException. In the
                // fallback, hex formatting of a negative int gives its two's-complement digits: -1
                // becomes FFFFFFFF, which parses as 4294967295.
                tickCount = (long)GetTickCount64();
            }
            catch (TypeLoadException)
            {
                // No GetTickCount64 (Mono): read the 32-bit count's hex string into long, fill in the blanks
                tickCount = Convert.ToInt64("0x" + Environment.TickCount.ToString("X"),16);
            }

            // Splits the milliseconds into whole days, hours, minutes and seconds plus a
            // remainder. Example: 90,061,001 ms gives 1 day, 1 hour, 1 minute, 1 second and 1 ms.
            int propDays  = (int)( tickCount / (1000 * 60 * 60 * 24) );
            int propHours = (int)( tickCount / (1000 * 60 * 60 ) - ( propDays * 24 ) );
            int propMins  = (int)( tickCount / (1000 * 60 ) - ( propDays * 24 * 60 ) - (propHours* 60) ) ;
            int propSecs  = (int)( tickCount / (1000 ) - ( propDays * 24 * 60 * 60 ) - ( propHours * 60 * 60  ) - ( propMins*60)) ;
            int propMSecs = (int)( tickCount - ( propDays   * 24L * 60 * 60 * 1000   ) - 
                ( propHours * 60 * 60   * 1000 ) - 
                ( propMins  * 60        * 1000 ) - 
                ( propSecs  * 1000      )        ) ;

            return new TimeSpan( propDays, propHours, propMins, propSecs, propMSecs );
        }
    }
}
