/*
 * Spreads work items across a fixed pool of JobThread workers, sending each item to the worker
 * with the shortest queue. Items tagged with a job Guid are kept together. The first item of a job
 * picks a worker and records it with a release counter in m_printJobs, and later items of that job
 * go to the same worker. Release calls count down until the entry is dropped, and
 * QueueUserWorkItem and Release hold the m_printJobs lock while they change the map. StartAll,
 * SuspendAll, ResumeAll and StopAll drive the whole pool. The suspend and stop calls run on all
 * workers at once and wait for each to finish.
 */
using System; // exception
using System.Collections.Generic; // list
using System.Diagnostics; // trace 
using System.Threading; // events

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
    // This class has the job of routing jobs to threads based on
    // the simpe criterion of the shortest queue.
    public class JobThreadManager
    {
        // take in an array of JobThreadHandlers in the constructor
        // start the threads. The Manager knows nothing about BarTender
        // other than that it proxies for an array of BT worker threads
        public JobThreadManager(string name, int numberOfThreads)
        {
            try
            {
                // A count below one is raised to one, so the pool holds at least one worker.
                if (numberOfThreads < 1)
                {
                    numberOfThreads = 1;
                }
                m_threads = new List<JobThread>(numberOfThreads);
                m_printJobs = new JobDictionary();
                for (int i = 0; i < numberOfThreads; ++i)
                {
                    // Workers are named by appending the index to the given name; for example,
                    // Print with three threads gives Print0, Print1 and Print2.
                    m_threads.Add( new JobThread(null, name + i.ToString()));
                }
            }
            catch (Exception e)
            {
                // Any failure during construction is traced and swallowed, so the constructor
                // still completes.
                DataServiceTrace.TraceErrorNoDb(MsgNum.ERR_DATASERVICE_INVALID_ARG,
                    DataServiceTrace.CategoryBtSystemService, e);
            }
        }

        // router thread will queue jobs here
        public void QueueUserWorkItem(IUserWorkItem workItem)
        {
            // Guid.Empty marks an item with no job, which bypasses the job map.
            QueueUserWorkItem(workItem, Guid.Empty, 0);
        }

        public void QueueUserWorkItem(IUserWorkItem workItem,
            Guid jobGuid, int releaseCounter)
        {
            if (Guid.Empty == jobGuid)
            {
                SmallestQueue().QueueUserWorkItem(workItem);
                return;
            }
            ReleaseCounter releaser = null;
            JobDictionary jobs;
            Monitor.Enter(jobs = m_printJobs);
            try
            {
                // Only the first item seen for a job chooses a worker and sets the count; for
                // later items with the same Guid, the releaseCounter argument is ignored. For
                // example, A1 and A2 of job A both land on whichever worker was shortest when A1
                // arrived, even if another worker is shorter by then.
                if (m_printJobs.TryGetValue(jobGuid, out releaser) == false)
                {
                    releaser = new ReleaseCounter(SmallestQueue(), releaseCounter);
                    m_printJobs[jobGuid] = releaser;
                }
                releaser.Thread.QueueUserWorkItem(workItem);
            }
            finally
            {
                Monitor.Exit(jobs);
            }
        }

        // release one pending work item of the given job
        public void Release(Guid guid)
        {
            JobDictionary jobs;
            Monitor.Enter(jobs = m_printJobs);
            try
            {
                // Guids that are not in the map are ignored.
                m_printJobs.Release(guid);
            }
            finally
            {
                Monitor.Exit(jobs);
            }
        }
        
        // find the worker thread with the smallest queue
        private JobThread SmallestQueue()
        {
            // Queue sizes are read without locking, so the choice is a snapshot. Ties go to the
            // earliest worker because only a strictly smaller size replaces the current pick;
            // sizes 3, 1, 1 select the second worker.
            JobThread thread = m_threads[0];
            int smallest = thread.QueueSizeNoLock;
            foreach (JobThread t in m_threads)
            {
                if (t.QueueSizeNoLock < smallest)
                {
                    thread = t;
                    smallest = thread.QueueSizeNoLock;
                }
            }
            return thread;
        }
        #region QUIESCE METHODS  for worker threads
        // wait for queues to settle and suspend worker thread processing
        public void SuspendAll()
        {
            // Each worker's Suspend runs in its own asynchronous delegate call with the configured
            // shutdown timeout, so workers settle in parallel; WaitAll returns once every call has
            // completed.
            WaitHandle[] wait = new WaitHandle[m_threads.Count];
            for (int i = 0; i < m_threads.Count; ++i)
            {
                SuspendDelegate del = new SuspendDelegate(m_threads[i].Suspend);
                IAsyncResult result = del.BeginInvoke(
                    TimeSpan.FromSeconds(ServiceProperties.DataServiceSettings.ThreadShutDownTimeout), null, null);
                wait[i] = result.AsyncWaitHandle;
            }
            WaitHandle.WaitAll(wait);
        }

        public void ResumeAll()
        {
            foreach (JobThread t in m_threads)
            {
                t.Resume();
            }
        }

        /// <summary>
        /// Returns true only when every worker reports an empty queue; the job map is not
        /// consulted.
        /// </summary>
        public bool IsJobQueueEmpty()
        {
            foreach (JobThread t in m_threads)
            {
                if (t.IsEmpty == false)
                    return false;
            }
            return true;
        }
        #endregion
        #region START AND STOP METHODS

        public void StopAll()
        {
            // Follows the same pattern as SuspendAll: all Stop calls start together with the
            // shutdown timeout, and the method blocks until each one returns.
            TimeSpan ts = TimeSpan.FromSeconds(ServiceProperties.DataServiceSettings.ThreadShutDownTimeout);
            WaitHandle[] wait = new WaitHandle[m_threads.Count];
            for (int i = 0; i < m_threads.Count; ++i)
            {
                StopDelegate stopper = new StopDelegate(m_threads[i].Stop);
                wait[i] = stopper.BeginInvoke(ts, null, null).AsyncWaitHandle;
            }
            WaitHandle.WaitAll(wait);
        }

        public void StartAll()
        {
            // start doesnt necessarily mean it has started -- its just async
            foreach (JobThread t in m_threads)
            {
                t.Start();
            }
        }
        #endregion

        delegate void StopDelegate(TimeSpan ts);
        delegate void SuspendDelegate(TimeSpan ts);

        /// <summary>
        /// The Conditional attribute removes calls to this method from builds without the DEBUG
        /// symbol. It traces the job map size when that size is a multiple of ten, including zero.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void DebugInfo()
        {
            if ((m_printJobs.Count % 10) == 0)
            {
                DataServiceTrace.TraceVerbose(MsgNum.ERR_DATASERVICE_DEBUG, DataServiceTrace.CategoryBtSystemService, 
                    "Job Dictionary: " + m_printJobs.Count.ToString());
            }
        }
        
        /// <summary>
        /// Binds one job to the worker chosen for it and counts the releases still expected for
        /// that job.
        /// </summary>
        private class ReleaseCounter
        {
            private JobThread m_jobThread;
            private int m_releaseCounter;

            public ReleaseCounter(JobThread jobThread, int releaseCounter)
            {
                m_jobThread = jobThread;
                m_releaseCounter = releaseCounter;
            }

            public JobThread Thread { get { return m_jobThread; } }
            public int Counter { get { return m_releaseCounter; } }

            public void Release()
            {
                JobThread jobs;
                // The decrement is made under a lock on the worker object, in addition to the
                // job-map lock that the callers in this class hold.
                Monitor.Enter(jobs = m_jobThread);
                try
                {
                    --m_releaseCounter;
                }
                finally
                {
                    Monitor.Exit(jobs);
                }
            }
        }

        /// <summary>
        /// Maps each job Guid to its ReleaseCounter. Release removes an entry when its count
        /// reaches exactly zero, after which the next item with that Guid picks a worker afresh.
        /// </summary>
        private class JobDictionary : Dictionary<Guid, ReleaseCounter>
        {
            public void Release(Guid guid)
            {
                ReleaseCounter releaser = null;
                if (TryGetValue(guid, out releaser) == true)
                {
                    releaser.Release();
                    if (releaser.Counter == 0)
                        Remove(guid);
                }
            }
        }

        private List<JobThread> m_threads;

        // Create the dictionary for Print Job IDs
        private JobDictionary m_printJobs;
    }


}
