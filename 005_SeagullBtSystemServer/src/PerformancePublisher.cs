/*
 * Collects performance reports from worker threads and publishes their totals as Windows
 * performance counters. Callers hand PerformanceMsg objects to PostResult, which only queues them.
 * A TemplateThread running this class as its worker wakes on the queue's MessageAvailable handle,
 * merges each message into a per-thread record keyed by ThreadID, then sums all records into
 * eleven counters in the BtSystem.Service category. The category and counters are created in
 * Initialize, or later once the publish setting turns on. Stop deletes the category and drops
 * every counter, so a later Start rebuilds them. Messages that arrive while publishing is off stay
 * queued.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
    //--------------------------
    internal class PerformancePublisher : IThreadWorker
    {
        /// <summary>
        /// These names are shared by CreateCategories, which registers them, and CreateCounter,
        /// which opens them, so changing a name here changes both sides.
        /// </summary>
        private const string cnsCategory = "BtSystem.Service";
        private const string cnsAvgLog = "Logging: Average Print Job Log Time";
        private const string cnsAvgDb = "Logging: Average Print Job Store Time for Database";
        private const string cnsAvgDeser = "Logging: Average Print Job XML Deserialize Time";
        private const string cnsRetries = "Logging: Logging Retries";
        private const string cnsItemsInQ = "Queue: Total Items";
        private const string cnsJobsProc = "Print Job: Total Processed";
        private const string cnsJobsDone = "Print Job: Total Logged";
        private const string cnsXMLResp = "Print Job: XML Responses Received";
        private const string cnsPrintersInDal = "Print Job Monitor: Total Printers";
        private const string cnsPrintJobsInDal = "Print Job Monitor: Total Print Jobs";
        private const string cnsCollectedDalPrintJobs = "Print Job Monitor: Garbage Collected Print Jobs";

        //--------------------------
        public static PerformancePublisher Instance
        {
            get { return m_Instance; }
        }

        //--------------------------
        protected PerformancePublisher()
        {
            // The queue, the per-thread list and the summing record exist for the life of the
            // instance; Stop clears their contents but does not replace them.
            m_queue = new ThreadMessageQueue<PerformanceMsg>();
            m_stats = new List<PerformanceMsg>();
            m_summer = new PerformanceMsg();
        }
        //--------------------------
        // This starts the thread
        //
        public bool Start()
        {
            // When the thread is already running, Start does nothing and reports success.
            if ((m_thread != null) && (m_thread.IsAlive))
            {
                return true;
            }
            // A new thread object is made only after Stop has dropped the old one; the worker is
            // attached before starting so the thread has this instance to run.
            if (m_thread == null)
            {
                m_thread = new TemplateThread();
                if (m_thread == null)
                {
                    return false;
                }
                m_thread.Worker = this;
            }
            return m_thread.Start();
        }

        //--------------------------
        // This stops the thread
        //
        public bool Stop()
        {
            if (m_thread == null)
                return true;
            // Passes a five-second limit to the thread's Stop before the shared lists are cleared.
            if (m_thread.IsAlive)
                m_thread.Stop(TimeSpan.FromSeconds(5));
            if (m_queue != null)
            {
                m_queue.Clear();
            }
            if (m_stats != null)
            {
                m_stats.Clear();
            }
            m_thread = null;

            // Deleting the category removes the counters from the machine. Clearing the created
            // flag and nulling each counter makes CreateCategories and CreateCounters build them
            // again on the next start.
            DeleteCategories();
            m_bCategoriesCreated = false;
            m_bEnabled = false;
            m_itemsInQ = null;
            m_XMLResp = null;
            m_jobsProc = null;
            m_jobsDone = null;
            m_retries = null;
            m_avgLogT = null;
            m_avgDesT = null;
            m_avgDbT = null;
            m_printersInDal = null;
            m_printJobsInDal = null;
            m_collectedDalPrintJobs = null;

            return true;
        }

        //--------------------------
        // This queues the message for processing by the thread
        //
        public void PostResult(PerformanceMsg result)
        {
            // The queue is never set to null after construction, so messages are accepted even
            // while the thread is not running; Stop discards them.
            if (m_queue != null)
            {
                m_queue.Send(result);
            }
        }

        #region IThreadWorker Members

        //--------------------------
        // This indicates the thread will never reset
        //
        public bool NeedsReset
        {
            get
            {
                return false;
            }
        }

        //--------------------------
        public bool Initialize(TemplateThread context)
        {
            if (context == null)
                return false;

            // The thread wakes on the queue's MessageAvailable handle; Execute compares
            // TriggeredHandle with it to tell this wake-up from others.
            context.SyncroTimeout = TimeSpan.FromSeconds(1);
            context.AddWaitHandle(m_queue.MessageAvailable, false);

            // With publishing off, initialization succeeds without touching the performance
            // counter registry; TestEnabled creates the counters later if the setting changes.
            if (ServiceProperties.DataServiceSettings.PerformancePublish == false)
            {
                return true;
            }

            // A failure to create the category or to open the counters fails initialization.
            if (CreateCategories() == false)
            {
                return false;
            }
            if (CreateCounters() == false)
            {
                Trace.TraceWarning("PerformanceMonitor: Could not create Perf Counters.");
                return false;
            }

            return true;
        }

        //--------------------------
        public bool Execute(TemplateThread context)
        {
            if (context == null)
                return false;

            // check if we're still enabled
            if (TestEnabled() == false)
            {
                // skip everthing below -- OK to queue up results until later
                return true;
            }

            // Only a wake from the message queue drains it; any other wake returns true with
            // nothing done.
            if (context.TriggeredHandle == m_queue.MessageAvailable)
            {
                // Shutdown is checked only once chunk passes 20. The first check comes before the
                // 22nd message and then every 21 messages, which keeps ShutdownSignaled off the
                // per-message path. Returning false leaves the remaining messages in the queue.
                const int stride = 20;
                int chunk = 0;
                // check to see if it's not empty
                PerformanceMsg msg = m_queue.Receive();
                while (msg != null)
                {
                    if ((chunk > stride) && context.ShutdownSignaled())
                    {
                        // stop processing -- we were asked to shutdown
                        return false;
                    }
                    if (chunk > stride)
                    {
                        chunk = 0;
                    }
                    // Every message rewrites all counters, so the published values follow the
                    // latest merged state.
                    UpdateStats(msg);
                    UpdateCounters();
                    msg = m_queue.Receive();
                    chunk++;
                }
            }
            return true;
        }

        //--------------------------
        public bool Reset(TemplateThread context)
        {
            // Reset is not supported, which matches NeedsReset reporting false.
            return false;
        }

        //--------------------------
        public bool Shutdown(TemplateThread context)
        {
            return true;
        }

        //--------------------------
        public void OnException(Exception ex)
        {
        }

        #endregion

        //--------------------------
        private bool TestEnabled()
        {
            // Reads the setting on every call and acts only when it differs from the last state
            // seen. Turning it on creates the category and counters; if that fails, m_bEnabled
            // stays false and the next call tries again. Turning it off only clears the flag and
            // leaves the counters in place.
            bool bResult = ServiceProperties.DataServiceSettings.PerformancePublish;
            if (m_bEnabled == bResult)
            {
                return bResult;
            }
            if (bResult == true)
            {
                bResult = CreateCategories() && CreateCounters();
            }
            m_bEnabled = bResult;
            return bResult;
        }
        //--------------------------
        private void UpdateStats(PerformanceMsg msg)
        {
            // Merges a message into the record with the same ThreadID. Queue size, job counts,
            // retries and DAL sizes are snapshots and are overwritten, while XML responses and
            // collected print jobs are added. Times are replaced only by a positive value, so a
            // zero keeps the last measured time. For example, XMLResponses 3 then 2 from one
            // thread gives 5, while ItemsInQ 4 then 1 gives 1.
            foreach (PerformanceMsg stat in m_stats)
            {
                if (stat.ThreadID == msg.ThreadID)
                {
                    stat.ItemsInQ = msg.ItemsInQ;
                    stat.XMLResponses += msg.XMLResponses;
                    stat.JobsProcessed = msg.JobsProcessed;
                    stat.JobsComplete = msg.JobsComplete;
                    stat.Retries = msg.Retries;
                    stat.PrintersInDal = msg.PrintersInDal;
                    stat.PrintJobsInDal = msg.PrintJobsInDal;
                    stat.CollectedDalPrintJobs += msg.CollectedDalPrintJobs;
                    if (msg.LogTime > 0)
                    {
                        stat.LogTime = msg.LogTime;
                    }
                    if (msg.DeserializeTime > 0)
                    {
                        stat.DeserializeTime = msg.DeserializeTime;
                    }
                    if (msg.DbStoreTime > 0)
                    {
                        stat.DbStoreTime = msg.DbStoreTime;
                    }
                    return;
                }
            }
            // The first message from a thread becomes that thread's record itself, so later merges
            // change that object.
            m_stats.Add(msg);
        }
        //--------------------------
        private void UpdateCounters()
        {
            // The summing record is cleared and refilled on each call; with no records the
            // counters keep their previous values.
            m_summer.Clear();
            if(m_stats.Count == 0)
            {
                return;
            }
            foreach (PerformanceMsg stat in m_stats)
            {
                m_summer.ItemsInQ += stat.ItemsInQ;
                m_summer.XMLResponses += stat.XMLResponses;
                m_summer.JobsProcessed += stat.JobsProcessed;
                m_summer.JobsComplete += stat.JobsComplete;
                m_summer.Retries += stat.Retries;
                m_summer.LogTime += stat.LogTime;
                m_summer.DeserializeTime += stat.DeserializeTime;
                m_summer.DbStoreTime += stat.DbStoreTime;
                m_summer.PrintersInDal += stat.PrintersInDal;
                m_summer.PrintJobsInDal += stat.PrintJobsInDal;
                m_summer.CollectedDalPrintJobs += stat.CollectedDalPrintJobs;
            }

            m_itemsInQ.RawValue = m_summer.ItemsInQ;
            m_XMLResp.RawValue = m_summer.XMLResponses;
            m_jobsProc.RawValue = m_summer.JobsProcessed;
            m_jobsDone.RawValue = m_summer.JobsComplete;
            m_retries.RawValue = m_summer.Retries;
            // The averages are read from PerformanceMsg's Average properties on the summed record
            // rather than computed here.
            m_avgLogT.RawValue = m_summer.AverageLogTime;
            m_avgDesT.RawValue = m_summer.AverageDeserializeTime;
            m_avgDbT.RawValue = m_summer.AverageDbStoreTime;
            m_printersInDal.RawValue = m_summer.PrintersInDal;
            m_printJobsInDal.RawValue = m_summer.PrintJobsInDal;
            m_collectedDalPrintJobs.RawValue = m_summer.CollectedDalPrintJobs;
        }
        //--------------------------
        private bool CreateCategories()
        {
            // Skips all registry work once the category is known to exist.
            if (m_bCategoriesCreated == true)
            {
                return true;
            }

            bool bResult = true;
            try
            {
                // see if we've already created the categories
                if (PerformanceCounterCategory.Exists(cnsCategory) == true)
                {
                    // An existing category is accepted as it is, without checking that it holds
                    // these counters.
                    m_bCategoriesCreated = true;
                    return bResult;
                }

                // register the custom counters under 1 category
                CounterCreationDataCollection counters = new CounterCreationDataCollection();

                // add the counter that will keep track of items in queue
                CounterCreationData counter1 = new CounterCreationData();
                counter1.CounterName = cnsItemsInQ;
                counter1.CounterHelp = "Total number of Items In Queue";
                // All eleven counters are NumberOfItems32, so each one shows the raw value written
                // in UpdateCounters, including the averages.
                counter1.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter1);

                // add the counter that will keep track of XML Responses Received
                CounterCreationData counter2 = new CounterCreationData();
                counter2.CounterName = cnsXMLResp;
                counter2.CounterHelp = "Total number of XML Print Responses Received";
                counter2.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter2);

                // add the counter that will keep track of Jobs Processed
                CounterCreationData counter3 = new CounterCreationData();
                counter3.CounterName = cnsJobsProc;
                counter3.CounterHelp = "Total number of Print Jobs Processed in Q";
                counter3.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter3);

                // add the counter that will keep track of Jobs Logged
                CounterCreationData counter4 = new CounterCreationData();
                counter4.CounterName = cnsJobsDone;
                counter4.CounterHelp = "Total number of Print Jobs Logged to DB";
                counter4.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter4);

                // add the counter that will keep track of Retries
                CounterCreationData counter5 = new CounterCreationData();
                counter5.CounterName = cnsRetries;
                counter5.CounterHelp = "Total number of Logging Retries";
                counter5.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter5);

                // add the counter that will keep track of Log Time
                CounterCreationData counter6 = new CounterCreationData();
                counter6.CounterName = cnsAvgLog;
                counter6.CounterHelp = "Average Time To Log Print Job (msec)";
                counter6.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter6);

                // add the counter that will keep track of Deserialize Time
                CounterCreationData counter7 = new CounterCreationData();
                counter7.CounterName = cnsAvgDeser;
                counter7.CounterHelp = "Average Time To Deserialize Print Job (msec)";
                counter7.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter7);

                // add the counter that will keep track of Database Store Time
                CounterCreationData counter8 = new CounterCreationData();
                counter8.CounterName = cnsAvgDb;
                counter8.CounterHelp = "Average Time To Store Print Job in Database (msec)";
                counter8.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter8);


                // add the counter that will keep track of Printers In Dal
                CounterCreationData counter9 = new CounterCreationData();
                counter9.CounterName = cnsPrintersInDal;
                counter9.CounterHelp = "Total number of Printers DAL Listener";
                counter9.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter9);

                // add the counter that will keep track of Print Jobs In Dal
                CounterCreationData counter10 = new CounterCreationData();
                counter10.CounterName = cnsPrintJobsInDal;
                counter10.CounterHelp = "Total number of Print Jobs In DAL Listener";
                counter10.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter10);

                // add the counter that will keep track of Collected Print Jobs
                CounterCreationData counter11 = new CounterCreationData();
                counter11.CounterName = cnsCollectedDalPrintJobs;
                counter11.CounterHelp = "Total number of DAL Print Jobs collected by DAL GC";
                counter11.CounterType = PerformanceCounterType.NumberOfItems32;
                counters.Add(counter11);

                // create our category
                PerformanceCounterCategory.Create(cnsCategory, "BtSystem.Service Performance Indicators", 
                    PerformanceCounterCategoryType.SingleInstance, counters);

                // remember: created
                m_bCategoriesCreated = true;

            }
            catch (Exception e)
            {
                // error occurred: could not read or create categories
                bResult = false;
                // Any exception leaves m_bCategoriesCreated false, so a later TestEnabled or
                // Initialize call tries again.
                Trace.TraceWarning("BtSystem.Service: Unable to create Performance Categories: " + e.Message);
            }
            return bResult;
        }
        //--------------------------
        private void DeleteCategories()
        {
            try
            {
                // Removal is skipped when the category is absent, and any failure is only traced,
                // so Stop carries on.
                if (PerformanceCounterCategory.Exists(cnsCategory) == false)
                {
                    return;
                }
                PerformanceCounterCategory.Delete(cnsCategory);

            }
            catch (Exception e)
            {
                // error occurred: could not read or delete categories
                Trace.TraceWarning("BtSystem.Service: Unable to remove Performance Categories: " + e.Message);
            }
        }
        //--------------------------
        private bool CreateCounters()
        {
            // Each counter is opened only if it is not yet held, so repeated calls from
            // TestEnabled do not reopen counters already in place.
            if (m_itemsInQ == null)
            {
                m_itemsInQ = CreateCounter(cnsItemsInQ);
            }

            if (m_XMLResp == null)
            {
                m_XMLResp = CreateCounter(cnsXMLResp);
            }

            if (m_jobsProc == null)
            {
                m_jobsProc = CreateCounter(cnsJobsProc);
            }

            if (m_jobsDone == null)
            {
                m_jobsDone = CreateCounter(cnsJobsDone);
            }

            if (m_retries == null)
            {
                m_retries = CreateCounter(cnsRetries);
            }

            if (m_avgLogT == null)
            {
                m_avgLogT = CreateCounter(cnsAvgLog);
            }

            if (m_avgDesT == null)
            {
                m_avgDesT = CreateCounter(cnsAvgDeser);
            }

            if (m_avgDbT == null)
            {
                m_avgDbT = CreateCounter(cnsAvgDb);
            }

            if (m_printersInDal == null)
            {
                m_printersInDal = CreateCounter(cnsPrintersInDal);
            }

            if (m_printJobsInDal == null)
            {
                m_printJobsInDal = CreateCounter(cnsPrintJobsInDal);
            }
            
            if (m_collectedDalPrintJobs == null)
            {
                m_collectedDalPrintJobs = CreateCounter(cnsCollectedDalPrintJobs);
            }

            return (m_itemsInQ != null) && (m_jobsDone != null) && (m_retries != null)
                && (m_avgLogT != null) && (m_avgDesT != null) && (m_avgDbT != null)
                && (m_printersInDal != null) && (m_printJobsInDal != null) && (m_collectedDalPrintJobs != null);
        }
        //--------------------------
        private PerformanceCounter CreateCounter(string sName)
        {
            // The false argument opens the counter as writable so RawValue can be set, and the dot
            // selects the local machine.
            PerformanceCounter counter = new PerformanceCounter(cnsCategory, sName, false);
            counter.MachineName = ".";
            return counter;
        }

        /// <summary>
        /// Holds messages posted by other threads until Execute receives them.
        /// </summary>
        private ThreadMessageQueue<PerformanceMsg> m_queue;
        /// <summary>
        /// Holds one merged record per ThreadID.
        /// </summary>
        private List<PerformanceMsg> m_stats;
        private TemplateThread m_thread;

        /// <summary>
        /// A scratch record reused by UpdateCounters to hold the totals.
        /// </summary>
        private PerformanceMsg m_summer;

        private PerformanceCounter m_itemsInQ;
        private PerformanceCounter m_XMLResp;
        private PerformanceCounter m_jobsProc;
        private PerformanceCounter m_jobsDone;
        private PerformanceCounter m_retries;
        private PerformanceCounter m_avgLogT;
        private PerformanceCounter m_avgDesT;
        private PerformanceCounter m_avgDbT;
        private PerformanceCounter m_printersInDal;
        private PerformanceCounter m_printJobsInDal;
        private PerformanceCounter m_collectedDalPrintJobs;

        /// <summary>
        /// The last publish setting seen by TestEnabled; when true, the counters have been created.
        /// </summary>
        private bool m_bEnabled;
        /// <summary>
        /// Set once the category exists and cleared by Stop.
        /// </summary>
        private bool m_bCategoriesCreated;

        /// <summary>
        /// Created when the class is first used; with a protected constructor, other code reaches
        /// the instance through Instance.
        /// </summary>
        private static readonly PerformancePublisher m_Instance = new PerformancePublisher();
    }
}
