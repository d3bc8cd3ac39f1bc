/*
 * Sends queued network data set updates to active peers on one background thread. Callers pass
 * parameters to QueueDataToPropagate, which enqueues them under a lock on the queue and signals an
 * event. The worker wakes, drains the queue one item at a time, sends each item to every active
 * peer through a proxy, and then disposes the item. Shutdown sets a flag and a shutdown event,
 * then waits up to two seconds for the worker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using Maestro.Library.Networking;


namespace Maestro.Service
{
    internal class PeerDataPropagator
    {
        /// <summary>
        /// These are indices into _waitHandles and must match the slots filled in the constructor,
        /// because WaitAny returns the index of the signaled handle.
        /// </summary>
        const int EVENT_SHUTDOWN = 0;
        const int EVENT_PROPAGATE = 1;


        Thread _threadPropagateData = null;
        bool _shuttingDown = false;

        Queue<UpdateNetworkDataSetParameters> _dataQueue = new Queue<UpdateNetworkDataSetParameters>();

        /// <summary>
        /// When both events are set, WaitAny returns the lowest signaled index, so shutdown is
        /// handled before propagation.
        /// </summary>
        EventWaitHandle[] _waitHandles = new EventWaitHandle[2];
        AutoResetEvent _shutdownEvent = new AutoResetEvent(false);
        /// <summary>
        /// An auto-reset event folds several Set calls made before the worker wakes into one
        /// signal, which is why the worker drains the whole queue on each wake-up.
        /// </summary>
        AutoResetEvent _propagateDataEvent = new AutoResetEvent(false);

        Hashtable _filterProperties = new Hashtable();


        public PeerDataPropagator()
        {
            // constructor for the parameters that don't change
            _filterProperties["Peers.Source"] = MaestroService.ComputerGuid;


            _waitHandles[EVENT_SHUTDOWN] = _shutdownEvent;
            _waitHandles[EVENT_PROPAGATE] = _propagateDataEvent;

            _threadPropagateData = new Thread(new ThreadStart(DoDataPropagation));
            // As a background thread, it does not keep the process alive after the foreground
            // threads end.
            _threadPropagateData.IsBackground = true;
            _threadPropagateData.Start();
        }


        public void QueueDataToPropagate(UpdateNetworkDataSetParameters parameters)
        {
            lock (_dataQueue)
            {
                _dataQueue.Enqueue(parameters);
            }

            // The event is set outside the lock, after the item is already in the queue, so the
            // worker finds it when it wakes.
            _propagateDataEvent.Set();
        }

        public void Shutdown()
        {
            _shuttingDown = true;

            _shutdownEvent.Set();
            // If the worker is still sending an item after two seconds, Shutdown returns without
            // waiting further.
            _threadPropagateData.Join(2000);
        }





        void DoDataPropagation()
        {
            while (_shuttingDown == false)
            {
                int eventID = WaitHandle.WaitAny(_waitHandles);

                if (eventID == EVENT_SHUTDOWN)
                {
                    return;
                }
                else if (eventID == EVENT_PROPAGATE)
                {
                    // Get the data and propagate it
                    while (_dataQueue.Count > 0)
                    {
                        UpdateNetworkDataSetParameters localDataToPropagate = null;

                        lock (_dataQueue)
                        {
                            // The loop condition reads Count without the lock, so it is checked
                            // again here before dequeuing.
                            if (_dataQueue.Count > 0)
                            {
                                localDataToPropagate = _dataQueue.Dequeue();
                            }
                        }

                        if (localDataToPropagate != null)
                        {
                            try
                            {
                                // If one item fails, the error is traced and draining goes on with
                                // the next item.
                                PropagateData(localDataToPropagate);
                            }
                            catch (Exception ex)
                            {
                                if (MaestroService.TraceLevelSwitch.TraceError)
                                {
                                    Trace.TraceError("PeerDataPropagator.DoDataPropagation    Exception Message: {0}\n", ex.Message);
                                }
                            }
                            finally
                            {
                                // Once an item is queued, this class owns it, and it is disposed
                                // whether or not sending succeeded.
                                localDataToPropagate.Dispose();
                            }
                        }
                    }
                }
            }
        }

        void PropagateData(
            UpdateNetworkDataSetParameters dataToPropagate)
        {
            StringCollection peerNames = MaestroService.GetActivePeers(PeerIdentifierType.byName);

            // Each peer is tried on its own, with a fresh proxy. A failure is traced, the peer is
            // not retried, and the loop goes on to the remaining peers.
            foreach (string peerURL in peerNames)
            {
                PrintManagerProxy peerProxy;

                try
                {
                    peerProxy = new PrintManagerProxy(peerURL, PrintManagerProxy.UserCredentials.PrintManagerAdmin, false);

                    peerProxy.UpdateNetworkDataSet(
                        dataToPropagate.NetworkDataSet,
                        dataToPropagate.NetworkDataType,
                        dataToPropagate.FilterProperties);
                }
                catch (Exception ex)
                {
                    if (MaestroService.TraceLevelSwitch.TraceError)
                    {
                        Trace.TraceError("PeerDataPropagator.PropagateData    Peer: {0}   Exception Message: {1}\n", peerURL, ex.Message);
                    }
                }
            }
        }

    }
}
