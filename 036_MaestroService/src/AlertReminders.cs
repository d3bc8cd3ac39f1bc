/*
 * Keeps, for each GUID string, the time the last alert was sent. The times are held in memory as
 * the dictionary itself and also stored as QWord tick values under one registry key. The
 * constructor loads the stored values once. After that, SetTimeLastAlertSent and
 * RemoveAlertReminder change memory and registry together, and ReminderExpired decides from a
 * stored time whether another alert is due. Errors are traced through
 * MaestroService.TraceLevelSwitch and then swallowed, so that switch must exist before any failure
 * is reported.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

using Maestro.Library;

namespace Maestro.Service
{
    public class AlertReminders : Dictionary<String, DateTime>
    {
        /// <summary>
        /// The registry key name is stored before loading because LoadAlertReminders reads it.
        /// </summary>
        public AlertReminders(string registryStorageKeyName)
            : base()
        {
            _registryStorageKeyName = registryStorageKeyName;
            LoadAlertReminders();
        }

        /// <summary>
        /// Memory is updated before the registry. If the registry write then fails, the new time
        /// holds for this run but is not there after a restart. The indexer adds a new GUID or
        /// overwrites an existing one.
        /// </summary>
        public void SetTimeLastAlertSent(string guid, DateTime timeSent)
        {
            try
            {
                base[guid] = timeSent;

                using( RegistryKey skey = RegistryUtility.CreateKey( _registryStorageKeyName ) )
                {
                    if( skey != null )
                    {
                        skey.SetValue( guid, timeSent.Ticks, RegistryValueKind.QWord );
                    }
                }
            }
            catch (Exception e)
            {
                if (MaestroService.TraceLevelSwitch.TraceError)
                    System.Diagnostics.Trace.TraceError("AlertReminders.SetTimeLastAlertSent  Exception message: {0}\n", e.Message);
            }
        }

        private void LoadAlertReminders()
        {
            try
            {   
                using( RegistryKey remindersKey = RegistryUtility.OpenKey( _registryStorageKeyName ) )
                {
                    if( remindersKey != null )
                    {
                        // Each value name is a GUID. A value that isn't a QWord fails the long
                        // cast and is traced and skipped by the inner catch, so one bad entry
                        // doesn't stop the rest from loading.
                        string[] guids = remindersKey.GetValueNames();
                        foreach( string guid in guids )
                        {
                            try
                            {
                                base[guid] = new DateTime( (long)remindersKey.GetValue( guid ) );
                            }
                            catch (Exception e)
                            {
                                if (MaestroService.TraceLevelSwitch.TraceError)
                                    System.Diagnostics.Trace.TraceError("AlertReminders.LoadAlertReminders  Error in reading alert record for inventory item {0}   Exception message: {1}\n", guid, e.Message);
                            }
                        }
                    }
                }           
            }
            catch (Exception e)
            {
                if (MaestroService.TraceLevelSwitch.TraceError)
                    System.Diagnostics.Trace.TraceError("AlertReminders.LoadAlertReminders  Exception message: {0}\n", e.Message);
            }
        }

        /// <summary>
        /// Clears the GUID from memory and then from the registry; a GUID present in neither place
        /// changes nothing.
        /// </summary>
        public void RemoveAlertReminder(string guid)
        {
            try
            {
                // Remove alert time from internal state
                if (ContainsKey(guid))
                {
                    Remove(guid);
                }

                // Remove alert time from registry if already exists
                using( RegistryKey remindersKey = RegistryUtility.CreateKey(_registryStorageKeyName) )
                {
                    if( remindersKey.GetValue(guid) != null )
                    {
                        remindersKey.DeleteValue( guid );
                    }
                }
            }
            catch (Exception e)
            {
                if (MaestroService.TraceLevelSwitch.TraceError)
                    System.Diagnostics.Trace.TraceError("AlertReminders.RemoveAlertReminder  Exception message: {0}\n", e.Message);
            }
        }

        /// <summary>
        /// Elapsed time is measured against DateTime.UtcNow, so lastReminderTime should be in UTC.
        /// Example: last alert at 10:00:00 UTC with an interval of 300 and now 10:05:00 gives 300
        /// &gt;= 300, so it has expired; at 10:04:59 it has not.
        /// </summary>
        public static bool ReminderExpired(DateTime lastReminderTime, int reminderIntervalInSeconds)
        {
            return (DateTime.UtcNow - lastReminderTime).TotalSeconds >= reminderIntervalInSeconds;
        }

        private string _registryStorageKeyName;
    }
}
