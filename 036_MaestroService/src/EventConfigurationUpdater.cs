/*
 * Runs a background thread that waits until MaestroService's network data buffer reports its
 * database data ready. It then polls for event settings every five seconds and applies each
 * returned row to the EventRouter, adding, updating or removing a target. The since-time in the
 * request filter starts at DateTime.MinValue and is moved forward from the LastUpdatedTimeUTC
 * extended property of each returned data set. After the first full pass, the router's
 * EventHandlersInitialized flag is set. Stop clears the running flag and interrupts the thread.
 */
using System;
using System.Collections;
using System.Threading;
using EventSystem.Router;
using EventSystem;
using Maestro.Library.Networking;

namespace Maestro.Service
{
    internal class EventConfigurationUpdater
    {

        /// <summary>
        /// Holds the data set from the current poll only: GetEventSettings assigns it, and the loop
        /// disposes and nulls it after Update.
        /// </summary>
        private NetworkDataSet _nds;
        private EventRouter _eventRouter;
        private NetworkDataManager _networkDataManager;
        // Properties that are put into our filter.
        private Hashtable _filterProperties;

        private Thread _updateConfigurationThread;
        /// <summary>
        /// Set to true by the thread itself and cleared by Stop or by an interrupt; both loops test
        /// it on every turn.
        /// </summary>
        private bool _threadRunning;

        // Filter properties.
        private readonly string _eventSettingsSinceTimeKey;

        // Extended NetworkDataSet propertes.
        private readonly string _eventSettingsLastUpdatedTimeUtcKey;

        /// <summary>
        /// The thread is started before the constructor returns, so the filter and keys are
        /// assigned first.
        /// </summary>
        public EventConfigurationUpdater(EventRouter eventRouter, NetworkDataManager networkDataManager)
        {
            _eventRouter = eventRouter;
            _networkDataManager = networkDataManager;

            _eventSettingsSinceTimeKey = "sinceTime";
            _eventSettingsLastUpdatedTimeUtcKey = "LastUpdatedTimeUTC";

            // Set up the time filter.
            _filterProperties = new Hashtable();
            // The first request carries DateTime.MinValue as the since-time; later polls replace
            // it with the time the returned data set reported.
            _filterProperties[_eventSettingsSinceTimeKey] = DateTime.MinValue;

            _updateConfigurationThread = new Thread(UpdateConfigurationLoop);
            // A background thread does not keep the process alive at shutdown.
            _updateConfigurationThread.IsBackground = true;
            _updateConfigurationThread.Start();
        }

        public void Stop()
        {
            if (_updateConfigurationThread.IsAlive)
            {
                _threadRunning = false;

                // Stop the update configuration thread.
                _updateConfigurationThread.Interrupt();

                // Interrupt wakes the thread out of Thread.Sleep with ThreadInterruptedException,
                // which both loops catch to end; Join then waits at most 1000 ms and returns
                // whether or not the thread has ended.
                _updateConfigurationThread.Join(1000);
            }
        }

        private void UpdateConfigurationLoop()
        {
            _threadRunning = true;

            // Wait while database data loads.
            while (_threadRunning)
            {
                try
                {
                    // Checks every 500 ms; break leaves _threadRunning true so the polling loop
                    // below runs.
                    if ((MaestroService.networkDataSetBuffer != null) && (MaestroService.networkDataSetBuffer.DatabaseDataReady))
                        break;

                    Thread.Sleep(500);
                }
                catch (ThreadInterruptedException)
                {
                    _threadRunning = false;
                }
            }

            // Stays false until a pass has completed and the router has been told, so the flag is
            // set only once.
            bool firstTime = false;

            while (_threadRunning)
            {
                try
                {
                    GetEventSettings();
                    if (_nds != null)
                    {
                        Update();
                        _nds.Dispose();
                        _nds = null;
                    }

                    // After our first pass through, we tell the event router that the
                    // event handler is ready for business.
                    if (!firstTime)
                    {
                        // Set even when the poll returned no data set, as long as the pass threw
                        // nothing.
                        _eventRouter.EventHandlersInitialized = true;
                        firstTime = true;
                    }

                    Thread.Sleep(5000);
                }
                catch (ThreadInterruptedException)
                {
                    _threadRunning = false;
                }
                catch (Exception exc)
                {
                    // Any other exception is traced and the loop continues, but the 5000 ms sleep
                    // is skipped, so the next poll starts at once.
                    if (MaestroService.TraceLevelSwitch.TraceError)
                        System.Diagnostics.Trace.TraceError("EventConfigurationUpdater.UpdateConfigurationLoop  Exception message: {0}\n", exc.Message);
                }
            }
        }

        private void GetEventSettings()
        {
            // The filter's current since-time goes with the request; the result may be null.
            _nds = MaestroService.GetNetworkDataSet(NetworkDataType.EventSettings, _filterProperties);
            
            if ((_nds != null) && (_nds.ExtendedProperties.ContainsKey(_eventSettingsLastUpdatedTimeUtcKey)))
            {
                // The stored value is parsed as a long and decoded with DateTime.FromBinary; a
                // non-numeric value throws, the loop traces it, and the since-time stays
                // unchanged.
                long ticks = long.Parse(_nds.ExtendedProperties[_eventSettingsLastUpdatedTimeUtcKey].ToString());

                _filterProperties[_eventSettingsSinceTimeKey] = DateTime.FromBinary(ticks);
                // If the key is absent, the previous since-time is kept for the next poll.
                _nds.ExtendedProperties.Clear();
            }
        }

        private void Update()
        {
            // A row that is deleted or disabled removes its target if present. Otherwise an
            // existing target gets both its channel configuration and filter updated, and a
            // missing one is added. Each row has its own try, so one failing row is traced and the
            // rest are still applied.
            if (_nds.EventSettings.Rows.Count > 0)
            {
                foreach (NetworkDataSet.EventSettingsRow eventSetting in _nds.EventSettings.Rows)
                {
                    try
                    {
                        // Decide if we should add/update or remove target.
                        if ((eventSetting.Deleted) || (!eventSetting.Enabled))
                        {
                            if (_eventRouter.ContainsTarget(eventSetting.TargetName))
                            {
                                // Remove target.
                                _eventRouter.RemoveTarget(eventSetting.TargetName);
                            }
                        }
                        else
                        {
                            if (_eventRouter.ContainsTarget(eventSetting.TargetName))
                            {
                                // Update target configuration and filter.
                                _eventRouter.UpdateTargetChannelConfiguration(eventSetting.TargetName, eventSetting.ChannelInformation);
                                _eventRouter.UpdateTargetChannelFilter(eventSetting.TargetName, eventSetting.Filter);
                            }
                            else
                            {
                                // Create new target.
                                _eventRouter.AddTarget(eventSetting.TargetName, eventSetting.ChannelInformation, eventSetting.Filter);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        if (MaestroService.TraceLevelSwitch.TraceError)
                        {
                            // A null target name is traced as "<null>".
                            System.Diagnostics.Trace.TraceError("EventConfigurationUpdater.Update   Target name: {0}   Exception Message: {1}\n", (eventSetting.TargetName != null) ? eventSetting.TargetName : "<null>", exc.Message);
                        }
                    }
                }
            }
        }
    }
}
